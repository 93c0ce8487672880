/// <summary>
/// Holds a single public bool on a GameObject, with no behavior of its own.
/// </summary>
public class DummyValueBool : UnityEngine.MonoBehaviour
{
	public bool value;
}
