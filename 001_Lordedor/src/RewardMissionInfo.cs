/// <summary>
/// Mission progress counted as count against targetCount and current_step against max_step.
/// </summary>
public class RewardMissionInfo
{
	public bool canApply;		// 지급 가능한지
	public int count;
	public int targetCount;
	public long targetReward;	// 지급하기 위해 필요하면 목표 금액
	public int lastApplyCount;
	public int current_step;	// 현재 단계
	public int max_step;		// 전체 단계
}
