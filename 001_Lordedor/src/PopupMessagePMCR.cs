/*
 * Popup with a title and two description labels that callers set directly. OnOk runs okAction, if
 * set, and then closes.
 */
using Lordedor.Protocol;
using System;

public class PopupMessagePMCR : PopupBase<PopupMessagePMCR>
{
	public delegate void OnListener(string msg);

    public UILabel titleText;
	public UILabel desc1Text;
	public UILabel desc2Text;
    
	public Action okAction;

	void OnOk()
	{
		if(okAction != null)
			okAction();

		OnClose();
	}

	public static void ShowMessagePopup(OnListener ok)
	{
	}
}
