/*
 * Runs the safe-box popup, where the player moves chips between the wallet and the safe. OnEnable
 * requests /pokerchip_safebox and registers the deposit and withdraw reply callbacks and the
 * safe-info event. OnAssignSafeInfo passes each info dictionary to SetData, which fills the
 * labels, feeds the limits to PopupSafeInterface and restarts a one-minute membership countdown.
 * Tab clicks rewire the keypad's confirm delegate to RequestDeposit or RequestWithdraw, which
 * remember the amount so the reply callbacks can show it. OnDisable cancels the countdown, removes
 * every registration and asks for lobby and channel info.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class PopupSafe : PopupBase<PopupSafe>
{
	private const string LP = "[PopupSafe.";

    /// <summary>
    /// Read only in Start, so it has to be set before the popup's first frame; true opens the
    /// deposit tab, false the withdraw tab.
    /// </summary>
    [HideInInspector]
    public bool tisDepositFisWithdraw = true;
    [SerializeField]
    private UILabel userAssetLabel;
    [SerializeField]
    private UILabel safeAssetLabel;
    [SerializeField]
    private UILabel membershipPeriodLabel;
    [SerializeField]
    private PopupSafeInterface safeInterface;
    [SerializeField]
    private GameObject enabledDepositButton;
    [SerializeField]
    private GameObject disabledDepositButton;
    [SerializeField]
    private GameObject enabledWithrawButton;
    [SerializeField]
    private GameObject disabledWithrawButton;
    [SerializeField]
    private GameObject goldMemberIcon;
    [SerializeField]
    private GameObject silverMemberIcon;

    private StringBuilder stringBuilder = new StringBuilder();
    /// <summary>
    /// Remaining membership minutes, set from the server in SetData and lowered by one in each
    /// CountMembershipPeriod tick.
    /// </summary>
    private long membershipPeriodMinute = 0L;
    
    private long   cashedDepositValue = 0L; // 입금 시 입금 호출 시간과 입금 수신 시간의 차이로 화면상의 값이 틀리는 문제 해결을 위해
    private long   cashedWithdrawValue = 0L; // 출금 시 출금 호출 시간과 출금 수신 시간의 차이로 화면상의 값이 틀리는 문제 해결을 위해


    //
    // MonoBehaviour Functions
    //

    protected override void OnEnable()
    {
        // Request Safe Info
        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.APICall(
            "/pokerchip_safebox",
            new SequenceContents.ApiHandler(KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.OnGetSafeInfo));

        // These are paired by name and handler with the RemoveCallback calls in OnDisable, so a
        // rename has to be made in both places.
        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.AddCallback("OnGetSafeWithdraw", OnGetSafeWithdraw);
        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.AddCallback("OnGetSafeDeposit", OnGetSafeDeposit);
        DrareVo.Common.NmSingleton<ContentsInfo>.Instance.OnAssignSafeInfo += OnAssignSafeInfo;

        base.OnEnable();
    }

    protected override void Start()
    {
        // Start runs once per component, so re-enabling the popup keeps the tab chosen last
        // instead of reapplying this flag.
        if (tisDepositFisWithdraw)
        {
            SetDepositInterface();
            SetDepositTab();
        }
        else
        {
            SetWithdrawInterface();
            SetWithdrawTab();
        }

        base.Start();
    }

    protected override void OnDisable()
    {
        // Stops the countdown so that no tick fires while the popup is hidden.
        if (IsInvoking("CountMembershipPeriod"))
            CancelInvoke("CountMembershipPeriod");

        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.RemoveCallback("OnGetSafeWithdraw", OnGetSafeWithdraw);
        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.RemoveCallback("OnGetSafeDeposit", OnGetSafeDeposit);
        DrareVo.Common.NmSingleton<ContentsInfo>.Instance.OnAssignSafeInfo -= OnAssignSafeInfo;

        // update account info for safe info
        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.GetLobbyAndChannelInfo();

        base.OnDisable();
    }


    private void OnAssignSafeInfo(Dictionary<string, object> _safeInfo)
    {
        // A null dictionary leaves the previous values on screen.
        if (null == _safeInfo)
            return;

        SetData(_safeInfo);
    }

    private void SetData(Dictionary<string, object> _safeInfo)
    {
        // Every key read in SetData must exist; otherwise the Dictionary indexer throws partway
        // through and the later labels are not updated.
        userAssetLabel.text = CommonTools.GetWholeString(CommonTools.MoneyFormatPMCR(Convert.ToInt64(_safeInfo[AIAPIKey.POKERCHIP_COUNT]), false, false), " 칩");
        safeAssetLabel.text = CommonTools.GetWholeString(CommonTools.MoneyFormatPMCR(Convert.ToInt64(_safeInfo[AIAPIKey.SAFE_POKERCHIP]), false, false), " 칩");
        
        // The keypad uses the safe amount as its withdraw cap. SetSafeMaxValue below also trims
        // the typed amount and redraws the keypad.
        safeInterface.SetCurrentSafeValue(Convert.ToInt64(_safeInfo[AIAPIKey.SAFE_POKERCHIP]));

        membershipPeriodMinute = Convert.ToInt64(_safeInfo[AIAPIKey.SAFEBOX_REMAIN_TIME]);
        SetMembershipPeriod(membershipPeriodMinute);

        safeInterface.SetSafeMaxValue(Convert.ToInt64(_safeInfo[AIAPIKey.SAFE_POKERCHIP_LIMIT]));
        
        // USER_CLASS_GOLD shows silverMemberIcon and USER_CLASS_VIP shows goldMemberIcon; any
        // other class hides both.
        switch (Convert.ToInt64(_safeInfo[AIAPIKey.USER_CLASS]))
        {
            case AIAPIValue.USER_CLASS_GOLD:
                silverMemberIcon.SetActive(true);
                goldMemberIcon.SetActive(false);
                break;
            case AIAPIValue.USER_CLASS_VIP:
                silverMemberIcon.SetActive(false);
                goldMemberIcon.SetActive(true);
                break;
            default: // AIAPIValue.USER_CLASS_NORMAL
                silverMemberIcon.SetActive(false);
                goldMemberIcon.SetActive(false);
                break;
        }

        // Cancelling first keeps a single repeating countdown when safe info arrives more than
        // once.
        if (IsInvoking("CountMembershipPeriod"))
        {
            CancelInvoke("CountMembershipPeriod");
        }

        InvokeRepeating("CountMembershipPeriod",60 - DateTime.Today.Second, 60.0f);
        // invoke 해버리면 60 + DateTime.Today.Second 가 되어 기간이 만료된 후 회원등급이 변경되는 후까지 대기하는 갱신 루틴 때문에 서버와 갭이 생김.
    }

    private void SetMembershipPeriod(long _totalMinuteValue)
    {
        // Splits minutes into days, hours and minutes at 1440 per day: 1565 gives 1일 2시간 5분 남음.
        // Zero parts are skipped, so 60 shows 1시간 남음, and 0 leaves the builder empty and shows the
        // expired message.
        long day = _totalMinuteValue / 1440L;
        long hour = (_totalMinuteValue % 1440L) / 60;
        long minute = (_totalMinuteValue % 1440L) % 60;

        stringBuilder.Remove(0, stringBuilder.Length);
        if(0 < day)
        {
            stringBuilder.Append(day);
            stringBuilder.Append("일 ");
        }

        if(0 < hour)
        {
            stringBuilder.Append(hour);
            stringBuilder.Append("시간 ");
        }

        if(0 < minute)
        {
            stringBuilder.Append(minute);
            stringBuilder.Append("분 ");
        }

        if (0 < stringBuilder.Length)
            stringBuilder.Append("남음");
        else
            stringBuilder.Append("기간이 만료되었습니다");

        membershipPeriodLabel.text = stringBuilder.ToString();
    }

    private void CountMembershipPeriod()
    {
        // Each tick removes a minute. At 0 the label shows the expired message, and the next tick
        // takes the count below zero, stops the timer and requests safe info again, as OnEnable
        // does.
        --membershipPeriodMinute;
        if (0 > membershipPeriodMinute)
        {
            if (IsInvoking("CountMembershipPeriod"))
            {
                CancelInvoke("CountMembershipPeriod");
            }

            KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.APICall(
                "/pokerchip_safebox",
                new SequenceContents.ApiHandler(KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.OnGetSafeInfo));
            return;
        }

        SetMembershipPeriod(membershipPeriodMinute);
    }

    private void RequestDeposit(long _depositValue)
    {
        Hashtable message = new Hashtable();
        message.Add("deposit_money", _depositValue);
        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.APICall("/pokerchip_safebox_deposit",
            message,
            new SequenceContents.ApiHandler(KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.OnGetSafeDeposit));

        cashedDepositValue = _depositValue;
    }

    void OnGetSafeDeposit(object _message)
    {
        // _message is not read; the popup reports the amount stored by RequestDeposit, wrapped in
        // a color tag pair.
        PopupTools.CreateCommonConfirmPopup(
            "금고 입금",
            CommonTools.GetWholeString("[f7b041]",
                CommonTools.MoneyFormatPMCR(cashedDepositValue, false, true),
                " 칩[-]이 입금되었습니다."),
            null,
            "확인",
            3.0f,
            PopupLayer.Max);

        // Reset after display, so a reply with no new request before it would report 0.
        cashedDepositValue = 0L;
    }

    private void RequestWithdraw(long _withdrawValue)
    {
        Hashtable message = new Hashtable();
        message.Add("withdraw_money", _withdrawValue);
        KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.APICall(
            "/pokerchip_safebox_withdraw",
            message,
            new SequenceContents.ApiHandler(KLP.KLPMessageMonoSingleton<SequenceContents>.Instance.OnGetSafeWithdraw));

        cashedWithdrawValue = _withdrawValue;
    }

    void OnGetSafeWithdraw(object _message)
    {
        // Mirrors OnGetSafeDeposit, using the amount stored by RequestWithdraw.
        PopupTools.CreateCommonConfirmPopup(
            "금고 출금",
            CommonTools.GetWholeString("[f7b041]",
                CommonTools.MoneyFormatPMCR(cashedWithdrawValue, false, true),
                " 칩[-]이 출금되었습니다."),
            null,
            "확인",
            3.0f,
            PopupLayer.Max);

        cashedWithdrawValue = 0L;
    }

    private void OnClickSelectDeposit()
    {
        SetDepositInterface();
        SetDepositTab();
    }

    private void SetDepositInterface()
    {
        // Reassigning the delegate makes the keypad's confirm call RequestDeposit. The true flag
        // makes the keypad cap typing at the wallet amount, and ResetInputValue clears digits
        // typed on the other tab.
        safeInterface.onClickConfirm = RequestDeposit;
        safeInterface.SetConfirmBtnLabel("입금하기", true);
        safeInterface.ResetInputValue();
    }

    private void SetDepositTab()
    {
        // The enabled and disabled objects are toggled in pairs, so exactly one of each pair
        // shows.
        enabledDepositButton.SetActive(true);
        disabledDepositButton.SetActive(false);
        enabledWithrawButton.SetActive(false);
        disabledWithrawButton.SetActive(true);
    }

    private void OnClickSelectWithdraw()
    {
        SetWithdrawInterface();
        SetWithdrawTab();
    }

    private void SetWithdrawInterface()
    {
        // The false flag makes the keypad cap input at the current safe amount.
        safeInterface.onClickConfirm = RequestWithdraw;
        safeInterface.SetConfirmBtnLabel("출금하기", false);
        safeInterface.ResetInputValue();
    }

    private void SetWithdrawTab()
    {
        enabledDepositButton.SetActive(false);
        disabledDepositButton.SetActive(true);
        enabledWithrawButton.SetActive(true);
        disabledWithrawButton.SetActive(false);
    }
}
