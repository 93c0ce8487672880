/*
 * A popup that, when Initialize gets a positive timeout, runs the stored callback and then closes
 * itself; closing, showing or hiding first cancels any pending timeout.
 */
using UnityEngine;

public class PopupBlack : PopupBase<PopupBlack>
{
	System.Action onTimeout;
	
	public void Initialize(float timeout, System.Action onTimeout)
	{
		CancelInvoke("OnTimeout");
		this.onTimeout = onTimeout;
		
		if (timeout > 0) {
			Invoke("OnTimeout", timeout);
		}
	}
	
	void OnTimeout()
	{
		if (onTimeout != null)
		{
			onTimeout();
		}
		
		OnClose();
	}
	
	public override void OnClose ()
	{
		CancelInvoke("OnTimeout");
		base.OnClose ();
	}
	
	public override void Visible (bool show)
	{
		CancelInvoke("OnTimeout");
		base.Visible (show);
	}
}
