/*
 * Message popup whose onClose callback runs on every close, whether from the button or the
 * optional timeout. A new SetMessage call cancels the previous timeout.
 */
using UnityEngine;
using System;

public class PopupMessage : PopupBase<PopupMessage>
{
	Action onClose;

	public UILabel message;
	public UILabel button;

	public void SetMessage(string msg, float timeout, Action onClose)
	{
		CancelInvoke("OnClose");

		message.text = msg;
		this.onClose = onClose;
		if(timeout > 0f)
			Invoke("OnClose", timeout);
	}

	public void SetButtonLabel(string text)
	{
		button.text = text;
	}
	
	public override void OnClose()
	{
		CancelInvoke("OnClose");
		
		if(onClose != null)
			onClose();
		
		base.OnClose();
	}
}
