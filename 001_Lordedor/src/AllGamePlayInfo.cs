using UnityEngine;

/// <summary>
/// Reward for playing across channels, counted as played and unplayed channels.
/// </summary>
public class AllGamePlayInfo
{
	public bool canApply;		// 지급 가능한지
	public int countPlaySSN;	// 해당 게임을 플레이한 채널 갯수
	public int countNotPlaySSN;	// 해당 게임을 플레이하지 않은 채널 갯수
	public long targetReward;	// 지급하기 위해 필요하면 목표 금액
}
