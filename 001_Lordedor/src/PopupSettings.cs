/*
 * Runs the settings popup. It mirrors stored profile values into paired on/off checkboxes and
 * icons, shows account buttons by user type, and writes changes back through SettingSystem before
 * applying them to sound, push and frame rate. Awake must run before Reset, because Reset uses the
 * "on" checkboxes that Awake takes from each array's first element. Initialize calls Reset first
 * to hide every account widget, then turns on only the set for the current user type. The toggle
 * handlers share icon indexes: 0 for music, 1 for sound effects, 2 for push.
 */
using UnityEngine;
using KLP;
using DataPool;
using SelleDor.Unity;

/// <summary>
/// Environment setting
/// </summary>
public class PopupSettings : PopupBase<PopupSettings>
{
	const string LP = "[PopupSetting.";

	public void Initialize()
	{
		Reset();

		string userType = MyInfo.Instance.UserType;
		// Each known user type shows its own buttons; any other type shows none, since Reset hid
		// them all. Buttons stay visible but are disabled while the Sequence state is GameIn.
		if (userType == "G")
		{
			signUpBtn.SetActive(true);
			facebookConBtn.SetActive(true);
			textID.SetActive(true);

			CommonTools.SetButtonEnable(signUpBtn, Sequence.Instance.State != Sequence.ClientState.GameIn);
			CommonTools.SetButtonEnable(facebookConBtn, Sequence.Instance.State != Sequence.ClientState.GameIn);
		}
		else if (userType == "F")
		{
			fbLogoutBtn.SetActive(true);
			textEmailID.SetActive(true);

			CommonTools.SetButtonEnable(fbLogoutBtn, Sequence.Instance.State != Sequence.ClientState.GameIn);
		}
		else if (userType == "S")
		{
			changePasswordBtn.SetActive(true);
			ssLogoutBtn.SetActive(true);
			textEmailID.SetActive(true);

			CommonTools.SetButtonEnable(changePasswordBtn, Sequence.Instance.State != Sequence.ClientState.GameIn);
			CommonTools.SetButtonEnable(ssLogoutBtn, Sequence.Instance.State != Sequence.ClientState.GameIn);
		}

		userID.text = MyInfo.Instance.UID;

		// languageLabels may be unassigned, so the loop is guarded; every label gets the same
		// localized text.
		if (languageLabels != null)
		{
			for (int i = 0; i < languageLabels.Length; ++i)
			{
				languageLabels[i].text = SettingSystem.Instance.Localize("Language");
			}
		}
	}

	[SerializeField]
	private GameObject[] enabledIcons;
	[SerializeField]
	private GameObject[] disabledIcons;
	/// <summary>
	/// Each array holds an on checkbox at index 0 and an off checkbox at index 1, and Reset sets
	/// index 1 to the opposite of index 0.
	/// </summary>
	[SerializeField]
	private UICheckbox[] allBGM;
	[SerializeField]
	private UICheckbox[] allSoundEffect;
	[SerializeField]
	private UICheckbox[] allPushNoti;

	[SerializeField]
	private UICheckbox graphicFrameLow;
	[SerializeField]
	private UICheckbox graphicFrameMid;
	[SerializeField]
	private UICheckbox graphicFrameHigh;

	/// <summary>
	/// Index 0 of the matching arrays above, cached in Awake.
	/// </summary>
	private UICheckbox bgm;
	private UICheckbox soundEffect;
	private UICheckbox notificationCheckbox;

	[SerializeField]
	private UILabelEllipsis userID;
	[SerializeField]
	private UILabel newNoticeCountLabel;

	[SerializeField]
	private UILabel[] languageLabels;
	[SerializeField]
	private UILabelEllipsis noticeTitle;

	[SerializeField]
	private GameObject textID;
	[SerializeField]
	private GameObject textEmailID;
	[SerializeField]
	private GameObject signUpBtn;
	[SerializeField]
	private GameObject facebookConBtn;
	[SerializeField]
	private GameObject changePasswordBtn;
	[SerializeField]
	private GameObject ssLogoutBtn;
	[SerializeField]
	private GameObject fbLogoutBtn;
	[SerializeField]
	private GameObject noticeBar;
	[SerializeField]
	private GameObject noticeTitleBar;
	[SerializeField]
	private GameObject noticeTitleBarDisabled;

	[SerializeField]
	private UIButton serviceCenterBtn;
	[SerializeField]
	private UIButton gameGuideBtn;

	[SerializeField]
	private GameObject settingMobile;
	[SerializeField]
	private GameObject settingFB;

	[SerializeField]
	private GameObject graphicFrameIcon;

	/// <summary>
	/// Set to zero by Reset and only lowered by ReadNotice here, never below zero.
	/// </summary>
	private int newNoticeCount;

	[SerializeField]
	private GameObject helpBtnOnObj;
	[SerializeField]
	private GameObject helpBtnOffObj;
	[SerializeField]
	private GameObject helpToolTipObj;
	/// <summary>
	/// Flipped by OnClickHelp; Reset puts it back to false with the off button shown.
	/// </summary>
	private bool isHelpMsgOn;

	protected override void OnEnable()
	{
		base.OnEnable();
		UserTracking.Instance.BeginGroupEvent("설정 팝업");
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		if (UserTracking.IsActive)
		{
			UserTracking.Instance.EndGroupEvent("설정 팝업");
		}
	}

	/// <summary>
	/// Does not call base.Awake. It shows the mobile layout, hides the other one, and caches the on
	/// checkboxes that Reset reads.
	/// </summary>
	protected override void Awake()
	{
		settingMobile.SetActive(true);
		settingFB.SetActive(false);

		bgm = allBGM[0];
		soundEffect = allSoundEffect[0];
		notificationCheckbox = allPushNoti[0];
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// On resume (pauseStatus false) the loading indicator is hidden; pausing leaves it as it
		// is.
		if (!pauseStatus)
		{
			PopupTools.ShowLoading(false);
		}
	}

	private void Reset()
	{
		string value;

		// bool.Parse needs the stored profile to read True or False, which is the form the
		// handlers write through bool.ToString.
		bgm.isChecked = bool.Parse(SettingSystem.Instance.GetProfile(SettingSystem.SettingTypes.CasinoBGM, out value));
		allBGM[1].isChecked = !bgm.isChecked;
		enabledIcons[0].SetActive(bgm.isChecked);
		disabledIcons[0].SetActive(!bgm.isChecked);

		soundEffect.isChecked = bool.Parse(SettingSystem.Instance.GetProfile(SettingSystem.SettingTypes.CasinoSound, out value));
		allSoundEffect[1].isChecked = !soundEffect.isChecked;
		enabledIcons[1].SetActive(soundEffect.isChecked);
		disabledIcons[1].SetActive(!soundEffect.isChecked);

		// Push shows as checked only when both IsAdvertiseTerm and IsPushAllow are true; otherwise
		// it is unchecked whatever the stored Push profile says.
		notificationCheckbox.isChecked = (PPPlugController.Instance.IsAdvertiseTerm()) ? PPPlugController.Instance.IsPushAllow() : false;
		allPushNoti[1].isChecked = !notificationCheckbox.isChecked;
		enabledIcons[2].SetActive(notificationCheckbox.isChecked);
		disabledIcons[2].SetActive(!notificationCheckbox.isChecked);

		// Applies the stored frame rate as well as checking its box.
		SelectGraphicFrameRate(SettingSystem.Instance.GetProfile(SettingSystem.SettingTypes.GraphicFrame, out value));

		// Clears per-open state so a reopened popup starts blank before Initialize fills it.
		newNoticeCount = 0;
		userID.text = string.Empty;

		newNoticeCountLabel.text = string.Empty;

		noticeTitle.text = string.Empty;

		textID.SetActive(false);
		textEmailID.SetActive(false);
		signUpBtn.SetActive(false);
		facebookConBtn.SetActive(false);
		changePasswordBtn.SetActive(false);
		ssLogoutBtn.SetActive(false);
		fbLogoutBtn.SetActive(false);
		noticeBar.SetActive(false);
		noticeTitleBar.SetActive(false);

		// In multi-game play mode the service center and guide buttons are disabled and the
		// disabled notice bar is shown.
		bool isMultiGamePlayMode = CommonTools.IsMultiGamePlayMode();
		CommonTools.SetButtonEnable(serviceCenterBtn, !isMultiGamePlayMode);
		CommonTools.SetButtonEnable(gameGuideBtn, !isMultiGamePlayMode);
		noticeTitleBarDisabled.SetActive(isMultiGamePlayMode);

		// 도움말버튼
		isHelpMsgOn = false;
		helpBtnOffObj.SetActive(true);
		helpBtnOnObj.SetActive(false);

		// 도움말
		helpToolTipObj.SetActive(false);
	}

	override protected void OnDestroy()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// Example: a count of 1 drops to 0 and the title bar hides. A count of 0 stays at 0, its label
	/// is left alone, and the bar is hidden again.
	/// </summary>
	public void ReadNotice(int noticeSrl)
	{
		if (newNoticeCount > 0)
		{
			--newNoticeCount;
			newNoticeCountLabel.text = newNoticeCount.ToString();
		}

		if (newNoticeCount < 1)
		{
			noticeTitleBar.SetActive(false);
		}
	}

	void OnClickOnOff(GameObject button)
	{
	}

	/// <summary>
	/// Writes the same flag to every game's BGM profile, then asks SoundSystem to refresh each one,
	/// so a single toggle governs music in every mode. All writes come before any refresh.
	/// </summary>
	private void OnActiveBGM(bool active)
	{
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.CasinoBGM, active.ToString());

		string value;
		SettingSystem.Instance.GetProfile(SettingSystem.SettingTypes.LobbyBGM, out value);
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.CasinoBGM, active.ToString());
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.LobbyBGM, active.ToString());
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.GostopBGM, active.ToString());
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.PokerBGM, active.ToString());
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.VIPPokerBGM, active.ToString());

		enabledIcons[0].SetActive(active);
		disabledIcons[0].SetActive(!active);

		SoundSystem.Instance.UpdateBGM(SettingSystem.SettingTypes.LobbyBGM);
		SoundSystem.Instance.UpdateBGM(SettingSystem.SettingTypes.CasinoBGM);
		SoundSystem.Instance.UpdateBGM(SettingSystem.SettingTypes.GostopBGM);
		SoundSystem.Instance.UpdateBGM(SettingSystem.SettingTypes.PokerBGM);
		SoundSystem.Instance.UpdateBGM(SettingSystem.SettingTypes.VIPPokerBGM);
	}

	/// <summary>
	/// Follows the same pattern as music for every sound profile. It also sets
	/// NGUITools.soundVolume to 1 or 0 so NGUI's own UI sounds follow the toggle.
	/// </summary>
	private void OnActivateSoundEffects(bool active)
	{
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.CasinoSound, active.ToString());
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.LobbySound, active.ToString());
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.GostopSound, active.ToString());
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.PokerSound, active.ToString());
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.VIPPokerSound, active.ToString());


		enabledIcons[1].SetActive(active);
		disabledIcons[1].SetActive(!active);

		SoundSystem.Instance.UpdateSound(SettingSystem.SettingTypes.CasinoSound);
		SoundSystem.Instance.UpdateSound(SettingSystem.SettingTypes.LobbySound);
		SoundSystem.Instance.UpdateSound(SettingSystem.SettingTypes.GostopSound);
		SoundSystem.Instance.UpdateSound(SettingSystem.SettingTypes.PokerSound);
		SoundSystem.Instance.UpdateSound(SettingSystem.SettingTypes.VIPPokerSound);

		if (active)
		{
			NGUITools.soundVolume = 1.0f;
		}
		else
		{
			NGUITools.soundVolume = 0;
		}
	}

	/// <summary>
	/// Stores the flag, passes it to SequenceContents and SelleDorUtils, and updates icon pair 2.
	/// </summary>
	private void OnActivateNotification(bool active)
	{
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.Push, active.ToString());
		SequenceContents.Instance.SetPush(active);

		enabledIcons[2].SetActive(active);
		disabledIcons[2].SetActive(!active);

		SelleDorUtils.SetPushNotificationActive(active);
	}

	/// <summary>
	/// Acts only on true, so a false call leaves both the profile and the frame rate untouched; Mid
	/// and High below behave the same way.
	/// </summary>
	private void OnActivateGraphicsLow(bool active)
	{
		if (active)
		{
			SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.GraphicFrame, "Low");
			SelectGraphicFrameRate("Low");
		}
	}

	private void OnActivateGraphicsMid(bool active)
	{
		if (active)
		{
			SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.GraphicFrame, "Mid");
			SelectGraphicFrameRate("Mid");
		}
	}

	private void OnActivateGraphicsHigh(bool active)
	{
		if (active)
		{
			SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.GraphicFrame, "High");
			SelectGraphicFrameRate("High");
		}
	}

	void OnClickCustomerService()
	{
		PPPlugController.Instance.OpenCustomerCenter(string.Empty, null);
	}

	void OnClickGameGuide()
	{
		UserTracking.Instance.OneGroupEvent("설정 팝업", "게임방법 버튼");
		LobbyUI.Instance.OnClickGameGuide();
	}

	void OnClickTermsAndPolicy()
	{
		PPPlugController.Instance.OpenTermsAndPolicy(null);
	}

	/// <summary>
	/// Ignores its argument and closes the popup.
	/// </summary>
	private void Close(bool close)
	{
		OnClose();
	}

	void OnClickLogOut()
	{
		Sequence.Instance.Logout();
	}

	void OnClickLanguage()
	{
	}

	/// <summary>
	/// Has the same effect as the matching OnActivateGraphics handler, with no flag to check.
	/// </summary>
	void OnClickGraphicFrameLow()
	{
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.GraphicFrame, "Low");
		SelectGraphicFrameRate("Low");
	}

	void OnClickGraphicFrameMid()
	{
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.GraphicFrame, "Mid");
		SelectGraphicFrameRate("Mid");
	}

	void OnClickGraphicFrameHigh()
	{
		SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.GraphicFrame, "High");
		SelectGraphicFrameRate("High");
	}

	/// <summary>
	/// Switches which of the two help button objects is visible.
	/// </summary>
	void OnClickHelp()
	{
		// 도움말버튼
		if (isHelpMsgOn)
		{
			isHelpMsgOn = false;
			helpBtnOnObj.SetActive(false);
			helpBtnOffObj.SetActive(true);
		}
		else
		{
			isHelpMsgOn = true;
			helpBtnOnObj.SetActive(true);
			helpBtnOffObj.SetActive(false);
		}
	}

	private void OnClickEndingCredit()
	{
		PopupTools.CreateEndingCredit(PopupLayer.Max);
	}

	/// <summary>
	/// Maps "High", "Mid" and "Low" to a checkbox, a target frame rate and a tilt of
	/// graphicFrameIcon about z: negative for High, none for Mid, positive for Low. Any other
	/// string, including an empty one, falls through to the High settings.
	/// </summary>
	private void SelectGraphicFrameRate(string rate)
	{
		if (rate == "High")
		{
			graphicFrameHigh.isChecked = true;
			SetGraphicFrameRate(GraphicFrameRate.HIGH);
			graphicFrameIcon.transform.localRotation = new Quaternion(0f, 0f, -0.3f, 1f);
			return;
		}

		if (rate == "Mid")
		{
			graphicFrameMid.isChecked = true;
			SetGraphicFrameRate(GraphicFrameRate.MID);
			graphicFrameIcon.transform.localRotation = new Quaternion(0f, 0f, 0f, 1f);
			return;
		}

		if (rate == "Low")
		{
			graphicFrameLow.isChecked = true;
			SetGraphicFrameRate(GraphicFrameRate.LOW);
			graphicFrameIcon.transform.localRotation = new Quaternion(0f, 0f, 0.3f, 1f);
			return;
		}

		graphicFrameHigh.isChecked = true;
		SetGraphicFrameRate(GraphicFrameRate.HIGH);
		graphicFrameIcon.transform.localRotation = new Quaternion(0f, 0f, -0.3f, 1f);
	}


	private void SetGraphicFrameRate(int rate)
	{
		// Skips the write when Application.targetFrameRate already holds the value.
		if (Application.targetFrameRate == rate)
		{
			return;
		}

		Application.targetFrameRate = rate;
	}
}
