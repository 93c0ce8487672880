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
		AnimationEventHandler[] handlerList = this.GetComponents<AnimationEventHandler>();
		foreach (AnimationEventHandler handler in handlerList)
		{
			// SendMessage already reaches every component on this GameObject, so one call is enough.
			handler.SendMessage("_Event", key);
			break;
		}
	}
}
