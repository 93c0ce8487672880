/*
 * Turns a UIInput's text into a formatted dollar amount and reports it by SendMessage to a chosen
 * receiver. Input is stripped to digits, checked against the user's limitMoney, reformatted and
 * sent; Money reads and writes a separate label the same way. An alert shows while the field is
 * unfocused and that label is empty.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using NGUIExtension;
using DrareVo.Common;
using DataPool;

/// <summary>
/// UIInput에 값 변경에 대한 리포트를 해줍니다.
/// </summary>
public class MoneyInput : MonoBehaviour 
{
	#region SerializeField
	[SerializeField] UILabel money;

	[SerializeField] private GameObject alert;
	[SerializeField] private GameObject toolTip;
	
	[SerializeField] private GameObject eventReceiver;
	[SerializeField] private string functionName = "UpdateTotalMoney";
	#endregion SerializeField
	
	#region Unity Events
	
	void OnEnable() {
		if(money != null)
			money.text = string.Empty;
		
		OnSelect(false);
	}
	
	void OnSelect(bool isSelected) {
		if(alert != null)
			alert.SetActive(false == isSelected && string.Empty == money.text);
		
		if(toolTip != null)
			toolTip.SetActive(isSelected);
	}

	void OnInputChanged(UIInput input)
	{
		long price = 0;
		// Non-digits are removed first, so "1,2a3" parses as 123; if nothing parses, price stays 0
		// and the field is cleared.
		if(!long.TryParse(Regex.Replace(input.text, @"\D", string.Empty), out price))
			input.text = string.Empty;
			
		// Check limit money
		long limitPrice = Math.Max(NmSingleton<MyInfo>.Instance.limitMoney, 0);
		// Above the limit, the amount falls back to what the money label holds, not to the limit
		// itself; a negative limit counts as 0.
		if(price > limitPrice)
			price = Money;
		
		if(toolTip != null)
			if(toolTip.activeInHierarchy != false)
				toolTip.SetActive(false);
		
		input.text = CommonTools.MoneyFormat(price, MoneyCurrency.Dollar, MoneyType.FullMoney, true, false, true, true);
		
		if(null != eventReceiver)
			eventReceiver.SendMessage(functionName, price, SendMessageOptions.DontRequireReceiver);
	}
	#endregion Unity Events


	#region Public Methods
	public long Money {
		get {
			if(money == null) return 0;
			if(money.text == string.Empty) return 0;
			
			return long.Parse( Regex.Replace(money.text, @"\D", string.Empty) );
		}
		set {
			if(money != null)
				money.text = CommonTools.MoneyFormat(value, MoneyCurrency.Dollar, MoneyType.FullMoney, true, false, true, true);
		}
	}
	#endregion Public Methods
}
