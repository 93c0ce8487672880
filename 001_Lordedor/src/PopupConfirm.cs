/*
 * A confirm popup whose callback receives true from the confirm button and false from any other
 * close. Each callback fires at most once per Initialize call.
 */
using UnityEngine;

public class PopupConfirm : PopupBase<PopupConfirm>
{
	[SerializeField]
	UILabel message;
	
	[SerializeField]
	string defaultOkText = "OK";
	
	[SerializeField]
	string defaultCancelText = "Cancel";
	
	[SerializeField]
	UILabel okLabel;

	[SerializeField]
	UILabel cancelLabel;

	public System.Action<bool> onCloseCallback;
	
	public void Initialize(string msg, System.Action<bool> callback)
	{
		if (message != null) {
			message.text = msg;
		}
		
		SetButtonLabel(defaultOkText, defaultCancelText);
		// Replaces any earlier callback without calling it.
		onCloseCallback = callback;
	}

	public void SetButtonLabel(string okText, string cancelText)
	{
		if (okLabel != null) {
			okLabel.text = okText;
		}

		if (cancelLabel != null) {
			cancelLabel.text = cancelText;
		}
	}
	
	public void OnClickConfirm()
	{
		if (onCloseCallback != null) {
			onCloseCallback(true);
			// Cleared here so that the OnClose call below does not call the callback a second time
			// with false.
			onCloseCallback = null;
		}
		
		OnClose();
	}
	
	public override void OnClose ()
	{
		if (onCloseCallback != null) {
			onCloseCallback(false);
			onCloseCallback = null;
		}
		
		base.OnClose ();
	}
}
