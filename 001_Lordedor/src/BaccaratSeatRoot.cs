/*
 * Drives which baccarat seat buttons can be pressed, in response to room events. Start shows or
 * hides every seat object, then subscribes to the sit-down, stand-up and join-room callbacks and
 * to the money change event. The handlers compare the event's user number with GameDefine.MyUSN.
 * Only the local player sitting down turns all seats off, while the local player standing up, or
 * any room join, resets every seat to its sit state and recomputes which buttons work. The seat
 * operations loop over seatList, which mirrors the serialized array only while the component is
 * enabled, so they do nothing while it is disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmartLocalization;
using Lordedor.Protocol.Baccarat;
using Lordedor.Protocol.Room;
using Lordedor.Protocol.Common;
using DrareVo.Common;
using SimpleDebugStream;

#pragma warning disable 108,114,219,618

// 바카라 좌석들을 관리 한다.
public class BaccaratSeatRoot : MonoBehaviour
{
    /// <summary>
    /// Inspector-assigned seats; null entries are skipped by every loop in this class.
    /// </summary>
    [SerializeField]
    private BaccaratSeat[] seat;

    [SerializeField]
    bool useAutoEnable;

    /// <summary>
    /// Active state given to every seat object once, in Start.
    /// </summary>
    [SerializeField]
    bool defaultSeatEanbel = true;

    /// <summary>
    /// Name of a method on this component that AutoEnable schedules through Unity's Invoke;
    /// StopAutoEnable cancels it by the same name.
    /// </summary>
    [SerializeField]
    string methodEnable = string.Empty;

    [SerializeField]
    float autoDelay = 2f;

    /// <summary>
    /// Working copy of seat, filled in OnEnable and emptied in OnDisable; all enable and sit loops
    /// read this list rather than the array.
    /// </summary>
    private List<BaccaratSeat> seatList = new List<BaccaratSeat>();

    public bool UseAutoEnable { get { return useAutoEnable; } }

    void Start()
    {
        for (int i = 0, length = seat.Length; i < length; ++i)
        {
            if (seat[i] != null)
            {
                CommonTools.SetActive(seat[i].gameObject, defaultSeatEanbel);
            }
        }

        // One handler serves both sit-down events, while OnJoinRoom and both stand-up events all
        // end in AllSeatToSit.
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerSitdown", OnPlayerSitdown);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerSitdownOnJoin", OnPlayerSitdown);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerStandUp", OnPlayerStandUp);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerStandUpExit", OnPlayerStandUpExit);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnJoinRoom", OnJoinRoom);
        // Paired with the removal in OnDestroy.
        GameDefine.onChangeMyMoney += OnChangeMyMoney;
    }

    void OnDestroy()
    {
        GameDefine.onChangeMyMoney -= OnChangeMyMoney;
    }

    void OnEnable()
    {
        if (seat != null)
        {
            // Cleared before refilling so that enabling the component again does not duplicate
            // entries; in Unity OnEnable runs before Start, so the list is ready before the
            // callbacks are registered.
            seatList.Clear();
            seatList.AddRange(seat);
        }
    }

    void OnDisable()
    {
        if (seat != null)
        {
            seatList.Clear();
        }
    }

    void OnPlayerSitdown(object param)
    {
        PlayerInfo tempsitdown = param as PlayerInfo;

        if (tempsitdown.GameUserInfo.USN == GameDefine.MyUSN)
        {
            AllSeatEnable(false);

            // On reconnect the seats are disabled now and again one frame later through
            // TempSetAllSeatEnabled.
            if (tempsitdown.GameUserInfo.IsReconnect == true)
            {
                StartCoroutine(TempSetAllSeatEnabled(false));
            }
        }
    }

    IEnumerator TempSetAllSeatEnabled(bool enable)
    {
        // Waits one frame before applying the state.
        yield return null;
        AllSeatEnable(enable);
    }

    void OnPlayerSitdownOnJoin(object param)
    {
        PlayerInfo tempsitdown = (PlayerInfo)param;

        if (tempsitdown.GameUserInfo.USN == GameDefine.MyUSN)
        {
            AllSeatEnable(false);
        }
    }
    void OnPlayerStandUp(object param)
    {
        int playerUsn = (int)param;

        if (playerUsn == GameDefine.MyUSN)
        {
            AllSeatToSit();
        }
    }

    void OnPlayerStandUpExit(object param)
    {
        int playerUsn = (int)param;

        if (playerUsn == GameDefine.MyUSN)
        {
            AllSeatToSit();
        }
    }

    void OnJoinRoom(object param)
    {
        AllSeatToSit();
    }

    void OnChangeMyMoney(long money)
    {
    }

    void UpdateSeatEnable()
    {
        if (seat != null && seatList != null)
        {
            // Sit buttons work only when money covers the rule's minimum bet and
            // GameDefine.IsPlayerMe is false; for example, MyMoney 500 against a minimum of 1000
            // gives false.
            bool enable = GameDefine.MyMoney >= NmSingleton<GameDataMan>.Instance.Rule_MinBetMoney() && GameDefine.IsPlayerMe == false;

            for (int i = 0; i < seatList.Count; ++i)
            {
                if (seatList[i] != null)
                {
                    if (seatList[i].IsSit())
                    {
                        CommonTools.SetButtonEnable(seatList[i].gameObject, enable);
                    }
                    else if (seatList[i].IsInvite())
                    {
                        // Invite seats stay pressable regardless of money; seats in neither state
                        // keep whatever they had.
                        CommonTools.SetButtonEnable(seatList[i].gameObject, true);
                    }
                }
            }
        }
    }

    public void AllSeatDisable()
    {
        AllSeatEnable(false);
    }

    public void AllSeatEnable()
    {
        AllSeatEnable(true);
    }

    public void AllSeatEnable(bool enable)
    {
        if (seat != null && seatList != null)
        {
            for (int i = 0; i < seatList.Count; ++i)
            {
                if (seatList[i] != null)
                {
                    CommonTools.SetButtonEnable(seatList[i].gameObject, enable);
                }
            }
        }
    }

    public void AutoEnable()
    {
        AutoEnable(autoDelay);
    }

    public void AutoEnable(float delay)
    {
        // Cancelling first leaves at most one pending call, which runs after delay seconds
        // (autoDelay, 2 by default, for the parameterless overload).
        StopAutoEnable();
        Invoke(methodEnable, delay);
    }

    public void StopAutoEnable()
    {
        CancelInvoke(methodEnable);
    }

    public void AllSeatToInvite()
    {
        AllSeatEnable(false);
        AllSeatDisable();
    }

    public void AllSeatToSit()
    {
        for (int i = 0; i < seatList.Count; ++i)
        {
            if (seatList[i] != null)
            {
                seatList[i].ShowSit();
            }
        }

        // Runs after every seat is back in its sit display, so IsSit reflects the reset when the
        // buttons are evaluated.
        UpdateSeatEnable();
    }
}
