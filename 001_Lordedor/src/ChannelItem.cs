/*
 * Builds one entry in a channel list and handles entering it. Initialize sends the baccarat and
 * table-game categories to SetTableGameItem, which copies the channel's game ssn, category and
 * entry-money bounds into fields and sets the on/off look, the star, the title and the bet label.
 * Recommended games use InitRecommendedGameItem instead, which loads an image URL and stores the
 * link that OnClickMoveToRecommendGame opens. EnterGameRoom either explains the chip limits
 * through HandlePopup or starts GameGuide, whose callback shows loading, records state and
 * downloads the scene bundle before SequenceGame.MatchedRoom runs. A static flag shared by all
 * items blocks repeat entries for two seconds.
 */
using UnityEngine;

using KLP;

using SelleDor.Unity;

public class ChannelItem : KLPMessageMono
{
	[SerializeField]
	private UISprite mainBackgroundSprite;
	[SerializeField]
	private UILabel channelTitle;
	[SerializeField]
	private UILabel betInfoLabel;
	[SerializeField]
	private GameObject[] stars;
	[SerializeField]
	private UISprite pokerchip;
	/// <summary>
	/// When enterableChannel is false, EnterGameRoom shows HandlePopup instead of entering.
	/// activeChannel picks the On/Off visuals and the white/gray tint, and also selects which popup
	/// HandlePopup shows.
	/// </summary>
	public bool enterableChannel;
	public bool activeChannel;
	private Lordedor.Protocol.GALVELIOGameSSN gameSsn;
	private uint gameCategory;
	/// <summary>
	/// These are set only in SetTableGameItem, so they stay 0 until a table item is initialized,
	/// and HandlePopup compares against them.
	/// </summary>
	private long minEntryMoney;
	private long maxEntryMoney;

	[SerializeField]
	private NguiTextureUrlImageCache urlTexture;
	private string link;
	private string referrer = string.Empty;
	private string trackingCategory = string.Empty;

	/// <summary>
	/// Because the flag is static, one entry attempt locks every ChannelItem, not just this one,
	/// until SetChannelButotnClickable runs. OnEnable resets it so a list re-enabled during the
	/// lock is not stuck.
	/// </summary>
	private static bool channelButtonClickable = true;

	void OnEnable()
	{
		channelButtonClickable = true;
	}

	public void Initialize(ChannelCategory gameType, int serial, GameChannelData channelData, bool enterableChannel, bool activeChannel, string spriteName)
	{
		// Only these two categories configure the item; any other value leaves it untouched. For
		// them, channelData is expected to be a TableGameChannelData, because SetTableGameItem
		// reads its fields straight away.
		switch(gameType)
		{
		case ChannelCategory.kBaccarat:
		case ChannelCategory.kTableGame:
			SetTableGameItem(serial, gameType, channelData as TableGameChannelData, enterableChannel, activeChannel, spriteName);
			break;

		case ChannelCategory.kRecommendedGames:
			// DO NOTHING.
			break;
		}
	}

	public void InitRecommendedGameItem(string imageUrl, string link, string referrer, string trackingCategory = "")
	{
		// With a null or empty URL, link stays unset, so OnClickMoveToRecommendGame later does
		// nothing.
		if (string.IsNullOrEmpty(imageUrl))
			return;

		// If the texture object is inactive in the hierarchy, neither the image nor link, referrer
		// or tracking category is stored.
		if (urlTexture.gameObject.activeInHierarchy)
		{
			urlTexture.LoadUrlImage(imageUrl);
			this.link = link;
			this.referrer = referrer; // -> Will be used when touch event.
			this.trackingCategory = trackingCategory; // 대표 게임 영역 트래킹
		}
	}

	public void SetBackgroundSprite(string sprite)
	{
		if (mainBackgroundSprite != null)
		{
			mainBackgroundSprite.spriteName = sprite;
			// MakePixelPerfect resizes the widget to the new sprite's size; SetTableGameItem
			// changes the sprite name without this step.
			mainBackgroundSprite.MakePixelPerfect();
		}
	}

	void SetTableGameItem(int serial, ChannelCategory gameType, TableGameChannelData data, bool enterableChannel, bool activeChannel, string sprite)
	{
		gameSsn = data.gameSsn;
		gameCategory = data.category;
		this.enterableChannel = enterableChannel;
		this.activeChannel = activeChannel;
		this.minEntryMoney = data.minEntryMoney;
		this.maxEntryMoney = data.maxEntryMoney;
		if (mainBackgroundSprite != null)
		{
			mainBackgroundSprite.spriteName = sprite;
		}

		// The On and Off children of the root are optional, so each one is looked up before it is
		// toggled.
		if (transform.Find("On") != null)
			transform.Find("On").gameObject.SetActive(activeChannel);

		if (transform.Find("Off") != null)
			transform.Find("Off").gameObject.SetActive(!activeChannel);

		// serial selects the single visible star, e.g. serial 2 with four stars shows only
		// stars[2]. serial must be within 0..stars.Length-1, and that star must have On and Off
		// children, since the next lines index and look them up without checks.
		for (int i = 0; i < stars.Length; i++)
			stars[i].SetActive(serial == i);

		stars[serial].transform.Find("On").gameObject.SetActive(activeChannel);
		stars[serial].transform.Find("Off").gameObject.SetActive(!activeChannel);


		if(pokerchip != null)
			pokerchip.color = activeChannel ? Color.white : Color.gray;

		// This must come after activeChannel is assigned above, because SetBetInfoLabel reads the
		// field rather than a parameter.
		SetChannelTitle(data.channelName, activeChannel);

		SetBetInfoLabel(data.minEntryMoney);


	}

	private void SetChannelTitle(string title, bool active)
	{
		if(channelTitle != null)
		{
			channelTitle.text = title;
			channelTitle.color = active ? Color.white : Color.gray;
		}
		
		// Every descendant named ChannelTitle that has a UILabel, inactive ones included, also
		// gets the text but not the gray tint.
		Transform[] childs = gameObject.transform.GetComponentsInChildren<Transform>(true);
		foreach (Transform target in childs)
		{
			if ( target.gameObject.name == "ChannelTitle" )
			{
				if ( target.gameObject.GetComponent<UILabel>() != null )
				{
					target.gameObject.GetComponent<UILabel>().text = title;
				}
			}
		}

		
	}

	private void SetBetInfoLabel(long entryMoney)
	{
		// The label shows only the minimum entry money, padded with three leading spaces.
		string betText = "   " + CommonTools.MoneyFormatKorean(entryMoney, 1, false);

		if(betInfoLabel != null)
		{
			betInfoLabel.text = betText;
			betInfoLabel.color = activeChannel ? Color.white : Color.gray;
		}
		

		// As with the title, matching descendants named BetInfoLabel receive the text but keep
		// their own color.
		Transform[] childs = gameObject.transform.GetComponentsInChildren<Transform>(true);
		foreach (Transform target in childs)
		{
			if ( target.gameObject.name == "BetInfoLabel" )
			{
				if ( target.gameObject.GetComponent<UILabel>() != null )
				{
					target.gameObject.GetComponent<UILabel>().text = betText;
				}
			}
		}
	}

	/// <summary>
	/// This is called by name through Invoke, so renaming it breaks the two-second unlock without
	/// any compile error.
	/// </summary>
	private void SetChannelButotnClickable()
	{
		channelButtonClickable = true;
	}

	private void EnterGameRoom()
	{
		if (!enterableChannel)
		{
			HandlePopup();
		}
		else
		{
			// While the lock is held, further entries are ignored. Only this branch is throttled;
			// the popups in HandlePopup are not.
			if (!channelButtonClickable)
				return;

			channelButtonClickable = false;
			Invoke("SetChannelButotnClickable", 2.0f);

			// Room entry happens only when GameGuide calls OnEnterGameRoomImpl back.
			DrareVo.Common.NmSingleton<GameGuide>.Instance.Start( gameSsn, OnEnterGameRoomImpl );
		}
	}

	public void OnEnterGameRoomImpl()
	{
		PopupTools.ShowLoading(true);

		EnterGameRoomImpl(this.gameSsn, this.gameCategory);
	}

	private void HandlePopup()
	{
		// With safe money, an active channel gets the withdraw-from-safe prompt. Otherwise
		// PokerMoneyWithSafe below the minimum gets the shortage popup, and anything else gets the
		// excess popup. Without safe money, PokerMoney below the minimum shows the shortage popup
		// and PokerMoney at or above the maximum shows the excess popup. For example, with min
		// 1000, max 5000, PokerMoney 3000 and no safe money, no popup appears.
		DataPool.MyInfo mInfo = DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance;
		if (mInfo.safeMoney > 0)
		{
			if(activeChannel)
			{
				// 포커칩 부족 & 금고 출금 가능 케이스

				UserTracking.Instance.BeginGroupEventSSN( gameSsn, "포커칩 부족 금고 출금 알림 팝업" );

				// Each popup opens a tracking group with Begin, and every button callback logs One
				// and then End under the same group name, so all three strings must match exactly.
				PopupCommonForm popup = PopupTools.CreateCommonYesNoPopup("포커칩 부족", string.Format("보유 포커칩이 {0}칩 이상일\n경우 입장 가능합니다.\n[f7b041]금고 출금 후 이용하세요.[-]", CommonTools.MoneyFormatKorean(minEntryMoney, 0, true)), null, null);

				popup.SetLeftRightButton("확인",
				                         "금고 출금",
				                         () => {
					UserTracking.Instance.OneGroupEventSSN( gameSsn, "포커칩 부족 금고 출금 알림 팝업", "확인 버튼" );
					UserTracking.Instance.EndGroupEventSSN( gameSsn, "포커칩 부족 금고 출금 알림 팝업" );
				},
				() =>
				{
					UserTracking.Instance.OneGroupEventSSN( gameSsn, "포커칩 부족 금고 출금 알림 팝업", "금고 출금 버튼" );
					UserTracking.Instance.EndGroupEventSSN( gameSsn, "포커칩 부족 금고 출금 알림 팝업" );

					PopupSafe popupSafe = PopupTools.CreateSafePopup( false );								// * 팝업에서 출금시 팝업닫기

				},
				PopupCommonForm.ButtonStyleFlag.SHADE,
				PopupCommonForm.ButtonStyleFlag.EMPHASIS );
			}
			else if(DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoneyWithSafe < minEntryMoney)
			{
				UserTracking.Instance.BeginGroupEventSSN( gameSsn, "포커칩 부족 알림 팝업" );

				PopupCommonForm popup = PopupTools.CreateCommonYesNoPopup("포커칩 부족",
				                                                          CommonTools.GetWholeString("보유 포커칩이 [f7b041]", 
				                                                                                     CommonTools.MoneyFormat(minEntryMoney, MoneyType.Normal, true), 
				                                                                                     "칩 이상[-]일 경우\n입장 가능합니다."), null, null);

				popup.SetLeftRightButton("확인",
				                         "충전가이드",
				                         () => {
					UserTracking.Instance.OneGroupEventSSN( gameSsn, "포커칩 부족 알림 팝업", "확인 버튼" );
					UserTracking.Instance.EndGroupEventSSN( gameSsn, "포커칩 부족 알림 팝업" );
				},
				() => {
					UserTracking.Instance.OneGroupEventSSN( gameSsn, "포커칩 부족 알림 팝업", "포커칩 충전 가이드 버튼" );
					UserTracking.Instance.EndGroupEventSSN( gameSsn, "포커칩 부족 알림 팝업" );

					PopupPokerchipGuide popupPokerchipGuide = PopupTools.CreatePokerchipGuidePopup();

				},
				PopupCommonForm.ButtonStyleFlag.SHADE,
				PopupCommonForm.ButtonStyleFlag.EMPHASIS );
			}
			else
			{
				// This branch shows the maximum-based message without comparing against
				// maxEntryMoney.
				UserTracking.Instance.BeginGroupEventSSN( gameSsn, "포커칩 초과 알림 팝업" );

				PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup("포커칩 초과",
				                                                            CommonTools.GetWholeString("보유 포커칩이 [f7b041]", 
				                                                                                       CommonTools.MoneyFormat(maxEntryMoney, MoneyType.Normal, true), 
				                                                                                       "칩 미만[-]일 경우\n입장 가능합니다."),
				                                                            () => {
					UserTracking.Instance.OneGroupEventSSN( gameSsn, "포커칩 초과 알림 팝업", "확인 버튼" );
					UserTracking.Instance.EndGroupEventSSN( gameSsn, "포커칩 초과 알림 팝업" );
				});
			}
		}
		else
		{
			// Here only PokerMoney is compared, without safe money.
			if (DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney < minEntryMoney)
			{
				UserTracking.Instance.BeginGroupEventSSN( gameSsn, "포커칩 부족 알림 팝업" );

				PopupCommonForm popup = PopupTools.CreateCommonYesNoPopup("포커칩 부족",
				                                                          CommonTools.GetWholeString("보유 포커칩이 [f7b041]", 
				                                                                                     CommonTools.MoneyFormat(minEntryMoney, MoneyType.Normal, true), 
				                                                                                     "칩 이상[-]일 경우\n입장 가능합니다."), null, null);

				popup.SetLeftRightButton("확인",
				                         "충전가이드",
				                         () => {
					UserTracking.Instance.OneGroupEventSSN( gameSsn, "포커칩 부족 알림 팝업", "확인 버튼" );
					UserTracking.Instance.EndGroupEventSSN( gameSsn, "포커칩 부족 알림 팝업" );
				},
				() => {
					UserTracking.Instance.OneGroupEventSSN( gameSsn, "포커칩 부족 알림 팝업", "포커칩 충전 가이드 버튼" );
					UserTracking.Instance.EndGroupEventSSN( gameSsn, "포커칩 부족 알림 팝업" );

					PopupPokerchipGuide popupPokerchipGuide = PopupTools.CreatePokerchipGuidePopup();

				},
				PopupCommonForm.ButtonStyleFlag.SHADE,
				PopupCommonForm.ButtonStyleFlag.EMPHASIS );
			}
			else if (DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney >= maxEntryMoney)
			{
				UserTracking.Instance.BeginGroupEventSSN( gameSsn, "포커칩 초과 알림 팝업" );

				PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup("포커칩 초과",
				                                                            CommonTools.GetWholeString("보유 포커칩이 [f7b041]", 
				                                                                                       CommonTools.MoneyFormat(maxEntryMoney, MoneyType.Normal, true),
				                                                                                       "칩 미만[-]일 경우\n입장 가능합니다."),
				                                                            () => {
					UserTracking.Instance.OneGroupEventSSN( gameSsn, "포커칩 초과 알림 팝업", "확인 버튼" );
					UserTracking.Instance.EndGroupEventSSN( gameSsn, "포커칩 초과 알림 팝업" );
				});
			}
		}
	}

	private void EnterGameRoomImpl(Lordedor.Protocol.GALVELIOGameSSN ssn, uint category)
	{
		// This uses the gameSsn field rather than ssn; both are the same value when called from
		// OnEnterGameRoomImpl. The current poker money is snapshotted as OrgPokerMoney before
		// entering.
		DrareVo.Common.NmSingleton<DataPool.ClientInfo>.Instance.lastGameSsn = gameSsn;
		DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.OrgPokerMoney = DrareVo.Common.NmSingleton<DataPool.MyInfo>.Instance.PokerMoney;

		DrareVo.Common.NmSingleton<GameDataMan>.Instance.SetRoomJoinOption(GameRoomJoinOption.Prority.ByPlayer);
		// The scene bundle named from ssn and category must finish downloading before
		// OnDownloadForMatchedRoom asks for the matched room.
		string sceneName = GameModule.GetGameSceneName(ssn, category);

		AssetBundleSystem.Instance.Download(sceneName, null, OnDownloadForMatchedRoom);
	}

	private void OnDownloadForMatchedRoom(object data)
	{
		// gameSsn is cast to uint for MatchedRoom, paired with the category stored at
		// initialization.
		SequenceGame.Instance.MatchedRoom( (uint)gameSsn, gameCategory );
	}



	private void OnClickMoveToRecommendGame() // By OnClick event.
	{
		// link is empty whenever InitRecommendedGameItem returned early or was never called.
		if (string.IsNullOrEmpty(link))
			return;

		PPPlugController.Instance.LogTrackingEvent(this.trackingCategory, "CLICK");

		CommonTools.LaunchWebLink(link, referrer);
	}

}
