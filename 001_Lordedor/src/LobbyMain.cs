/*
 * Runs the lobby scene's startup and its safe-box expiry tracking. Awake hides both the lobby UI
 * and the daily bonus panel, then subscribes to safe-box time changes and the "OnGetBonusInfo"
 * message; OnDestroy removes both. Start uses PlayerPrefs flags to choose which panel to show,
 * then handles a pending inspection notice or duplicate-connection notice before CheckPlayerAlarm,
 * which queues the review, chip-guide, limit-money and purchase popups. A per-user PlayerPrefs key
 * marks an unannounced safe-box expiry, and a 60-second repeating timer shows the expiry popup
 * once the remaining time reaches zero.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using DataPool;

///////////////////////////////////////////////////////////////////////////////
//객체 정보 : 북창동 포커 인게임 스크립트
//기능 설명 :
//              1. Lobby Scene 의 메인 스크립트
//              2. DailyBonus_UI의 SetActive 처리
//              3. 일일보상 수령 시 lobbyUI SetActive true
//////////////////////////////////////////////////////////////////////////////

public class LobbyMain : MonoBehaviour
{
    #region SerializeField
    [SerializeField] private LobbyUI lobbyUI;
    [SerializeField] private DailyBonus dailyBonus;
    #endregion

    #region Field
    /// <summary>
    /// Base of a per-user PlayerPrefs key built with GetStringConcatUSN. It is written while
    /// classInfo is above 0; the stored value is the expire date, but only the key's presence is
    /// ever read.
    /// </summary>
    private const string SafeBoxExfireTimeKey = "PPCLSSBEXPTIME";
    /// <summary>
    /// Local countdown, lowered by one on each 60-second tick, so it is treated as minutes left.
    /// </summary>
    private long currentSafeBoxRemainTime;
    #endregion
    
    #region Unity
    private void Awake()
    {
        // Both panels start hidden so neither flashes before Start picks one.
        lobbyUI.SetActive(false);
        dailyBonus.SetActive(false);

        // Applied once with the current value so the key and the timer are set up even if no
        // change event ever fires.
        OnChangeSafeBoxRemainTime(MyInfo.Instance.safeBoxRemainTime);
        MyInfo.Instance.onChangeSafeBoxRemainTime += OnChangeSafeBoxRemainTime;

        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.AddCallback("OnGetBonusInfo", OnGetBonusInfo);
    }

    private void Start()
    {
        // True shows the lobby and false shows the bonus panel. Only when the user's GetBonusInfo
        // key exists and ShowDailyBonus reads "false" is the flag flipped to "true" and the bonus
        // shown, so the bonus appears once per such state.
        bool isGetBonus = true;
        if (true == PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN("GetBonusInfo")))
        {
            if (true == PlayerPrefs.HasKey("ShowDailyBonus"))						// lobby에 접속해서 showDailyBonus가 있다면
            {
                if ("false" == PlayerPrefs.GetString("ShowDailyBonus"))				// 그리고 showDailyBonus 값이 flase라면
                {
                    PopupTools.ShowLoading(false);
                    PlayerPrefs.SetString("ShowDailyBonus", "true");		// showDailyBonus를 true로 바꾸고
                    isGetBonus = false;

                    Sequence.Instance.ShowDailyBonus = true;
                }
            }
        }

        lobbyUI.SetActive(isGetBonus);
        dailyBonus.SetActive(!isGetBonus);

        // These branches are exclusive, so CheckPlayerAlarm runs only when neither server notice
        // is pending, and only when the lobby, not the bonus panel, is shown.
        if (ClientInfo.Instance.receivedPMSInspectionAnnounce)
        {
            // Open web views are closed so the notice popup is not hidden behind them.
            if (SceneManager.GetActiveScene().name.Equals("lobby"))
                LobbyUI.Instance.CloseWebView();

            if (PopupEvents.IsActive)
                PopupEvents.Instance.CloseWebView();

            PMSNoticeMessage pmsMessage = null;
            // Only entries 1 and 2 are used. With fewer than two entries no popup is made, yet the
            // flags below are still cleared.
            string[] contents = ClientInfo.Instance.PMSInspectionContents;
            if (contents != null)
            {
                if (contents.Length > 2)
                    pmsMessage = new PMSNoticeMessage(Lordedor.Protocol.EN_ANNOUNCE_TYPE.EN_ANNOUNCE_INSPECTION_INSTANTLY, contents[1], contents[2]);
                else if (contents.Length > 1)
                    pmsMessage = new PMSNoticeMessage(Lordedor.Protocol.EN_ANNOUNCE_TYPE.EN_ANNOUNCE_INSPECTION_INSTANTLY, contents[1]);
            }
            if (pmsMessage != null)
            {
                // An already open notice popup is refreshed instead of stacking a second one.
                if (PopupPMSNotice.IsActive)
                    PopupPMSNotice.Instance.SetData(pmsMessage);
                else
                    PopupTools.CreatePMSNoticePopup(pmsMessage);
            }

            // reset
            ClientInfo.Instance.receivedPMSInspectionAnnounce = false;
            ClientInfo.Instance.PMSInspectionContents = null;
        }
        else if (ClientInfo.Instance.hasOccuredDuplicateConnectionOnLoading)
        {
            if (SceneManager.GetActiveScene().name.Equals("lobby"))
                LobbyUI.Instance.CloseWebView();

            if (PopupEvents.IsActive)
                PopupEvents.Instance.CloseWebView();

            // Begin and End are called back to back, recording one tracked event for the popup.
            UserTracking.Instance.BeginGroupEvent("중복 접속 알림 팝업");
            UserTracking.Instance.EndGroupEvent("중복 접속 알림 팝업");
            PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup("중복 접속 알림", "동일한 아이디로 다른 곳에서\n게임에 접속하여 현재 접속을 종료합니다.", null);
            // Confirming clears the duplicate flag, marks that the intro and login wait can be
            // passed, and logs out.
            popup.SetCenterButton("확인", () =>
            {
                ClientInfo.Instance.hasOccuredDuplicateConnection = false;
                ClientInfo.Instance.pass_IntroBI_and_WaitLogin = true;
                Sequence.Instance.Logout();
            }, PopupCommonForm.ButtonStyleFlag.EMPHASIS);
            // Cleared immediately so the popup appears only for this lobby entry.
            ClientInfo.Instance.hasOccuredDuplicateConnectionOnLoading = false;
        }
        else
        {
            if (isGetBonus)
            {
                CheckPlayerAlarm();
            }
        }
    }
    private void OnDestroy()
    {
        // Guarded with IsActive so teardown does not touch these singletons when they are not
        // active.
        if (KLP.KLPMessageMonoSingleton<SequenceContents>.IsActive)
        {
            KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.RemoveCallback("OnGetBonusInfo", OnGetBonusInfo);
        }

		if (MyInfo.IsActive)
		{
			MyInfo.Instance.onChangeSafeBoxRemainTime -= OnChangeSafeBoxRemainTime;
		}
    }
    #endregion

    /// <summary>
    /// The message content is ignored; receiving it always switches to the bonus panel.
    /// </summary>
    private void OnGetBonusInfo(object message)
    {
        PlayerPrefs.SetString("ShowDailyBonus", "true");		// showDailyBonus를 true로 바꾸고
		KLP.KLPMessageMonoSingleton<Sequence>.Instance.ShowDailyBonus = true;

        lobbyUI.SetActive(false);
        dailyBonus.SetActive(true);
    }

    /// <summary>
    /// Returns to the lobby and runs the alarms that Start skipped while the bonus panel was shown.
    /// </summary>
    private void OnClickClaim()
    {
        KLP.KLPMessageMonoSingleton<Sequence>.Instance.ShowDailyBonus = false;      // 보상을 받는 것이 아닌 창을 닫는 것이기 때문에 false로
        lobbyUI.SetActive(true);
        dailyBonus.SetActive(false);

        CheckPlayerAlarm();
    }

    private void CheckPlayerAlarm()
    {
        bool isSafeBoxExpire = false;

        // A pending expiry is a recorded key while classInfo is back at 0. For example, the key
        // was saved while classInfo was 1, and classInfo later became 0.
        if (0 == MyInfo.Instance.classInfo && PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN(SafeBoxExfireTimeKey)))
        {
            isSafeBoxExpire = true;
        }

        if (!isSafeBoxExpire)
        {
            // The review popup is offered only when neither money flag is set and PopupReview
            // allows it by review status and date.
            if (ClientInfo.Instance.IsSufficientConditionForReview &&
                ClientInfo.Instance.hasForceLobbyForMaintainMoney == false &&
                ClientInfo.Instance.hasLimitMoneyExceeded == false)
            {
                if (!PopupReview.DidReview())
                {
                    if (PopupReview.CanShowReviewDate())
                    {
                        PopupReview review = PopupTools.CreateReviewPopup();
                    }
                }
            }

            if (ClientInfo.Instance.hasForceLobbyForMaintainMoney)
            {
                ClientInfo.Instance.hasForceLobbyForMaintainMoney = false;

                // Called by name after 0.25 s, so renaming DelayedPokerchipGuide breaks this
                // without a compile error.
                Invoke("DelayedPokerchipGuide", 0.25f);
            }

            if (ClientInfo.Instance.hasLimitMoneyExceeded)
            {
                ClientInfo.Instance.hasLimitMoneyExceeded = false;

                LobbyUI.Instance.Invoke("ShowLimitMoneyExceededPopup", 0.25f);
            }
            // Cleared in both branches, so the review condition is checked at most once per time
            // it is set.
            ClientInfo.Instance.IsSufficientConditionForReview = false;

            if (ClientInfo.Instance.exitToLobbyForBuyItem)
            {
                PopupPurchaseConfirm popup = PopupTools.CreatePopupPurchaseConfirm();
                ClientInfo.Instance.exitToLobbyForBuyItem = false;
            }
        }
        else
        {
            ClientInfo.Instance.IsSufficientConditionForReview = false;

            // Without money flags, the expiry popup is shown alone and the next lobby info
            // triggers the limit-money check. With a flag set, that flag's follow-up runs when the
            // expiry popup closes. With both flags set, two expiry popups are created.
            if (ClientInfo.Instance.hasForceLobbyForMaintainMoney == false &&
                ClientInfo.Instance.hasLimitMoneyExceeded == false)
            {
                KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.AddCallback("OnGetLobbyInfo", OnGetLobbyInfo);
                DisplaySafeBoxExpirePopup();
                // Deleting the key each time the popup is shown keeps the expiry from being
                // announced again.
                PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(SafeBoxExfireTimeKey));
            }
            if (ClientInfo.Instance.hasForceLobbyForMaintainMoney)
            {
                DisplaySafeBoxExpirePopup(() => {
                    ClientInfo.Instance.hasForceLobbyForMaintainMoney = false;
                    DelayedPokerchipGuide();
                });
                PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(SafeBoxExfireTimeKey));
            }
            if (ClientInfo.Instance.hasLimitMoneyExceeded)
            {
                DisplaySafeBoxExpirePopup(() => {
                    ClientInfo.Instance.hasLimitMoneyExceeded = false;
                    LobbyUI.Instance.ShowLimitMoneyExceededPopup();
                });
                PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(SafeBoxExfireTimeKey));
            }

            if (ClientInfo.Instance.exitToLobbyForBuyItem)
            {
                PopupPurchaseConfirm popup = PopupTools.CreatePopupPurchaseConfirm();
                ClientInfo.Instance.exitToLobbyForBuyItem = false;
            }
        }
    }

    private void DelayedPokerchipGuide()
    {
        PopupTools.CreatePokerchipGuidePopup();
    }

    #region SafeBoxExpire
    private void OnChangeSafeBoxRemainTime(long _value)
    {
        currentSafeBoxRemainTime = _value;

        // Records the expiry only the first time classInfo is positive and no key exists, so later
        // changes do not overwrite it.
        if (0 < MyInfo.Instance.classInfo && !PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN(SafeBoxExfireTimeKey)))
        {
            PlayerPrefs.SetString(CommonTools.GetStringConcatUSN(SafeBoxExfireTimeKey), MyInfo.Instance.safeBoxExpireDate.ToString());
        }

        // Restarting the timer realigns the 60-second phase to the latest value.
        if (IsInvoking("InvokeRepeatSafeBoxRemainTimer"))
        {
            CancelInvoke("InvokeRepeatSafeBoxRemainTimer");
        }
        InvokeRepeating("InvokeRepeatSafeBoxRemainTimer", 60.0f, 60.0f);
    }

    private void InvokeRepeatSafeBoxRemainTimer()
    {
        // For example, a value of 2 gives 1 at 60 s and returns, then 0 at 120 s and continues.
        --currentSafeBoxRemainTime;

        // While the lobby UI is inactive the timer keeps running and the value goes below zero.
        // The popup then fires on the first tick after the lobby becomes active.
        if (0 < currentSafeBoxRemainTime || !LobbyUI.Instance.isActiveAndEnabled)
        {
            return;
        }

        if (PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN(SafeBoxExfireTimeKey)))
        {
            KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.AddCallback("OnGetLobbyInfo", OnGetLobbyInfo);
            DisplaySafeBoxExpirePopup();
            PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN(SafeBoxExfireTimeKey));
        }
        // Stops the timer once zero has been handled; the next change event restarts it.
        CancelInvoke("InvokeRepeatSafeBoxRemainTimer");
    }

    private void DisplaySafeBoxExpirePopup(Action _action = null)
    {
        // A null action leaves onClose unchanged, so the popup simply closes.
        PopupMessagePokerShop popup = PopupTools.CreateSafeGuidePopup(true);
        popup.onClose += _action;
    }

    private void OnGetLobbyInfo(object message)
    {
        // Removed on first call, so each registration handles exactly one lobby info message.
        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.RemoveCallback("OnGetLobbyInfo", OnGetLobbyInfo);

        if (MyInfo.Instance.PokerMoney >= MyInfo.Instance.limitMoney)
        {
            LobbyUI.Instance.Invoke("ShowLimitMoneyExceededPopup", 0.1f);
        }
    }
    #endregion
}
