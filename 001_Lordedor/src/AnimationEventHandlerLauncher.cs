using UnityEngine;

[ExecuteInEditMode]
public class AnimationEventHandlerLauncher : MonoBehaviour
{
	/// <summary>
	/// Animation events call this by name; the key goes to every AnimationEventHandler on this
	/// object, and each one compares it with its own eventKey.
	/// </summary>
	public void Event(string key)
	{
		// SendMessage already reaches every component on this GameObject, so one call is enough.
		AnimationEventHandler handler = this.GetComponent<AnimationEventHandler>();
		if (handler != null)
		{
			handler.SendMessage("_Event", key);
		}
	}
}
