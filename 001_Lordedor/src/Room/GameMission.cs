using System.Collections;
using System.Collections.Generic;
using DrareVo.Common;
using KLP;
using Lordedor.Protocol;

/// <summary>
/// The room's part in the missions. The server counts mission progress from the round results;
/// the client records which mission kinds my last results advanced and, once the round is over,
/// asks for the mission summary again so the reward count shown is current.
/// </summary>
public class GameMission : NmSingleton<GameMission>
{
	/// <summary>
	/// What a round result can advance.
	/// </summary>
	public enum Type
	{
		PlayCount,
		Win,
		Tie,
		PlayerPair,
		BankerPair
	}

	/// <summary>
	/// Progress recorded since the last refresh, one entry per advanced kind per round.
	/// </summary>
	private List<Type> pendingProgress = new List<Type>();

	public void UpdateGameMission(List<Type> missionList)
	{
		if (missionList == null)
			return;

		pendingProgress.AddRange(missionList);
	}

	/// <summary>
	/// Asks /mission_summary for the current game's missions, but only when a result recorded
	/// progress since the last request; otherwise the summary cannot have changed.
	/// </summary>
	public void RefreshMissionInfo()
	{
		if (pendingProgress.Count == 0)
			return;

		pendingProgress.Clear();

		Hashtable requestMessage = new Hashtable();
		requestMessage.Add("game_mode", GetMissionGameMode(NmSingleton<GameDataMan>.Instance.GetGSSN()));

		SequenceContents contents = KLPMessageMonoSingleton<SequenceContents>.Instance;
		contents.APICall("/mission_summary", requestMessage, new SequenceContents.ApiHandler(contents.OnMissonSummary));
	}

	private static MissionGameMode GetMissionGameMode(uint gssn)
	{
		switch ((GALVELIOGameSSN)gssn)
		{
			case GALVELIOGameSSN.NGSSN_BACCARAT:
				return MissionGameMode.BACCARAT;
			case GALVELIOGameSSN.NGSSN_BLACKJACK_MULTI:
				return MissionGameMode.BLACKJACK;
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_A00:
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_B00:
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_C00:
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_D00:
				return MissionGameMode.SLOTMACHINE;
		}
		return MissionGameMode.ALL;
	}
}
