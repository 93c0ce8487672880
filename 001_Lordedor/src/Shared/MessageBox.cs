using System.Diagnostics;

/// <summary>
/// 개발용 확인 메시지. 에디터 빌드에서만 로그로 남고, 그 밖의 빌드에서는 호출과 인자 계산이 모두 빠진다.
/// </summary>
public static class MessageBox
{
	[Conditional("UNITY_EDITOR")]
	public static void DEBUG(string message)
	{
		UnityEngine.Debug.Log("[MessageBox] " + message);
	}
}
