using UnityEngine;

/// <summary>
/// Base of the room's windows: seats, player UIs, hands, popups and buttons. Changes only mark the
/// window with Invalidate, and the window redraws itself once, in OnUpdateUI, on its next Update.
/// So many changes in one frame cost one redraw, and an inactive window redraws when it is shown
/// again. A new window starts marked, so it draws once on its first Update.
/// </summary>
public class GameWnd : MonoBehaviour
{
	private bool isInvalidated = true;

	/// <summary>
	/// Asks for a redraw on the next Update. Calling it again before then changes nothing.
	/// </summary>
	public void Invalidate()
	{
		isInvalidated = true;
	}

	/// <summary>
	/// Subclasses overriding this must call base, or OnUpdateUI never runs for them.
	/// </summary>
	protected virtual void Update()
	{
		if (isInvalidated)
		{
			// Cleared first, so an Invalidate made while redrawing asks for one more redraw.
			isInvalidated = false;
			OnUpdateUI();
		}
	}

	/// <summary>
	/// Redraws the window from its current data. The base window has nothing of its own to draw.
	/// </summary>
	protected virtual void OnUpdateUI()
	{
	}

	/// <summary>
	/// Shows or hides the window's object. Subclasses may animate the change.
	/// </summary>
	public virtual void SetActive(bool value)
	{
		CommonTools.SetActive(gameObject, value);
	}
}
