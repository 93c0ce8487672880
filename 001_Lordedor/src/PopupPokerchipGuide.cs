/*
 * Drives a popup offering ways to get more poker chips: a free refill, a safe withdrawal, a
 * recommended product, an external chip shop, and offerwall or video ads. On enable it subscribes
 * to refill-count changes and to the "OnDoRefill" sequence callback, snapshots the current poker
 * money, requests refill info, and fills the product and safe sections. On disable it unsubscribes
 * only from singletons that are still active. The refill on/off state is set both by the count
 * event and by the refill response, and closing compares money against the snapshot to decide
 * whether the lobby must be refreshed.
 */
using Opencoding.Console;
using DrareVo.Common;
using UnityEngine;

public class PopupPokerchipGuide : PopupBase<PopupPokerchipGuide>
{
	#region member
	#pragma warning disable 649
	[SerializeField] private UILabel[] leftRefillCountText;
	[SerializeField] private GameObject[] refillOnOff;
	[SerializeField] private GameObject[] safeOnOff;
	[SerializeField] private BoxCollider safeButtonCollider;
	[SerializeField] private GameObject productNormal;
	[SerializeField] private UILabel productNormalName;
	[SerializeField] private UILabel productNormalPrice;
	[SerializeField] private GameObject productDiscount;
	[SerializeField] private UILabel productDiscountName;
	[SerializeField] private UILabel productDiscountBeforePrice;
	[SerializeField] private UILabel productDiscountAfterPrice;
	[SerializeField] private UILabel productDiscountPercent;
	[SerializeField] private GameObject productEndNotice;
	#pragma warning restore 649
	/// <summary>
	/// Poker money at open time; OnClose compares against it so the lobby is refreshed only when
	/// the chip balance changed while the popup was open.
	/// </summary>
	private long baseChipAmount;
	#endregion
	//--------------------------------------------------------------------
	#region mono
	protected override void OnEnable()
	{
		base.OnEnable();

		// Subscribed before GetRefillInfo is called, so if that request raises the count event
		// this popup already receives it.
		ContentsInfo.Instance.OnLeftRefillCount += OnLeftRefillCount;
		SequenceContents.Instance.Callback.AddCallback("OnDoRefill", OnDoRefill);

		baseChipAmount = DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney;

		SequenceContents.Instance.GetRefillInfo();

		// When the product has ended, SetProduct is skipped and the product objects keep whatever
		// active state they already had.
		if(ContentsInfo.Instance.productEndData.isProductEnd == false)
			SetProduct();
		
		// Called directly with the cached count so the labels and the refill toggle are filled at
		// once instead of waiting for the next event.
		OnLeftRefillCount(ContentsInfo.Instance.LeftRefillCount);
		
		InitSafeButton();

		UserTracking.Instance.BeginGroupEvent("충전가이드 팝업");
	}
	//--------------------------------------------------------------------
	protected override void OnDisable()
	{
		base.OnDisable();

		// Each teardown step checks IsActive first so Instance is not touched for a singleton that
		// is no longer active.
		if(ContentsInfo.IsActive == true)
			ContentsInfo.Instance.OnLeftRefillCount -= OnLeftRefillCount;

		if(KLP.KLPMessageMonoSingleton<SequenceContents>.IsActive == true)
			SequenceContents.Instance.Callback.RemoveCallback("OnDoRefill", OnDoRefill);

		if(UserTracking.IsActive == true)
			UserTracking.Instance.EndGroupEvent("충전가이드 팝업");
	}
	//--------------------------------------------------------------------
	public override void OnClose()
	{
		base.OnClose();
		if(LobbyUI.IsActive == true)
		{
			// Example: opened with 500 chips and a refill raised it to 1000, so the values differ
			// and a lobby update is requested; with no change, nothing is requested.
			if(DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney != baseChipAmount)
				LobbyUI.Instance.RequestLobbyUpdate();
		}
	}
	#endregion
	//--------------------------------------------------------------------
	#region event
	private void OnClickPokerChipShop()
	{
		UserTracking.Instance.OneGroupEvent("충전가이드 팝업", "포털 포커 버튼 ");

		this.OnClose();
		CommonTools.LaunchWebLink(ContentsInfo.Instance.pokerChipShopByPass.packageName, string.Empty, ContentsInfo.Instance.pokerChipShopByPass.intentParam);
	}
	//--------------------------------------------------------------------
	private void OnClickPPIAdsCharge()
	{
		UserTracking.Instance.OneGroupEvent("충전가이드 팝업", "무료 충전소 버튼");

		InAppBuy.Instance.OfferwallAdShow();
		this.OnClose();
	}
	//--------------------------------------------------------------------
	private void OnClickVideoAds()
	{
		UserTracking.Instance.OneGroupEvent("충전가이드 팝업", "무료 충전소 버튼");

		// The view location is set on the shared adsInfo before CheckVideoViewCount is called.
		ContentsInfo.Instance.adsInfo.viewLocation = "mall";
		InAppBuy.Instance.CheckVideoViewCount();
		this.OnClose();
	}
	//--------------------------------------------------------------------
	private void OnClickRefill()
	{
		// Branch order matters: with refills left but CanRefill false the minimum-money notice
		// shows (e.g. count 2, CanRefill false); a count of 0 or less always shows the exhausted
		// notice; only otherwise is /do_refill called.
		if(ContentsInfo.Instance.CanRefill == false && ContentsInfo.Instance.LeftRefillCount > 0)
		{
			// 무료리필 버튼 비활성화 로그
			UserTracking.Instance.OneGroupEvent("충전가이드 팝업", "무료 리필 버튼 비활성화");

			// 통합 유저 트래킹
			UserTracking.Instance.BeginGroupEvent("[알림] 200 포커칩 이하일 때 리필이 가능합니다.");
			UserTracking.Instance.EndGroupEvent("[알림] 200 포커칩 이하일 때 리필이 가능합니다.");

			PopupTools.CreateCommonConfirmPopup("알림", string.Format("{0} 포커칩 이하일 때\n리필이 가능합니다.", ContentsInfo.Instance.RefillMinMoney), null, "확인", 0, PopupLayer.Max);
		}
		else if(ContentsInfo.Instance.LeftRefillCount <= 0)
		{
			// 무료리필 버튼 비활성화 로그
			UserTracking.Instance.OneGroupEvent("충전가이드 팝업", "무료 리필 버튼 비활성화");

			// 통합 유저 트래킹
			UserTracking.Instance.BeginGroupEvent("[알림] 무료리필 기회를 모두 소진했습니다.");
			UserTracking.Instance.EndGroupEvent("[알림] 무료리필 기회를 모두 소진했습니다.");

			PopupCommonForm popupF = PopupTools.CreateCommonConfirmPopup("알림", "무료리필 기회를\n모두 소진했습니다.", null, "확인", 0, PopupLayer.Max);
		}
		else
		{
			// 무료리필 버튼 활성화 로그
			UserTracking.Instance.OneGroupEvent("충전가이드 팝업", "무료 리필 버튼 활성화");

			// The button is switched to its off state right after sending so it cannot be pressed
			// again while the request is pending.
			SequenceContents.Instance.APICall("/do_refill", SequenceContents.Instance.OnDoRefill);
			SetRefillActive(false);
		}
	}
	//--------------------------------------------------------------------
	private void OnClickSafe()
	{
		// Reads the on-state object that InitSafeButton set rather than recomputing classInfo;
		// activeInHierarchy is also false if a parent object is inactive.
		if(safeOnOff[0].activeInHierarchy == true)
		{
			// 금고 버튼 활성화 로그
			UserTracking.Instance.OneGroupEvent("충전가이드 팝업", "금고 출금 활성화");

			// All popups, this one included, are closed before the safe popup opens.
			PopupTools.CloseAllPopups();
			PopupTools.CreateSafePopup(false, PopupLayer.Max);
		}
		else
		{
			// 금고 버튼 비활성화 로그
			UserTracking.Instance.OneGroupEvent("충전가이드 팝업", "금고 출금 비활성화");

			PopupTools.CreateSafeGuidePopup(false, PopupLayer.Max);
		}
	}
	//--------------------------------------------------------------------
	private void OnClickProduct()	// 권장 상품 구매
	{
		// 권장상품 버튼 클릭 로그
		UserTracking.Instance.OneGroupEvent("충전가이드 팝업", "슬롯 잠금 해제권 상품 버튼");

		ProductInfoData productInfo = ContentsInfo.Instance.GetChannelSlotProductInfo();
		// The purchase confirm opens only when product info exists; the info itself is not passed
		// to it.
		if(productInfo != null)
		{
			PopupTools.CreatePopupPurchaseConfirm(PopupLayer.Max);
		}
	}
	//--------------------------------------------------------------------
	private void OnClickInfo()
	{
		LobbyUI.Instance.OpenWebView(@"http://file.gameportal.example/nps/lordedor/guide/iap_guide.html");
	}
	#endregion
	//--------------------------------------------------------------------
	#region callback
	private void OnDoRefill(object message)
	{
		// Turns refill off, refreshes the lobby if present, and re-requests refill info so the
		// count and CanRefill can be updated again.
		SetRefillActive(false);
		if(LobbyUI.IsActive == true)
			LobbyUI.Instance.RequestLobbyUpdate();
		SequenceContents.Instance.GetRefillInfo();		
	}
	//--------------------------------------------------------------------
	private void OnLeftRefillCount(int leftRefillCount)
	{
		// Both labels get the same text, the count followed by the unit suffix; the array must
		// hold at least two labels.
		leftRefillCountText[0].text = string.Format("{0}회", leftRefillCount);
		leftRefillCountText[1].text = string.Format("{0}회", leftRefillCount);

		SetRefillActive(ContentsInfo.Instance.CanRefill);
	}
	#endregion
	//--------------------------------------------------------------------
	private void SetRefillActive(bool active)
	{
		// Index 0 is the on-state object and index 1 the off-state one, so exactly one of them is
		// shown.
		refillOnOff[0].SetActive(active);
		refillOnOff[1].SetActive(!active);
	}
	//--------------------------------------------------------------------
	private void InitSafeButton()
	{
		// Active only for classInfo 1 or 2; the collider object is always enabled so the button
		// stays clickable and OnClickSafe picks the safe or guide popup.
		int classInfo = DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.classInfo;
		bool active = classInfo == 1 || classInfo == 2;
		safeButtonCollider.gameObject.SetActive(true);
		
		safeOnOff[0].SetActive(active);
		safeOnOff[1].SetActive(!active);
	}
	//--------------------------------------------------------------------
	private void SetProduct()
	{
		ProductInfoData productInfo = ContentsInfo.Instance.GetChannelSlotProductInfo();
		// With no product info, all three product views are hidden.
		if(productInfo == null)
		{
			productNormal.SetActive(false);
			productDiscount.SetActive(false);
			productEndNotice.SetActive(false);
			return;
		}

		// 노티스 계산
		if(ContentsInfo.Instance.productEndData.isNoticeStart == true && ContentsInfo.Instance.productEndData.isProductEnd == false)
		{
			productNormal.SetActive(false);
			productDiscount.SetActive(false);
			productEndNotice.SetActive(true);
			return;
		}

		// Example: price 10000 and display price 10000 shows the normal view at 10000; price 10000
		// and display 7000 shows the discount view with before 10000, after 7000 and the label.
		if(productInfo.product_price == 0 || productInfo.product_price == productInfo.product_price_disp)
		{
			productNormal.SetActive(true);
			productDiscount.SetActive(false);
			productNormalName.text = productInfo.product_name;
			productNormalPrice.text = CommonTools.MoneyFormatKoreanComma(productInfo.product_price_disp.ToString());
		}
		else
		{
			productDiscount.SetActive(true);
			productNormal.SetActive(false);
			productDiscountName.text = productInfo.product_name;
			productDiscountPercent.text = productInfo.product_label;
			productDiscountBeforePrice.text = CommonTools.MoneyFormatKoreanComma(productInfo.product_price.ToString());
			productDiscountAfterPrice.text = CommonTools.MoneyFormatKoreanComma(productInfo.product_price_disp.ToString());
		}
	}
}
