[UnityEngine.AddComponentMenu("GALVELIO/NGUI Extension/Colors")]
public class Colors : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Holds four state colors, and this class itself applies none of them.
	/// </summary>
	public UnityEngine.Color	colorNormal		= UnityEngine.Color.white;	// 기본 상태 색상.
	public UnityEngine.Color	colorHover		= UnityEngine.Color.white;	// 커서의 누름 상태 색상.
	public UnityEngine.Color	colorPressed	= UnityEngine.Color.white;	// 주기적인 클릭의 상태 색상.
	public UnityEngine.Color	colorDisable	= UnityEngine.Color.gray;	// 비활성 상태 색상.
}
