/*
 * Shows one refill amount, formatted by CommonTools.MoneyFormatKorean with 2 as its second
 * argument, in a top and a bottom label, skipping either label that is unset.
 */
using UnityEngine;
using Lordedor.Protocol;
using DrareVo.Common;
using Lordedor.Protocol.Category;
using GroupLib21.Model;

public class Refill_AutoRefill : MonoBehaviour
{
	[SerializeField] private UILabel topRefillMoney = null;
	[SerializeField] private UILabel bottomRefillMoney = null;

	public Refill_AutoRefill() { }

    public void SetRefillMoney(long refillMoney)
    {
        string strRefillMoney = CommonTools.MoneyFormatKorean(refillMoney, 2);
		if (topRefillMoney != null) topRefillMoney.text = strRefillMoney;
		if (bottomRefillMoney != null) bottomRefillMoney.text = strRefillMoney;
    }
}
