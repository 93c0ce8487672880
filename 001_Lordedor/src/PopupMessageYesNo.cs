/*
 * Yes/no confirmation popup. Each button runs its callback, if set, and then closes the popup.
 */
using System;

public class PopupMessageYesNo : PopupBase<PopupMessageYesNo>
{
	public Action yesCallback;
	public Action noCallback;

    public UILabel titleText;
	public UILabel descText;

	void OnClickYes()
	{
		if(yesCallback != null)
			yesCallback();
		
		OnClose();
	}

	void OnClickNo()
	{
		if(noCallback != null)
			noCallback();

		OnClose();
	}
}
