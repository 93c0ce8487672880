using System.Collections.Generic;
using DrareVo.Common;
using Lordedor.Protocol;
using Lordedor.Protocol.Room;

/// <summary>
/// 지금 들어와 있는 게임방의 정보. 방 ID, 채널(카테고리) 목록과 각 카테고리의 칩/입장 규칙을 들고 있고,
/// 마지막으로 들어간 방의 SSN 과 카테고리를 따로 기억한다(같은 게임 씬이면 다시 읽지 않으려고).
/// </summary>
public class GameDataMan : NmSingleton<GameDataMan>
{
	private RoomInfo roomInfo;
	private List<CategoryInfo> categories = new List<CategoryInfo>();

	private uint lastRoomSSN;
	private uint lastRoomCategory;

	private GameRoomJoinOption.Prority roomJoinOption = GameRoomJoinOption.Prority.ByPlayer;

	/// <summary>
	/// 방 입장(Msg_RoomInfo) 때 부른다. 카테고리 목록이 null 이면 빈 목록으로 둔다.
	/// </summary>
	public void SetGameRoomInfo(RoomInfo info, List<CategoryInfo> categoryInfos)
	{
		roomInfo = info;
		categories = (categoryInfos != null) ? categoryInfos : new List<CategoryInfo>();
	}

	/// <summary>
	/// 방을 나갈 때 지금 방의 정보를 지운다. 마지막 방 기록은 SetLastRoomSSN 으로만 지운다.
	/// </summary>
	public void ClearAll()
	{
		roomInfo = null;
		categories = new List<CategoryInfo>();
	}

	#region Room
	/// <summary>
	/// 지금 방의 ID. 기본은 사본을 돌려주므로 받은 쪽이 고쳐도 된다. copy 가 false 면 들고 있는 객체 그대로.
	/// 방이 없으면 빈 RoomID.
	/// </summary>
	public RoomID GetRoomID(bool copy = true)
	{
		RoomID roomID = (roomInfo != null) ? roomInfo.RoomID : null;
		if (roomID == null)
			return new RoomID();

		if (!copy)
			return roomID;

		RoomID clone = new RoomID();
		clone.SSN = roomID.SSN;
		clone.Category = roomID.Category;
		clone.Index = roomID.Index;
		return clone;
	}

	/// <summary>
	/// 지금 방의 게임 SSN. 방이 없으면 0.
	/// </summary>
	public uint GetGSSN()
	{
		RoomID roomID = (roomInfo != null) ? roomInfo.RoomID : null;
		return (roomID != null) ? (uint)roomID.SSN : 0u;
	}

	/// <summary>
	/// 지금 방의 카테고리(채널). 방이 없으면 0.
	/// </summary>
	public uint GetRoomCategory()
	{
		RoomID roomID = (roomInfo != null) ? roomInfo.RoomID : null;
		return (roomID != null) ? (uint)roomID.Category : 0u;
	}

	public List<CategoryInfo> GetCategories()
	{
		return categories;
	}

	public void SetRoomJoinOption(GameRoomJoinOption.Prority option)
	{
		roomJoinOption = option;
	}
	#endregion

	#region Last room
	public void SetLastRoomID(RoomID roomID)
	{
		if (roomID == null)
		{
			lastRoomSSN = 0;
			lastRoomCategory = 0;
			return;
		}

		lastRoomSSN = (uint)roomID.SSN;
		lastRoomCategory = (uint)roomID.Category;
	}

	/// <summary>
	/// 0 을 넣으면 다음 입장은 같은 게임이라도 씬을 새로 읽는다.
	/// </summary>
	public void SetLastRoomSSN(uint ssn)
	{
		lastRoomSSN = ssn;
	}

	public uint GetLastGSSN()
	{
		return lastRoomSSN;
	}

	public uint GetLastGCategory()
	{
		return lastRoomCategory;
	}
	#endregion

	#region Category rules
	/// <summary>
	/// 지금 방 카테고리의 정보. 목록에 없으면 null.
	/// </summary>
	private CategoryInfo GetCurrentCategoryInfo()
	{
		uint category = GetRoomCategory();
		for (int i = 0; i < categories.Count; i++)
		{
			if (categories[i] != null && (uint)categories[i].Category == category)
				return categories[i];
		}
		return null;
	}

	public ChipInfo GetChipInfo()
	{
		CategoryInfo info = GetCurrentCategoryInfo();
		return (info != null) ? info.Chip : null;
	}

	public EntryInfo GetEntryInfo()
	{
		CategoryInfo info = GetCurrentCategoryInfo();
		return (info != null) ? info.Entry : null;
	}

	/// <summary>
	/// 자리에 앉을 때 필요한 최소 머니(테이블 최소). 정보가 없으면 0.
	/// </summary>
	public long Rule_TableMin()
	{
		EntryInfo entry = GetEntryInfo();
		return (entry != null) ? entry.TableMin : 0L;
	}

	public long Rule_TableMax()
	{
		EntryInfo entry = GetEntryInfo();
		return (entry != null) ? entry.TableMax : 0L;
	}

	/// <summary>
	/// 한 번에 걸 수 있는 최소 베팅.
	/// </summary>
	public long Rule_MinBetMoney()
	{
		EntryInfo entry = GetEntryInfo();
		return (entry != null) ? entry.MinBet : 0L;
	}

	public long Rule_BETTING_Ante()
	{
		EntryInfo entry = GetEntryInfo();
		return (entry != null) ? entry.Ante : 0L;
	}
	#endregion
}
