/// <summary>
/// 컨텐츠 API 응답의 값. 회원 등급(user_class)은 숫자로 온다.
/// </summary>
public static class AIAPIValue
{
	public const long USER_CLASS_NORMAL = 0;
	public const long USER_CLASS_GOLD = 1;
	public const long USER_CLASS_VIP = 2;
}
