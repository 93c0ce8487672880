/*
 * Shows the channel slot product from ContentsInfo and starts a store purchase through
 * PPPlugController when the user accepts. Initialize closes the popup at once if there is no
 * product info, and otherwise fills the labels. The purchase handlers run after this popup has
 * already closed. On success they open PopupPurchaseComplete with the returned message and log a
 * sale in KRW. On failure they parse the message as JSON and show either a purchase-limit popup or
 * a generic failure popup.
 */
using UnityEngine;
using System.Collections.Generic;
using KLP;
using SelleDor.Unity;

public class PopupPurchaseConfirm : PopupBase<PopupPurchaseConfirm>
{
	[SerializeField]
	private UILabel text1;
	[SerializeField]
	private UILabel text2;
	[SerializeField]
	private UILabel textEffect;
	[SerializeField]
	private UILabel textPrice;
	[SerializeField]
	private UILabel okLabel;
	[SerializeField]
	private UILabel cancelLabel;

	private ProductInfoData productInfo = null;

	protected override void OnEnable()
	{
		base.OnEnable();
		UserTracking.Instance.BeginGroupEvent("구매 정보 확인 팝업");
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		// The end event is sent only while tracking is active, so closing during shutdown does not
		// touch an inactive tracker.
		if (UserTracking.IsActive)
		{
			UserTracking.Instance.EndGroupEvent("구매 정보 확인 팝업");
		}
	}

	public void Initialize()
	{
		productInfo = ContentsInfo.Instance.GetChannelSlotProductInfo();

		// With no product there is nothing to buy, so the popup closes itself and leaves the
		// labels unset.
		if (productInfo == null)
		{
			OnClose();
			return;
		}

		okLabel.text = "구매하기";
		cancelLabel.text = "취소";

		text1.text = productInfo.product_name;
		text2.text = productInfo.product_desc;
		textEffect.text = productInfo.product_effect;
		textPrice.text = CommonTools.MoneyFormatKoreanComma(productInfo.product_price_disp.ToString());
	}

	/// <summary>
	/// Reads productInfo, so Initialize must have found a product first.
	/// </summary>
	public void OnClickRightButton()
	{
		UserTracking.Instance.OneGroupEvent("구매 정보 확인 팝업", "구매하기 버튼");

		PPUtils.Log("PP::Purchase storeInAppId - " + productInfo.product_store_id);

		// The lambdas read productInfo through this instance when they run, which is after OnClose
		// below.
		bool result = PPPlugController.Instance.Purchase(productInfo.product_store_id, new PPEventHandler((msg) =>
		{
			PPUtils.Log("Purchase succ: ", msg);

			bool isRetry = false;
			PopupPurchaseComplete c = PopupTools.CreatePopupPurchaseComplete(msg, isRetry, null);

			// PP에서 구매, 및 영수증 검증 완료후, 비션 로그 남기기
			UserTracking.Instance.LogSaleEvent(productInfo.product_store_id, productInfo.product_price_disp.ToString(), "KRW", string.Empty);
		}, (msg) =>
		{
			PPUtils.Log("Purchase fail: ", msg);

			// Failure messages are expected as
			// {"value":{"result_code":..,"error_params":{"pay_remaining_amount":..}}}, and only
			// the result code checked below reads error_params.
			var json = (Dictionary<string, object>)MiniJSON.Json.Deserialize(msg);
			var json_value = json["value"] as Dictionary<string, object>;
			// 한도초과의 경우는 별도 팝업 처리
			if (json_value["result_code"].ToString() == "20015")
			{
				var json_value_params = json_value["error_params"] as Dictionary<string, object>;
				// The remaining amount is formatted with Korean comma grouping before it goes into
				// the message.
				string resultValueStr = CommonTools.MoneyFormatKoreanComma(json_value_params["pay_remaining_amount"].ToString());
				string disPlayStr = string.Format("구매 한도가 초과 되어 구매할 수 없습니다.\n(잔여한도:{0} 남음)", resultValueStr);

				var o = PopupTools.CreateCommonConfirmPopup("구매 한도초과 안내", disPlayStr, null, "확인");
			}
			else
			{
				var o = PopupTools.CreateCommonConfirmPopup("구매 실패", "구매에 실패했습니다.", null, "확인");
			}
		}));

		// Closes without waiting for either handler to run.
		OnClose();
	}

	public void OnClickLeftButton()
	{
		UserTracking.Instance.OneGroupEvent("구매 정보 확인 팝업", "취소 버튼");
		OnClose();
	}
}
