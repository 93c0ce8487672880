/*
 * Popup with two description lines. OnOk runs okAction, if one is set, before closing.
 */
using UnityEngine;
using System;
public class PopupMessageLimitMoneyExceeded : PopupBase<PopupMessageLimitMoneyExceeded>
{
	[SerializeField]
	UILabel desc2Text;

	[SerializeField]
	UILabel desc3Text;

	public Action okAction;
	public delegate void OnListener(string msg);

	public void SetDesc(string desc2, string desc3)
	{
		desc2Text.text = desc2;
		desc3Text.text = desc3;
	}

	void OnOk()
	{
		if(okAction != null)
			okAction();

		OnClose();
	}
};
