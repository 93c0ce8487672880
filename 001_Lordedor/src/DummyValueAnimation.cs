/// <summary>
/// Holds an Animation reference as a serialized value and has no behaviour of its own.
/// </summary>
public class DummyValueAnimation : UnityEngine.MonoBehaviour
{
		// Animation.enabled 값이 반영 안되서
		[UnityEngine.SerializeField]
		public UnityEngine.Animation ani;
}
