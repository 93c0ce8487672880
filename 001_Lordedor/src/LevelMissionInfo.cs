/// <summary>
/// Level mission progress, holding the target level, its reward and the last rewarded level.
/// </summary>
public class LevelMissionInfo
{
	public int targetLevel;		// 지급하기 위해 필요한 목표 레벨
	public long targetReward;	// 해당 레벨 달성시 보상 금액
	public int lastApplyLevel;	// 마지막으로 보상 받은 레벨
}
