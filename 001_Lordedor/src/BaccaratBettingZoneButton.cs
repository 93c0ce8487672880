/*
 * Drives one betting zone on the table: the click and indicate effects, hover and edge-light
 * highlights, rebet or double icons, round multiplier art and the min, max and not-enough bet
 * error popups. Awake registers the handlers on the shared BaccaratCallback hub, so round, error,
 * result and betting-phase events are handled from then on. Most visuals follow
 * GameModule.GameMain.CurrentGameState, where GS_BETTING_0 goes with round-one art and the rebet
 * icon, and GS_BETTING_1 with round-two art and the double icon. A quick press and release made
 * while the swipe panel has moved far enough is passed on as a cancel through SendMessage.
 */
using UnityEngine;
using DrareVo.Common;
using Lordedor.Protocol.Baccarat;
using JOB;
public class BaccaratBettingZoneButton : MonoBehaviour
{
    const string LP = "BaccaratBettingZoneButton ] ";

    [SerializeField]
    private BaccaratBettingZone bettingZone;

    [SerializeField]
    private GameObject goClickEffectRoot;   //금액을 Token으로 변환 했을 때 재생되는 Effect 용 Root

    [SerializeField]
    private string strClickEffectAni = "Floor_Click";

    [SerializeField]
    private GameObject goMultiplyRound1;
    [SerializeField]
    private GameObject goMultiplyRound2;
    /// <summary>
    /// Animation name played on goMultiplyRound2 when round 1 starts in double mode.
    /// </summary>
    [SerializeField]
    private string strMultiplyAniRound2 = "Floor_Multiply";

    [SerializeField]
    private GameObject goRebetIcon;

    [SerializeField]
    private GameObject goDoubleIcon;


    [SerializeField]
    private GameObject indication;

    [SerializeField]
    private GameObject betErrorMin;

    [SerializeField]
    private GameObject betErrorMax;

    [SerializeField]
    private GameObject betErrorNotEnough;

    [SerializeField]
    private UILabel betErrorMinLabel;

    [SerializeField]
    private UILabel betErrorMaxLabel;

    [SerializeField]
    private UILabel betErrorNotEnoughLabel;

    /// <summary>
    /// Patterns given to string.Format, with the formatted money amount as argument 0.
    /// </summary>
    [SerializeField]
    private string strBetErrorMin = string.Empty;
    [SerializeField]
    private string strBetErrorMax = string.Empty;



    [SerializeField]
    private AnimationClip aniErrorShow;
    [SerializeField]
    private AnimationClip aniErrorHide;

    [SerializeField]
    private GameObject goEdgeLight;

    /// <summary>
    /// Seconds before Invoke runs the timed hides of the not-enough and max popups.
    /// </summary>
    [SerializeField]
    private float flottingDuration = 2.0f;

    [SerializeField]
    private GameObject goHover;


    [SerializeField]
    private GameObject goIndicate;

    [SerializeField]
    private AnimationClip aniIndicate;




    /// <summary>
    /// Real-time stamps of the last press and release, used to time a swipe.
    /// </summary>
    float timePress;
    float timeRelease;

    [SerializeField] private GameObject swipeEventTarget;
    [SerializeField] private UIDraggablePanel swipePanel;
    /// <summary>
    /// A release counts as a swipe only when it comes within timeSwipe seconds of the press and the
    /// panel sits more than distanceSwipe from its local origin.
    /// </summary>
    [SerializeField] private float timeSwipe = 0.75f;
    [SerializeField] private float distanceSwipe = 30.0f;
    [SerializeField] private string swipeEventMethod = string.Empty;


    void Awake()
    {
        // Registered in Awake, which runs before Start, so the handlers are in place as soon as
        // the component is created.
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvBetRound", OnRcvBetRound);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvBetError", OnRcvBetError);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterBetting0", OnEnterBetting0);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterBetting1", OnEnterBetting1);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnLeaveBetting0", OnLeaveBetting0);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnLeaveBetting1", OnLeaveBetting1);

        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvResultNtf", OnRcvResultNtf);
    }

    void Start()
    {
        ShowRebetIcon(false);
    }
    /// <summary>
    /// Each time the zone is enabled, the multiplier art is matched again to the current state and
    /// mode.
    /// </summary>
    void OnEnable()
    {
        ShowMultiply();
    }
    public void ShowIndication(bool show)
    {
        CommonTools.SetActive(indication, show);
    }

    public void PlayClickEffect()
    {
        // Plays only in GS_BETTING_0 and GS_BETTING_1; every other state returns early, the RTT
        // variants included.
        GameState gameState = GameModule.GameMain.CurrentGameState;
        switch (gameState)
        {
            case GameState.GS_BETTING_0:
                break;
            case GameState.GS_BETTING_1:
                break;
            default:
                return;
        }

        Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(goClickEffectRoot, strClickEffectAni, false));
    }

    public void PlayIndicate()
    {
        // Both the clip and its target object must be assigned, and the clip is played by name.
        if (aniIndicate != null)
        {
            if (goIndicate != null)
            {
                Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(goIndicate, aniIndicate.name, true));
            }
        }
    }

    public void ShowRebetIcon(bool show)
    {
        // The show flag drives the rebet icon in GS_BETTING_0 and the double icon in GS_BETTING_1,
        // and the other icon is cleared; in any other state both icons are hidden whatever show
        // is.
        GameState gameState = GameModule.GameMain.CurrentGameState;
        switch (gameState)
        {
            case GameState.GS_BETTING_0:
                CommonTools.SetActive(goDoubleIcon, false);
                CommonTools.SetActive(goRebetIcon, show);
                break;
            case GameState.GS_BETTING_1:
                CommonTools.SetActive(goRebetIcon, false);
                CommonTools.SetActive(goDoubleIcon, show);
                break;

            default:
                CommonTools.SetActive(goRebetIcon, false);
                CommonTools.SetActive(goDoubleIcon, false);
                return;
        }
    }

    public void ShowEdgeLight(bool show)
    {
        CommonTools.SetActive(goEdgeLight, show);
    }

    public void ShowMultiply()
    {
        // Skipped while GameMain is null. In double mode, GS_BETTING_0 or GS_BETTING_0_RTT shows
        // round-one art and any other state shows round-two art; for example, GS_BETTING_1 shows
        // round two.
        if (GameModule.GameMain != null)
        {
            GameState gameState = GameModule.GameMain.CurrentGameState;
            if (NmSingletonMono<BaccaratDataPool>.Instance.isDoubleMode)
            {
                bool b = gameState == GameState.GS_BETTING_0 || gameState == GameState.GS_BETTING_0_RTT;
                CommonTools.SetActive(goMultiplyRound1, b);
                CommonTools.SetActive(goMultiplyRound2, !b);
            }
            else
            {
                CommonTools.SetActive(goMultiplyRound1, true);
                CommonTools.SetActive(goMultiplyRound2, false);
            }
        }
    }

    public void ShowBetErrorMin(long money)
    {
        CommonTools.SetActive(betErrorMin, true);
        Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(this.betErrorMin, aniErrorShow.name, false));

        // The amount is formatted in the game currency before it is put into the pattern.
        betErrorMinLabel.text = string.Format(strBetErrorMin, CommonTools.MoneyFormat(money, GameDefine.GameMoneyCurrency, MoneyType.Normal, true, false, true, true));
    }

    public void ShowBetErrorMax(long money)
    {
        // Switching the popup off and then on makes it pass through an inactive state before the
        // show animation starts, even when it was already visible.
        CommonTools.SetActive(betErrorMax, false);
        CommonTools.SetActive(betErrorMax, true);
        Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(this.betErrorMax, aniErrorShow.name, false));

        betErrorMaxLabel.text = string.Format(strBetErrorMax, CommonTools.MoneyFormat(money, GameDefine.GameMoneyCurrency, MoneyType.Normal, true, false, true, true));
    }

    public void ShowBetErrorNotEnough()
    {
        CommonTools.SetActive(betErrorNotEnough, true);
        Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(this.betErrorNotEnough, aniErrorShow.name, false));

        betErrorNotEnoughLabel.text = "금액이 충분하지 않습니다.";
    }

    /// <summary>
    /// Without animation the popup is switched off at once. With animation the hide clip runs only
    /// when the popup is active, so an already hidden popup is left alone.
    /// </summary>
    public void HideBetErrorMin(bool withAnimation = true)
    {
        if (withAnimation == false)
        {
            CommonTools.SetActive(betErrorMin, false);
            return;
        }

        if (betErrorMin != null)
        {
            if (betErrorMin.activeSelf)
            {
                Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(this.betErrorMin, aniErrorHide.name, false));
            }
        }
    }

    public void HideBetErrorMax(bool withAnimation = true)
    {
        if (withAnimation == false)
        {
            CommonTools.SetActive(betErrorMax, false);
            return;
        }

        if (betErrorMax != null)
        {
            if (betErrorMax.activeSelf)
            {
                Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(this.betErrorMax, aniErrorHide.name, false));
            }
        }
    }

    public void HideBetErrorNotEnough(bool withAnimation = true)
    {
        if (withAnimation == false)
        {
            CommonTools.SetActive(betErrorNotEnough, false);
            return;
        }

        if (betErrorNotEnough != null)
        {
            if (betErrorNotEnough.activeSelf)
            {
                Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(this.betErrorNotEnough, aniErrorHide.name, false));
            }
        }
    }
    // The timed hides go through Invoke, which calls only methods without parameters.
    void HideBetErrorNotEnough() { HideBetErrorNotEnough(true); }
    void HideBetErrorMax() { HideBetErrorMax(true); }

    public void HoverOver()
    {
        CommonTools.SetActive(goHover, true);
    }

    public void HoverOut()
    {
        CommonTools.SetActive(goHover, false);
    }

    /// <summary>
    /// Entering either betting phase clears the popups left from before, without animation.
    /// </summary>
    private void OnEnterBetting0(object param)
    {
        HideBetErrorMin(false);
        HideBetErrorMax(false);
        HideBetErrorNotEnough(false);
    }

    private void OnEnterBetting1(object param)
    {
        HideBetErrorMin(false);
        HideBetErrorMax(false);
        HideBetErrorNotEnough(false);
    }

    private void OnLeaveBetting0(object param)
    {
        // Leaving a betting phase also switches off the click effect root, along with the popups.
        CommonTools.SetActive(goClickEffectRoot, false);
        HideBetErrorMin(false);
        HideBetErrorMax(false);
        HideBetErrorNotEnough(false);
    }

    private void OnLeaveBetting1(object param)
    {
        CommonTools.SetActive(goClickEffectRoot, false);
        HideBetErrorMin(false);
        HideBetErrorMax(false);
        HideBetErrorNotEnough(false);
    }

    private void OnRcvBetRound(object param)
    {
        Msg_BCR_BetRound msg = param as Msg_BCR_BetRound;
        int round = msg.Round;

        // ShowMultiply first matches the art to the state. Then round 1 in double mode forces
        // round-two art on and plays its multiply animation.
        ShowMultiply();
        if (round == 1 && NmSingletonMono<BaccaratDataPool>.Instance.isDoubleMode)
        {
            CommonTools.SetActive(goMultiplyRound1, false);
            CommonTools.SetActive(goMultiplyRound2, true);
            Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(goMultiplyRound2, strMultiplyAniRound2, false));
        }
    }

    public void OnRcvResultNtf(object param)
    {
        // At result time a visible double icon is swapped back for the rebet icon.
        if (goDoubleIcon != null)
        {
            if (goDoubleIcon.activeSelf)
            {
                CommonTools.SetActive(goRebetIcon, true);
                CommonTools.SetActive(goDoubleIcon, false);
            }
        }
    }

    public void OnRcvBetError(object param)
    {
        // Errors are shown only in the four betting states, RTT ones included; messages that are
        // not Msg_BCR_BetErrorNtf are ignored.
        GameState gameState = GameModule.GameMain.CurrentGameState;
        switch (gameState)
        {
            case GameState.GS_BETTING_0:
            case GameState.GS_BETTING_1:
            case GameState.GS_BETTING_0_RTT:
            case GameState.GS_BETTING_1_RTT:
                break;
            default:
                return;
        }

        Msg_BCR_BetErrorNtf msg = param as Msg_BCR_BetErrorNtf;
        if (msg == null)
            return;

        // An error applies when its Zone equals this zone or ZONE_ALL. Param1 is the amount shown
        // in the min and max popups. The not-enough and max popups hide themselves after
        // flottingDuration through Invoke, while the min popup stays until another error or a
        // phase change hides it.
        for (int i = 0; i < msg.BetErrors.Count; i++)
        {
            int result = msg.BetErrors[i].Error;
            int zone = msg.BetErrors[i].Zone;
            long changeamount = msg.BetErrors[i].Param1;

            if (bettingZone != null)
            {
                if (zone == (int)bettingZone.GetBettingZone() || zone == (int)BCR_ZONE.ZONE_ALL)
                {
                    switch (result)
                    {
                        case (int)BCR_BETERROR.BETERROR_MONEY_NOTENOUGH:
                            // The other popups are cleared first, so only the not-enough popup is
                            // shown.
                            HideBetErrorMin(false);
                            HideBetErrorMax(false);
                            ShowBetErrorNotEnough();
                            Invoke("HideBetErrorNotEnough", flottingDuration);
                            break;
                        case (int)BCR_BETERROR.BETERROR_MIN_ILLEGAL:
                            ShowBetErrorMin(changeamount);
                            break;
                        case (int)BCR_BETERROR.BETERROR_MAX_ILLEGAL:
                            HideBetErrorNotEnough(false);
                            HideBetErrorMin(false);
                            ShowBetErrorMax(changeamount);
                            Invoke("HideBetErrorMax", flottingDuration);
                            break;
                        case (int)BCR_BETERROR.BETERROR_NONE: // 원상복구 되면 에러메세지 숨김
                            HideBetErrorMin(false);
                            HideBetErrorMax(false);
                            HideBetErrorNotEnough(false);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }

    public void OnDragOver()
    {
    }

    public void OnDragOut()
    {
    }

    public void OnPress(object param)
    {
        bool b = (bool)param;
        if (b)
        {
            timePress = Time.realtimeSinceStartup;
        }
        else
        {
            OnRelease();
        }
    }

    public void OnRelease()
    {
        // Time is measured from the last press. For example, a press at 10.0 and a release at 10.5
        // with timeSwipe 0.75, and the panel at (40,0,0) with distanceSwipe 30, is a swipe and
        // cancels the bet.
        timeRelease = Time.realtimeSinceStartup;
        if (timeRelease - timePress > 0.0f)
        {
            if (timeRelease - timePress < timeSwipe)
            {
                if (swipePanel != null)
                {
                    Vector3 scrollPosition = swipePanel.transform.localPosition;
                    float distance = Vector3.Distance(Vector3.zero, scrollPosition);

                    if (distance > distanceSwipe)
                    {
                        OnBettingCancel();
                    }
                }
            }
        }

        // Setting the press time to the release time makes a second release without a new press
        // measure zero, so it cannot count as a swipe.
        timePress = timeRelease;
    }

    public void OnBettingCancel()
    {
        if (swipeEventTarget != null)
        {
            // The target gets the configured method with this zone's GameObject as the argument,
            // and no error is raised when nothing receives it.
            swipeEventTarget.SendMessage(swipeEventMethod, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
