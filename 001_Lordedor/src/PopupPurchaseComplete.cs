/*
 * Shows the result of buying a slot unlock pass, worded either as a finished purchase or as a
 * failed grant to retry. On close, unless the stored receipt is "fail", it hands the receipt to
 * SequenceContents.RequestItemEffect and shows loading, then runs onCloseCallback and closes.
 */
using UnityEngine;
using KLP;

public class PopupPurchaseComplete : PopupBase<PopupPurchaseComplete>
{
	[SerializeField]
	private UILabel title;
	[SerializeField]
	private UILabel text1;
	[SerializeField]
	private UILabel text2;
	[SerializeField]
	private UILabel text3;
	[SerializeField]
	private UILabel ok;

	public System.Action onCloseCallback;
	private string receiptPurchase = string.Empty;

	public void Initialize(string msg, bool retry)
	{
		receiptPurchase = msg;

		if (retry)
		{
			title.text = "이용권 미지급 안내";
			text1.text = "이용권 지급에 실패했습니다.";
			text2.text = "슬롯 잠금 해제권";
			text3.text = "※ 구매한 상품 정보는 내정보에서 볼 수 있습니다.";
			ok.text = "다시 받기";
		}
		else
		{
			title.text = "구매 완료";
			text1.text = "이용권 구매가 완료 되었습니다.";
			text2.text = "슬롯 잠금 해제권";
			text3.text = "※ 구매한 상품 정보는 내정보에서 볼 수 있습니다.";
			ok.text = "확인";
		}
	}

	public void OnClickRightButton()
	{
		OnClose();
	}

	public override void OnClose()
	{
		// The receipt starts as an empty string, so closing before Initialize still sends a
		// request.
		if (receiptPurchase != "fail")
		{
			SequenceContents.Instance.RequestItemEffect(receiptPurchase);
			PopupTools.ShowLoading(true, 0f, null);
		}

		if (onCloseCallback != null)
		{
			onCloseCallback();
		}

		base.OnClose();
	}
}
