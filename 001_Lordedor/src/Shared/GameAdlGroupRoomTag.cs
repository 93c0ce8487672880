namespace Lordedor.Protocol
{
	/// <summary>
	/// GameNetwork 가 입장 전 게이트에서 쓰는 Room 그룹 태그 이름. 번호는 Room.TAGID 에 한 번만 정의되어 있다.
	/// </summary>
	public enum GameAdlGroupRoomTag
	{
		GAGR_GetRoomInfo = (int)Room.TAGID._RoomInfo_Tag,
		GAGR_Init = (int)Room.TAGID._RoomSnapshot_OnJoin_Tag,
		GAGR_SitDown = (int)Room.TAGID._SitDown_Req_Tag
	}
}
