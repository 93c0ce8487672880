/// <summary>
/// 컨텐츠 API(금고 정보 pokerchip_safebox_info 등) 응답의 키 이름.
/// </summary>
public static class AIAPIKey
{
	/// <summary>
	/// 보유 포커칩.
	/// </summary>
	public const string POKERCHIP_COUNT = "pokerchip_cnt";
	/// <summary>
	/// 금고에 든 포커칩.
	/// </summary>
	public const string SAFE_POKERCHIP = "safe_pokerchip";
	/// <summary>
	/// 금고 한도.
	/// </summary>
	public const string SAFE_POKERCHIP_LIMIT = "safe_pokerchip_limit";
	/// <summary>
	/// 금고 남은 기간(분).
	/// </summary>
	public const string SAFEBOX_REMAIN_TIME = "safebox_remain_time";
	/// <summary>
	/// 회원 등급. 값은 AIAPIValue.USER_CLASS_*.
	/// </summary>
	public const string USER_CLASS = "user_class";
}
