/// <summary>
/// 그래픽 설정(상/중/하)별 목표 프레임 수. Application.targetFrameRate 에 그대로 넣는다.
/// </summary>
public static class GraphicFrameRate
{
	public const int HIGH = 60;
	public const int MID = 45;
	public const int LOW = 30;
}
