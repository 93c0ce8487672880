/// <summary>
/// Holds a single int as a component and has no behaviour.
/// </summary>
public class DummyValueInt : UnityEngine.MonoBehaviour
{
	// Animation.enabled 값이 반영 안되서
	[UnityEngine.SerializeField]
	public int value;
}
