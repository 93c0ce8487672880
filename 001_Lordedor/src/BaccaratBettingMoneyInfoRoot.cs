/*
 * Keeps the per-zone betting totals on the baccarat table up to date. Start registers handlers on
 * the shared BaccaratCallback hub and zeroes each display. Game-start, wait-clear, snapshot and
 * bet-amount events then rebuild two sums, one over every player and one over the local player,
 * and push them into five BaccaratBettingMoneyInfo displays indexed by BCR_ZONE. The result event
 * hides those displays instead. No handler is registered until Start has run, so earlier events
 * are not seen here.
 */
using UnityEngine;
using DrareVo.Common;
using Lordedor.Protocol.Baccarat;
public class BaccaratBettingMoneyInfoRoot : MonoBehaviour
{
    const string LP = "BaccaratBettingMoneyInfoRoot ] ";


    /// <summary>
    /// Array length that UpdateBettingMoneyInfo and OnRcvResultNtf require before touching the
    /// displays, because each zone is reached by casting BCR_ZONE to an index; with any other
    /// length both methods do nothing.
    /// </summary>
    const int BETTINGZONECOUNT = 5;

    /// <summary>
    /// Inspector-assigned displays, one per zone, placed at the index of their BCR_ZONE value.
    /// </summary>
    [SerializeField]
    private BaccaratBettingMoneyInfo[] bettingMoneyInfo;
    /// <summary>
    /// Sums over every player and over the local player, matched by GameDefine.MyUSN;
    /// UpdateBettingMoneyInfo clears and rebuilds both each time it runs.
    /// </summary>
    private BACCARAT.BETAMOUNT all = default(BACCARAT.BETAMOUNT);
    private BACCARAT.BETAMOUNT mine = default(BACCARAT.BETAMOUNT);

    /// <summary>
    /// Scratch value that is cleared and refilled for each bet-amount message, so one message's
    /// amounts never mix with the previous message's.
    /// </summary>
    private BACCARAT.BETAMOUNT byBetAmountNtf = default(BACCARAT.BETAMOUNT);

    void Start()
    {
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterStart", OnEnterStart);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterWaitGameClear", OnEnterWaitGameClear);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvSnapShot", OnRcvSnapShot);
        // The plain and the adjust bet-amount notices share one handler, so both are treated the
        // same way.
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvBetAmountNtf", OnRcvBetAmountNtf);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvBetAmountAdjustNtf", OnRcvBetAmountNtf);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvResultNtf", OnRcvResultNtf);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnUpdatePlayerBetting", OnUpdatePlayerBetting);

        // Null slots are skipped, so a partly filled array still starts every assigned display at
        // zero.
        for (int i = 0; i < bettingMoneyInfo.Length; i++)
        {
            if (bettingMoneyInfo[i] != null)
            {
                bettingMoneyInfo[i].SetMoney(0, 0);
            }
        }
    }

    void OnEnterStart(object param)
    {

        UpdateBettingMoneyInfo();
    }

    void OnEnterWaitGameClear(object param)
    {
        UpdateBettingMoneyInfo();
    }
    void OnRcvBetAmountNtf(object param)
    {
        // Adds only this message's amounts, then refreshes; the refresh recomputes both sums from
        // the data pool, so the shown values follow BaccaratDataPool.
        Msg_BCR_BetAmountNtf msg = param as Msg_BCR_BetAmountNtf;

        byBetAmountNtf.Clear();
        byBetAmountNtf.Set(msg.BetAmount);

        all += byBetAmountNtf;

        if(msg.USN == GameDefine.MyUSN)
        {
            mine += byBetAmountNtf;
        }
        UpdateBettingMoneyInfo();
    }

    void OnRcvSnapShot(object param)
    {
        Msg_BCR_GameSnapShot msg = param as Msg_BCR_GameSnapShot;

        // One scratch value is cleared per entry and null entries add nothing. For example,
        // entries betting 100 and 50 on Player, with the second being the local USN, give
        // all.Player 150 and mine.Player 50.
        BACCARAT.BETAMOUNT snapShotBetting = new BACCARAT.BETAMOUNT();
        all.Clear();
        mine.Clear();

        for (int i = 0, cnt = msg.PlayerSnapShots.Count; i < cnt; i++)
        {
            snapShotBetting.Clear();
            if(msg.PlayerSnapShots[i] != null)
            {
                snapShotBetting.Set(msg.PlayerSnapShots[i].Betting);
                all += snapShotBetting;

                if (msg.PlayerSnapShots[i].USN == GameDefine.MyUSN)
                {
                    mine += snapShotBetting;
                }
            }

        }

        UpdateBettingMoneyInfo();
    }

    void OnUpdatePlayerBetting(object param)
    {
    }

    /// <summary>
    /// At result time all five displays are hidden, provided the array has exactly five slots.
    /// </summary>
    void OnRcvResultNtf(object param)
    {
        if(bettingMoneyInfo != null)
        {
            if(bettingMoneyInfo.Length == BETTINGZONECOUNT)
            {
                bettingMoneyInfo[(int)BCR_ZONE.PLAYER_PAIR].HideMoneyInfo();
                bettingMoneyInfo[(int)BCR_ZONE.PLAYER].HideMoneyInfo();
                bettingMoneyInfo[(int)BCR_ZONE.TIE].HideMoneyInfo();
                bettingMoneyInfo[(int)BCR_ZONE.BANKER].HideMoneyInfo();
                bettingMoneyInfo[(int)BCR_ZONE.BANKER_PAIR].HideMoneyInfo();
            }
        }
    }

    /// <summary>
    /// Rebuilds both sums from BaccaratDataPool.PlayerBetting, one entry per player, then writes
    /// the total and the local amount into each zone's display.
    /// </summary>
    private void UpdateBettingMoneyInfo()
    {

        all.Clear();
        mine.Clear();


        foreach (var item in NmSingletonMono<BaccaratDataPool>.Instance.PlayerBetting)
        {
            if (item.Value.USN == GameDefine.MyUSN)
            {
                mine += item.Value.betting;
            }
            all += item.Value.betting;
        }

        if (bettingMoneyInfo != null)
        {
            if (bettingMoneyInfo.Length == BETTINGZONECOUNT)
            {
                bettingMoneyInfo[(int)BCR_ZONE.PLAYER_PAIR].SetMoney(all.PlayerPair, mine.PlayerPair);
                bettingMoneyInfo[(int)BCR_ZONE.PLAYER].SetMoney(all.Player, mine.Player);
                bettingMoneyInfo[(int)BCR_ZONE.TIE].SetMoney(all.Tie, mine.Tie);
                bettingMoneyInfo[(int)BCR_ZONE.BANKER].SetMoney(all.Banker, mine.Banker);
                bettingMoneyInfo[(int)BCR_ZONE.BANKER_PAIR].SetMoney(all.BankerPair, mine.BankerPair);
            }
        }
    }
}
