using Lordedor.Protocol;

/// <summary>
/// 앱 전체가 같이 쓰는 정의 값. VIP 등급 이름과 진행률, 리필 확인 기준 금액.
/// </summary>
public static class CommonDefine
{
	/// <summary>
	/// 보유 포커칩이 이 값보다 적으면 리필 가능 여부를 서버에 묻는다.
	/// </summary>
	public const long RefillPokerMoney = 10000;

	/// <summary>
	/// VIP 등급 이름. 0 은 일반 회원, 1~3 이 VIP 등급이며 3 이 최고 등급(VVIP)이다.
	/// </summary>
	public static readonly string[] vipGradeName = { "일반", "VIP", "SVIP", "VVIP" };

	/// <summary>
	/// 현재 등급 유지까지의 진행률(0~100). 유지 조건이 없는 등급(기준 0 이하)은 이미 유지한 것으로 100.
	/// 예: 유지 기준 1,000,000 에 베팅 포인트 600,000 이면 60.
	/// </summary>
	public static float GetVIPGradeStayPercent(UserVIPInfo userVIPInfo)
	{
		if (userVIPInfo == null)
			return 0f;

		return GetPercent(userVIPInfo.BetPoint, userVIPInfo.StayGradeMinBetPoint, 100f);
	}

	/// <summary>
	/// 다음 등급 승격까지의 진행률(0~100). 승격 기준이 없는 등급(최고 등급, 기준 0 이하)은 0.
	/// </summary>
	public static float GetVIPGradePromotionPercent(UserVIPInfo userVIPInfo)
	{
		if (userVIPInfo == null)
			return 0f;

		return GetPercent(userVIPInfo.BetPoint, userVIPInfo.PromotionBetPoint, 0f);
	}

	static float GetPercent(long point, long target, float noTargetPercent)
	{
		if (target <= 0)
			return noTargetPercent;

		if (point <= 0)
			return 0f;

		double percent = (double)point * 100.0 / (double)target;
		return (float)System.Math.Min(100.0, percent);
	}
}
