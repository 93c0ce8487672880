/*
 * Controls the round timer, a slider with a round label that appears in the two betting phases and
 * is hidden for every other registered phase event. Start registers the phase callbacks on
 * BaccaratCallback and listens to the slider's value changes. Entering a betting phase stores its
 * duration. Each slider change converts the slider value into whole seconds, raising
 * OnBettingTimerNotify whenever that whole number changes. A snapshot rebuilds the same state for
 * a betting phase already in progress.
 */
using System;
using UnityEngine;
using Lordedor.Protocol.Baccarat;

public class BaccaratRoundTimerRoot : MonoBehaviour
{
    public UITimeSlider bettingSlider;
    public GameObject roundText;
    public GameObject roundNumber1;
    public GameObject roundNumber2;

    public Animation aniRoundChange;

    /// <summary>
    /// Starts at remain_max and is reset on every phase change, so the first slider value after a
    /// reset differs from it and is reported.
    /// </summary>
    private int remain = remain_max;

    private float reuseRemainTime;
    /// <summary>
    /// Holds the duration in seconds of the current phase; OnValueChange multiplies it by the
    /// slider value.
    /// </summary>
    private float reuseSliderTime;

    private const int remain_max = 9999;

    void Start()
    {
        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterStart", OnEnterStart);
        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvDealHiddens", OnRcvDealHiddens);
        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvDealCard", OnRcvDealCard);

        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterBetting0", OnEnterBetting0);
        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterBetting1", OnEnterBetting1);

        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnLeaveBetting0", OnLeaveBetting0);
        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnLeaveBetting1", OnLeaveBetting1);

        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvResultNtf", OnRcvResultNtf);
        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterWaitGameClear", OnEnterWaitGameClear);
        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnLeaveResult", OnLeaveResult);

        DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvSnapShot", OnRcvSnapShot);


        // The slider must be assigned before Start runs, because it is dereferenced here without a
        // check.
        this.bettingSlider.onValueChange += this.OnValueChange;


        this.HideRoundTimer();
    }

    public void OnEnterStart(object param)
    {
        this.HideRoundTimer();
    }

    public void OnRcvDealHiddens(object param)
    {
        this.HideRoundTimer();
    }

    public void OnRcvDealCard(object param)
    {
        this.HideRoundTimer();
    }

    public void OnEnterBetting0(object param)
    {
        // param must be a boxed float; unboxing a value of any other type throws.
        float duration = (float)param;

        CommonTools.SetActive(this.bettingSlider.gameObject, true);

        Coroutine cor = JOB.Manager.Instance.StartJob(
            CommonTools.PlayAnimationAndReturnAni(this.bettingSlider.gameObject, aniRoundChange.clip.name));

        this.bettingSlider.ShowSlider(duration, 0);

        // Phase 0 shows the first round number, and phase 1 the second.
        ShowRoundNumber(true);

        ResetRemain();
        // Stored so OnValueChange can scale slider values back into seconds.
        reuseSliderTime = duration;
    }

    public void OnEnterBetting1(object param)
    {
        float duration = (float)param;

        CommonTools.SetActive(this.bettingSlider.gameObject, true);

        Coroutine cor = JOB.Manager.Instance.StartJob(
            CommonTools.PlayAnimationAndReturnAni(this.bettingSlider.gameObject, aniRoundChange.clip.name));

        this.bettingSlider.ShowSlider(duration, 0);

        ShowRoundNumber(false);

        ResetRemain();
        reuseSliderTime = duration;
    }

    public void OnLeaveBetting0(object param)
    {
        HideRoundTimer();

        this.ResetRemain();
    }

    public void OnLeaveBetting1(object param)
    {
        HideRoundTimer();

        this.ResetRemain();
    }

    public void OnRcvResultNtf(object param)
    {
        HideRoundTimer();
    }

    public void OnLeaveResult(object param)
    {
        HideRoundTimer();
    }

    public void OnEnterWaitGameClear(object param)
    {
        this.HideRoundTimer();
    }

    /// <summary>
    /// Rebuilds the timer when joining mid-phase; the snapshot's remaining time in milliseconds
    /// gives the part of the phase already elapsed.
    /// </summary>
    public void OnRcvSnapShot(object param)
    {
        Msg_BCR_GameSnapShot snapshot = param as Msg_BCR_GameSnapShot;

        this.ResetRemain();

        GameState gs = GameModule.GameMain.CurrentGameState;
        switch (gs)
        {
            case GameState.GS_BETTING_0:
            case GameState.GS_BETTING_0_RTT:
            case GameState.GS_BETTING_1:
            case GameState.GS_BETTING_1_RTT:

                // 시간 타이머 갱신.
                float currentTime = GameModule.GameMain.StateTime;
                float remainTime = snapshot.GameStateRemainTime / 1000.0f;
                // For example, a StateTime of 20 s and 12000 ms remaining give remainTime 12 and
                // found 8, the time already elapsed; the slider gets the full 20 and the 8.
                float found = currentTime - remainTime;

                // With no time left nothing is shown, and the timer is not hidden here either.
                if (remainTime > 0)
                {
                    CommonTools.SetActive(this.bettingSlider.gameObject, true);

                    // Only GS_BETTING_0 shows the first-round number; GS_BETTING_0_RTT and both
                    // phase-1 states show the second.
                    this.ShowRoundNumber(gs == GameState.GS_BETTING_0);

                    this.bettingSlider.ShowSlider(currentTime, found);

                    this.reuseSliderTime = currentTime;
                }

                break;


            default:
                this.HideRoundTimer();
                break;
        }
    }


    void ResetRemain()
    {
        this.remain = remain_max;
    }

    void HideRoundTimer()
    {
        if (this.bettingSlider != null)
        {
            this.bettingSlider.ActiveSlider(false);
        }

        HideRoundNumber();
    }

    void HideRoundNumber()
    {
        CommonTools.SetActive(this.roundText, false);
        CommonTools.SetActive(this.roundNumber1, false);
        CommonTools.SetActive(this.roundNumber2, false);
    }

    void ShowRoundNumber(bool firstRound)
    {
        CommonTools.SetActive(roundText, true);
        CommonTools.SetActive(this.roundNumber1, firstRound);
        CommonTools.SetActive(this.roundNumber2, !firstRound);
    }

    /// <summary>
    /// With reuseSliderTime 15, a value of 0.42 gives 6.3, truncated to 6; the notification fires
    /// only when that whole number differs from the last one.
    /// </summary>
    public void OnValueChange(float stepValue)
    {
        this.reuseRemainTime = this.reuseSliderTime * stepValue;

        int remainTime = (int)(System.Math.Truncate(this.reuseRemainTime)); // sec

        if (this.remain != remainTime)
        {
            this.remain = remainTime;

            RaiseRoundTimerNotification();
        }
    }

    /// <summary>
    /// The notification goes out only for the local player and only while a game is playing; remain
    /// is still updated otherwise.
    /// </summary>
    void RaiseRoundTimerNotification()
    {
        if (GameDefine.isPlayerMe)
        {
            if (GameModule.GameMain.IsGamePlaying())
            {
                DrareVo.Common.NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnBettingTimerNotify", this.remain);
            }
        }
    }

}
