/// <summary>
/// Avatar reward flags, plus the amount needed before it can be paid.
/// </summary>
public class AvatarRewardInfo
{
	public bool canApply;		// 지급 가능한지
	public long targetReward;	// 지급하기 위해 필요하면 목표 금액
	public bool canUpload;  	// 사바 업로드 가능한지
}
