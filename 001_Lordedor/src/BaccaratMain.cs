/*
 * Drives the client side of a multi-seat baccarat table on top of GameMain. It turns taps on
 * betting zones, buttons and seats into messages for the server, and it decodes the server's
 * baccarat messages into seats, pooled bets, chips, chat, missions, sound and winner effects. Each
 * incoming baccarat message is copied and then handled one at a time by RcvGameMsg, which holds
 * the JOB.Manager runningJob flag for the whole handler, including the card delay and the result
 * wait. Per-player bets live in the BaccaratDataPool singleton, and nearly every handler ends by
 * raising a named event on the BaccaratCallback singleton, which is how other table components
 * learn of changes. When useBetControl is on, a local BaccaratBetControl also applies my own bets
 * and buttons. In that mode, server copies marked Remote are dropped for states, for errors and
 * for my own bet amounts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Lordedor.Protocol;
using Lordedor.Protocol.Baccarat;

using DrareVo.Common;
using DrareVo.Protocol;
using JOB;
using Thrift.Protocol;
using Opencoding.CommandHandlerSystem;

using System.Collections.Generic;
using System;

public class BaccaratMain : GameMain
{
    private const string LP = "BaccaratMain ] ";                   //local debug

    [SerializeField]
    int PLAYERCOUNT = 7;
    private const int BETTINGZONECOUNT = 5;

    /// <summary>
    /// Indexes into winner_effect. RESULT_MAX is the count, 7, and ShowResult and OnLeaveResult
    /// return at once when the inspector array is shorter. A _LOSE entry lights for a pair on a
    /// side that did not win the hand; on a tie, both pairs use their _LOSE entry.
    /// </summary>
    enum RESULT_EFFECT
    {
        RESULT_PLAYER = 0,
        RESULT_PLAYERPAIR,
        RESULT_TIE,
        RESULT_BANKER,
        RESULT_BANKERPAIR,
        RESULT_PLAYERPAIR_LOSE,
        RESULT_BANKERPAIR_LOSE,

        RESULT_MAX,
    }


    [SerializeField]
    BaccaratMainUI ui;
    [SerializeField]
    GameObject[] winner_effect; 
    [SerializeField]
    BettingChip bettingChip;
    [SerializeField]
    BaccaratPlayerUIRoot playerUIRoot;
    [SerializeField]
    BaccaratPlayerRoot playerRoot;
    [SerializeField]
    BaccaratSeatRoot seatRoot;
    [SerializeField]
    BaccaratPlayButtonsRoot playButtonsRoot;
    [SerializeField]
    BCR_ScoreBoardContainer scoreboard;
    /// <summary>
    /// Seconds that OnRcvResultNtf keeps the winner effects up before it asks to leave GS_RESULT.
    /// RcvGameMsg holds runningJob through this wait, so later baccarat messages queue behind it.
    /// </summary>
    [SerializeField]
    float resultTime = 4.0f;

    [SerializeField]
    UILabel betMinMaxLabel;

    /// <summary>
    /// True when the room was joined by reconnect, as passed to OnJoinRoom. OnEnterStart clears it
    /// at the next GS_START.
    /// </summary>
    private bool isOnJoin = false;
    public bool IsOnJoin
    { get { return isOnJoin; } }


    /// <summary>
    /// Previous and current bet amounts from the last snapshot. InitBetControl overwrites all four
    /// from the message and passes them to betControl.Init.
    /// </summary>
    BACCARAT.BetAmount m_Prev1 = new BACCARAT.BetAmount();
    BACCARAT.BetAmount m_Prev2 = new BACCARAT.BetAmount();
    BACCARAT.BetAmount m_Curr1 = new BACCARAT.BetAmount();
    BACCARAT.BetAmount m_Curr2 = new BACCARAT.BetAmount();


    /// <summary>
    /// When set, my own bets and buttons are also applied through betControl. Start copies the flag
    /// into BaccaratDataPool, and the receive handlers read it from there when they decide whether
    /// to drop Remote copies.
    /// </summary>
    [SerializeField]
    bool useBetControl = false;
    BaccaratBetControl betControl = new BaccaratBetControl();

    public System.Action<int> onPlayerHandNumber;
    public System.Action<int> onBankerHandNumber;

    /// <summary>
    /// The five pool handlers only forward pool changes as BaccaratCallback events of the same
    /// names. lastRcvDealMsgTime starts at 0, so the gap measured for the first dealt card is huge
    /// and that card never waits in OnRcvDealCard.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        
		//배팅 구조체
		NmSingletonMono<BaccaratDataPool>.Instance.onAssignPlayerBetting	+= OnAssignPlayerBetting;		
		NmSingletonMono<BaccaratDataPool>.Instance.onAddPlayerBetting		+= OnAddPlayerBetting;
		NmSingletonMono<BaccaratDataPool>.Instance.onUpdatePlayerBetting	+= OnUpdatePlayerBetting;
		NmSingletonMono<BaccaratDataPool>.Instance.onRemovePlayerBetting	+= OnRemovePlayerBetting;
		NmSingletonMono<BaccaratDataPool>.Instance.onClearPlayerBetting		+= OnClearPlayerBetting;


		constMaxPlayer = PLAYERCOUNT;		
		lastRcvDealMsgTime = 0;
    }

    protected override void Start()
    {
        base.Start();

        // Log user tracking
        UserTracking.Instance.LogEvent(Lordedor.Protocol.GALVELIOGameSSN.NGSSN_BACCARAT);
        // Opens a tracking group that OnDestroy closes with EndGroupEventSSN(false).
        UserTracking.Instance.BeginGroupEventSSN();

        NmSingletonMono<BaccaratDataPool>.Instance.useBetControl = useBetControl;

        // Get the betting chips
        Lordedor.Protocol.Room.ChipInfo chipInfo = GameDataMan.Instance.GetChipInfo();
        // The chip table and the Min/Max label each depend on room data from GameDataMan, and each
        // is left untouched when that data is null.
        if (chipInfo != null)
        {
            bettingChip.InitBetChipTable(chipInfo.Chips, chipInfo.Target);
        }

        Lordedor.Protocol.Room.EntryInfo entryInfo = GameDataMan.Instance.GetEntryInfo();
        if (entryInfo != null)
        {
            if (betMinMaxLabel != null)
            {
                betMinMaxLabel.text = string.Format("Min/Max {0} - {1}",
                    CommonTools.MoneyFormatKorean(entryInfo.MinBet, 1),
                    CommonTools.MoneyFormatKorean(entryInfo.MaxBet, 1));
            }
        }
    }
    /// <summary>
    /// Destroys the pool and callback singleton objects at once if they exist, so their bets,
    /// scoreboard and subscribers go with this table. It then closes the tracking group begun in
    /// Start.
    /// </summary>
    void OnDestroy()
    {
        if (NmSingletonMono<BaccaratDataPool>.IsActive)
        {
            DestroyImmediate(NmSingletonMono<BaccaratDataPool>.Instance.gameObject);
        }

        if (NmSingletonMono<BaccaratCallback>.IsActive)
        {
            DestroyImmediate(NmSingletonMono<BaccaratCallback>.Instance.gameObject);
        }

        if (NmSingletonMono<UserTracking>.IsActive)
        {
            NmSingletonMono<UserTracking>.Instance.EndGroupEventSSN(false);
        }
    }

    public override void OnDisconnectedNetwork()
    {
        base.OnDisconnectedNetwork();
    }



    protected override GameMainUI GetUI() 
    { 
        return ui;
    }
    protected override void ResetNewGame()
    {
        base.ResetNewGame();
        Invalidate();
    }

    /// <summary>
    /// Writes a hand's result to chat in this order: a header line, one winner line formatted with
    /// the outcome score, a line for each pair that came up, and then one line per player showing
    /// the net amount and that player's settlement texts.
    /// </summary>
    void AddChatResultMessage(Lordedor.Protocol.Baccarat.Msg_BCR_Result msg)
    {
        string tmpStr = string.Empty;
        string winnerKorean = string.Empty;

        tmpStr = string.Format(SettingSystem.Instance.Localize("Baccarat.Result.Start"));
        GameChat.AddInfoMessage(tmpStr);

        // Winner codes 0, 3 and 2 select the Player, Banker and Tie texts. ShowResult and the
        // result sounds use the same codes.
        int winner = msg.Outcome.Winner;
        bool isPlayerPair = msg.Outcome.IsPlayerPair;
        bool isBankerPair = msg.Outcome.IsBankerPair;

        /*
            스코어
         */
        if (winner == 0)       // 플레이어가 이겼다
        {
            winnerKorean = SettingSystem.Instance.Localize("Baccarat.Result.Player");
            tmpStr = string.Format(winnerKorean, msg.Outcome.Score);
        }
        else if (winner == 3)   // 뱅커가 이겼다
        {
            winnerKorean = SettingSystem.Instance.Localize("Baccarat.Result.Banker");
            tmpStr = string.Format(winnerKorean, msg.Outcome.Score);
        }
        else if (winner == 2)   // 무
        {
            winnerKorean = SettingSystem.Instance.Localize("Baccarat.Result.Tie");
            tmpStr = string.Format(winnerKorean, msg.Outcome.Score);
        }

        GameChat.AddInfoMessage(tmpStr);

        // 페어 계산 결과 판단
        if (isPlayerPair)
        {
            winnerKorean = SettingSystem.Instance.Localize("Baccarat.Result.PlayerPair"); ;
            tmpStr = string.Format(winnerKorean);
            GameChat.AddInfoMessage(tmpStr);
        }

        if (isBankerPair)
        {
            winnerKorean = SettingSystem.Instance.Localize("Baccarat.Result.BankerPair");
            tmpStr = string.Format(winnerKorean);
            GameChat.AddInfoMessage(tmpStr);
        }

        long total = 0;
        long winMoney = 0;

        string playerKorean = SettingSystem.Instance.Localize("Baccarat.Result.Settlement.Player");
        string playerPairKorean = SettingSystem.Instance.Localize("Baccarat.Result.Settlement.PlayerPair");
        string tieKorean = SettingSystem.Instance.Localize("Baccarat.Result.Settlement.Tie");
        string bankerKorean = SettingSystem.Instance.Localize("Baccarat.Result.Settlement.Banker");
        string bankerPairKorean = SettingSystem.Instance.Localize("Baccarat.Result.Settlement.BankerPair");


        // Each player's total restarts at 0. Settlement entries with neither Collect nor Payoff
        // are skipped. A Collect shows as a negative amount; otherwise the Payoff shows.
        for (int i = msg.Results.Count, k = 0; k < i; ++k)
        {
            // 플레이어가 정산 결과를 초기화
            total = 0;
            BCR_PlayerResult result = msg.Results[k];
            int settlementCount = result.Settlement.Settlements.Count;

            bool isPlayer = false;

            string settlementP = string.Empty;
            string settlementT = string.Empty;
            string settlementPP = string.Empty;

            for (int j = 0; j < settlementCount; ++j)
            {
                BCR_BetSettlement info = result.Settlement.Settlements[j];

                winMoney = 0;
                if (info.Collect > 0)
                {
                    winMoney = -info.Collect;
                }
                else
                {
                    winMoney = info.Payoff;
                }



                if (info.Collect == 0 && info.Payoff == 0)
                    continue;

                // 플레이어와 뱅커 판단
                if ((BCR_ZONE)info.Zone == BCR_ZONE.ZONE_MIN || (BCR_ZONE)info.Zone == BCR_ZONE.ZONE_BANKER)
                {
                    if (info.Collect == 0 && info.Payoff == 0)
                        continue;

                    isPlayer = ((BCR_ZONE)info.Zone == BCR_ZONE.ZONE_MIN) ? true : false;

                    settlementP = string.Format("{0}{1}", CommonTools.MoneyFormat(winMoney, GameDefine.GameMoneyCurrency, MoneyType.Normal),
                        (isPlayer ?
                        playerKorean :
                        bankerKorean));
                }

                // 무승부 판단
                if ((BCR_ZONE)info.Zone == BCR_ZONE.ZONE_TIE)
                {
                    if (info.Collect == 0 && info.Payoff == 0)
                        continue;
                    settlementT = string.Format("{0}{1}", CommonTools.MoneyFormat(winMoney, GameDefine.GameMoneyCurrency, MoneyType.Normal),
                        (tieKorean));
                }

                // 페어 판단
                if ((BCR_ZONE)info.Zone == BCR_ZONE.ZONE_PLAYERPAIR || (BCR_ZONE)info.Zone == BCR_ZONE.ZONE_BANKERPAIR)
                {
                    if (info.Collect == 0 && info.Payoff == 0)
                        continue;
                    isPlayer = ((BCR_ZONE)info.Zone == BCR_ZONE.ZONE_PLAYERPAIR) ? true : false;

                    settlementPP = string.Format("{0}{1}", CommonTools.MoneyFormat(winMoney, GameDefine.GameMoneyCurrency, MoneyType.Normal),
                        (isPlayer ?
                        playerPairKorean :
                        bankerPairKorean));
                }

                // Example: a Collect of 1000 on Player and a Payoff of 1900 on Banker give total =
                // -1000 + 1900 = 900. That selects the PlusMoney text, and settlementP keeps only
                // the Banker line.
                if (info.Collect > 0)
                    total -= info.Collect;
                else
                    total += info.Payoff;
            }

            string gainMony = string.Format(SettingSystem.Instance.Localize(total < 0 ? "Baccarat.Result.MinusMoney" : "Baccarat.Result.PlusMoney"), CommonTools.MoneyFormat(total, GameDefine.GameMoneyCurrency, MoneyType.Normal, true, false));
            // On my own row, the Me variant of the nickname text is used.
            string nickTxt = string.Format(SettingSystem.Instance.Localize(result.PlayerInfo.GameUserInfo.USN == GameDefine.MyUSN ? "Game.Info.NickName.Me" : "Game.Info.NickName"), GameChat.GetNickNameEllipsis(result.PlayerInfo.GameUserInfo.NickName));

            tmpStr = string.Format(SettingSystem.Instance.Localize("Baccarat.Result.GamePlayer"), nickTxt, gainMony, settlementP, settlementT, settlementPP);
            GameChat.AddInfoMessage(tmpStr);

        }
    }


    /// <summary>
    /// Music starts before the base join runs. isOnJoin records whether this join was a reconnect,
    /// and listeners receive the same flag.
    /// </summary>
    public override void OnJoinRoom(int emptySeat, bool isReconnect, bool isInvited)
    {
        PlayBGM();

        base.OnJoinRoom(emptySeat, isReconnect, isInvited);

        isOnJoin = isReconnect;


		NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnJoinRoom", isOnJoin);
    }


    /// <summary>
    /// Only my own exit stops the music. Listeners are told before the base handler processes the
    /// exit.
    /// </summary>
    public override void OnExitRoom(int USN)
    {
        if (USN == GameDefine.MyUSN)
        {
            StopBGM();
        }

		NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnExitRoom", USN);

        base.OnExitRoom(USN);
    }


    public override GamePlayer GetPlayer(int index)
    {
        return playerRoot.GetPlayer(index);
    }
    public override GamePlayerUI GetPlayerUI(int index)
    {
        return playerUIRoot.GetPlayerUI(index);
    }

    /// <summary>
    /// After the base seat handling, this adds an empty betting entry for the new player to the
    /// pool, keyed by USN. The table-specific reactions in OnPlayerSitdown then run.
    /// </summary>
    public override void PlayerSitdown(Lordedor.Protocol.Room.PlayerInfo playerInfo, bool isOnJoin)
    {
        base.PlayerSitdown(playerInfo, isOnJoin);

        BACCARAT.PLAYERBETTING baccaratBetting = new BACCARAT.PLAYERBETTING();
        baccaratBetting.USN = playerInfo.GameUserInfo.USN;
        baccaratBetting.betting = new BACCARAT.BETAMOUNT();

        long buyInInMoney = (playerInfo.GameUserInfo.FGameMoney - playerInfo.GameUserInfo.FMoney);
        string strBuyIn = CommonTools.MoneyFormat(buyInInMoney, GameDefine.GameMoneyCurrency, MoneyType.FullMoney);
        NmSingletonMono<BaccaratDataPool>.Instance.AddPlayerBetting(baccaratBetting);

        OnPlayerSitdown(playerInfo, isOnJoin);

    }

    /// <summary>
    /// When isOnJoin is true, the seat is being restored during a join: no sit sound plays and bet
    /// control is left alone. For my own live sit with bet control on, betting starts at round one
    /// if the table is in GS_BETTING_0; otherwise bet control is cleared. A watcher who is not
    /// seated sees the full-table tutorial once seven or more players are counted.
    /// </summary>
    public void OnPlayerSitdown(Lordedor.Protocol.Room.PlayerInfo playerInfo, bool isOnJoin)
    {
        if (!isOnJoin)
        {
            SoundSystem.Instance.PlaySound(BaccaratSound.PlayerSit, 0, false);
        }

        if (playerInfo.GameUserInfo.USN == GameDefine.MyUSN && useBetControl)
        {
            if (!isOnJoin)
            {
                if (GameModule.GameMain.CurrentGameState == GameState.GS_BETTING_0)
                {
                    betControl.Start(GameDefine.MyUSN, BCR_BETROUND.BETROUND_MIN, false);
                }
                else
                {
                    betControl.GameClear();
                }
            }
        }

        if (!GameDefine.isPlayerMe)
        {
            if (GetPlayerCount() >= 7)
            {
                GameTutorial.Instance.SetMessage(GameTutorial.Stage.FullPlayers, 0);
            }
        }

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback(isOnJoin ? "OnPlayerSitdownOnJoin" : "OnPlayerSitdown", playerInfo);
    }


    public override void AdjustMyPlayerUIPosition(int myUIPosition)
    {
    }


    public override void PlayerStandUp(int USN, bool exitRoom)
    {
        base.PlayerStandUp(USN, exitRoom);

        OnPlayerStandUp(USN, exitRoom);
    }

    /// <summary>
    /// Removes the player's entry from the betting pool, and clears my bet control when the player
    /// is me. Listeners get a different event name when the stand-up also leaves the room.
    /// </summary>
    void OnPlayerStandUp(int USN, bool exitRoom)
    {
        NmSingletonMono<BaccaratDataPool>.Instance.RemovePlayerBetting(USN);
        if (USN == GameDefine.MyUSN)
        {
            if (useBetControl)
            {
                betControl.GameClear();
            }
        }

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback(exitRoom ? "OnPlayerStandUpExit" : "OnPlayerStandUp", USN);
    }


    protected override void OnChangePlayerUIPosition()
    {
        base.OnChangePlayerUIPosition();
    }



    protected override void UpdateMainMenuBtnState(bool dontShowObserveState)
    {
        // The baccarat play buttons are refreshed after the base menu state is set, so they follow
        // the same change.
        base.UpdateMainMenuBtnState(dontShowObserveState);

        if (playButtonsRoot != null)
        {
            playButtonsRoot.UpdatePlayButtons();
        }

    }

    protected IEnumerator MoveDealerButtonChip(int newBossUSN)
    {
        
        yield return null;
    }

    //============================================================
    // Event
    #region Event
    
    protected override int GetGameStartAuthorizedUSN()
    {
        // The room boss is the only USN allowed to start a game at this table.
        return GameDefine.RoomBossUSN;
    }

    public void UpdateMyRankInfo()
    {
    }

    void ShowMadeEffect(int rank)
    {
    }

    void HideMadeEffect()
    {
    }

    public override bool IsEnablePlayerStandUp(int USN)
    {
        return !IsMoneyDropOnStandUp();
    }

    /// <summary>
    /// Only a seated me can lose money this way, and only while a game is playing. The result
    /// starts as true and turns false in the waiting, start, shuffle, first-round betting, result,
    /// abort and clear states, or when my pooled bets total zero. Example: with 500 bet in
    /// GS_BETTING_1 it returns true, so stand-up is refused; in GS_BETTING_0 it returns false
    /// whatever has been bet.
    /// </summary>
    bool IsMoneyDropOnStandUp()
    {
        bool isDrop = false;
        if (!GameDefine.IsPlayerMe)
            return false;

        if (IsGamePlaying())
        {
            GameState curState = gameState;

			isDrop = true;
            if (curState == GameState.GS_WAIT_CANNOTPLAY ||
                curState == GameState.GS_WAIT_CANPLAY ||
                curState == GameState.GS_START ||
                curState == GameState.GS_SHUFFLE ||
                curState == GameState.GS_BETTING_0 ||
                curState == GameState.GS_RESULT ||
                curState == GameState.GS_BETTING_ABORT ||
                curState == GameState.GS_WAIT_GAMECLEAR)
            {
                isDrop = false;
            }

            if (NmSingletonMono<BaccaratDataPool>.Instance.PlayerBetting.ContainsKey(GameDefine.MyUSN))
            {
                BACCARAT.PLAYERBETTING pbs = NmSingletonMono<BaccaratDataPool>.Instance.PlayerBetting[GameDefine.MyUSN];
                if (pbs.betting.Total() == 0)
                    isDrop = false;
            }
        }
        return isDrop;
    }

    /// <summary>
    /// When the betting timer runs out, my bet-control round is stopped, just as leaving a betting
    /// state stops it.
    /// </summary>
    public void OnRoundTimeOut()
    {
        if (useBetControl)
        {
            if (GameDefine.isPlayerMe)
            {
                betControl.Stop();
            }
        }
    }

    public void OnClickAvatar(int seatIndex)
    {
    }


    public void OnSwipeDown(GameObject obj)
    {
        if (obj == null)
            return;
    }
    
    /// <summary>
    /// Cancelling a zone reuses the bet-button message. The zone index plus five is sent as the
    /// button value and is passed to bet control as a BCR_BETBUTTON; for example, zone index 2
    /// sends button 7. This is allowed only during the two betting rounds.
    /// </summary>
    public void OnCancelBettingZone(GameObject obj)
    {
        if (gameState != GameState.GS_BETTING_0 && gameState != GameState.GS_BETTING_1)
            return;

        if (obj == null)
            return;

        BaccaratBettingZone baccaratBetting = obj.GetComponent<BaccaratBettingZone>();
        if (baccaratBetting != null)
        {
            int index = (int)baccaratBetting.GetBettingZone();

            Msg_BCR_BetButton msg = new Msg_BCR_BetButton();
            msg.Button = index + 5;

            GameNetwork.Send(GameAdlGroupID.GAGID_Baccarat_Multi, (uint)BCR_TagID.couPLAYER_BETBUTTON, msg);

            if (useBetControl)
            {
                if (GameDefine.isPlayerMe)
                {
                    betControl.BetButton((BCR_BETBUTTON)msg.Button);
                }
            }

            NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnCancelBettingZone", msg);
        }
    }

    /// <summary>
    /// Returns the amount already on the given zone in this bet amount. Any zone outside the five
    /// cases gives 0.
    /// </summary>
    long CalcSumBetted(BCR_ZONE zone, Msg_BCR_BetAmount betAmount)
    {
        switch (zone)
        {
            case BCR_ZONE.ZONE_MIN: return betAmount.Player;
            case BCR_ZONE.ZONE_PLAYERPAIR: return betAmount.PlayerPair;
            case BCR_ZONE.ZONE_TIE: return betAmount.Tie;
            case BCR_ZONE.ZONE_BANKER: return betAmount.Banker;
            case BCR_ZONE.ZONE_BANKERPAIR: return betAmount.BankerPair;
        }
        return 0;
    }

    /// <summary>
    /// Places one chip on the tapped zone. bettingChip chooses the chip value from my money, the
    /// amount already on that zone and the zone itself, all read from betControl's local amount.
    /// That local money is filled from FGameMoney while it is still 0. A chip value of 0 ends the
    /// tap. After a successful tap, the bet is sent to the server, applied to bet control and
    /// announced to listeners.
    /// </summary>
    public void OnClickBettingZone(GameObject obj)
    {
        if (gameState != GameState.GS_BETTING_0 && gameState != GameState.GS_BETTING_1)
        {
            return;
        }

        if (obj == null)
            return;

        if (bettingChip == null)
            return;

        if (GameDefine.IsPlayerMe == false)
            return;

        BaccaratBettingZone baccaratBetting = obj.GetComponent<BaccaratBettingZone>();

        long sumBetted = CalcSumBetted(baccaratBetting.GetBettingZone(), betControl.m_Amount.BetAmount);

        GamePlayer me = FindPlayer(GameDefine.MyUSN);
        if (betControl.m_Amount.Money == 0)
            betControl.m_Amount.Money = me.PI.GameUserInfo.FGameMoney;

        long selectedChipMoney = bettingChip.GetSelectedChipMoneyBaccarat(betControl.m_Amount.Money, sumBetted, baccaratBetting.GetBettingZone());
        if (selectedChipMoney == 0)
        {
            // When the selected chip is not the PMCR one, a not-enough-money error is built here
            // for the tapped zone, instead of any bet being sent.
            if (bettingChip.IsSelectedChipPMCR() == false)
            {
                BACCARAT.BETERROR error = new BACCARAT.BETERROR();
                error.SetError(baccaratBetting.GetBettingZone(), BCR_BETERROR.BETERROR_MONEY_NOTENOUGH, 0);
                Msg_BCR_BetErrorNtf msg = new Msg_BCR_BetErrorNtf();
                msg.BetErrors = new List<Msg_BCR_BetError>();
                msg.BetErrors.Add(BACCARAT.BETERROR.GetADLMsg(error));

                // OnBetControlNotifyError marks the notice as local and raises OnRcvBetError, the
                // same event that a server error raises.
                OnBetControlNotifyError(msg);
            }

            return;
        }

        Msg_BCR_BetChip msgBetting = new Msg_BCR_BetChip()
        {
            Bet = new BCR_Bet()
        };

        msgBetting.Bet.Zone = (int)baccaratBetting.GetBettingZone();
        msgBetting.Bet.Money = selectedChipMoney;

        GameNetwork.Send(GameAdlGroupID.GAGID_Baccarat_Multi, (uint)BCR_TagID.couPLAYER_BETTING, msgBetting);

        if (useBetControl)
            if (GameDefine.isPlayerMe)
            {
                betControl.BetChip(baccaratBetting.GetBettingZone(), selectedChipMoney);
            }

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnClickBettingZone", msgBetting);
    }

    /// <summary>
    /// Pass, Reset and Deal work in any state that IsSubsetGameState counts under GS_BETTING. Rebet
    /// and X2 work only in GS_BETTING_0, and Double only in GS_BETTING_1. Each button is sent to
    /// the server and, with bet control on, also applied locally.
    /// </summary>
    public void OnClickPass()
    {
        if (GameModule.GameMain.IsSubsetGameState(GameState.GS_BETTING) == false)
            return;

        if (GameDefine.IsPlayerMe == false)
            return;

        Msg_BCR_BetButton msgButton = new Msg_BCR_BetButton();
        msgButton.Button = (int)BCR_BETBUTTON.BETBUTTON_MIN;

        GameNetwork.Send(GameAdlGroupID.GAGID_Baccarat_Multi, (uint)BCR_TagID.couPLAYER_BETBUTTON, msgButton);

        if (useBetControl)
            if (GameDefine.isPlayerMe)
            {
                betControl.BetButton(BCR_BETBUTTON.BETBUTTON_MIN);
            }

        // Pass also requests the next flow state from the current one, as Deal does.
        NextFlowStateReq(gameState);
        return;
    }

    public void OnClickReset()
    {
        if (GameModule.GameMain.IsSubsetGameState(GameState.GS_BETTING) == false)
            return;

        if (GameDefine.IsPlayerMe == false)
            return;

        Msg_BCR_BetButton msgButton = new Msg_BCR_BetButton();
        msgButton.Button = (int)BCR_BETBUTTON.BETBUTTON_RESET;

        GameNetwork.Send(GameAdlGroupID.GAGID_Baccarat_Multi, (uint)BCR_TagID.couPLAYER_BETBUTTON, msgButton);

        if (useBetControl)
            if (GameDefine.isPlayerMe)
            {
                betControl.BetButton(BCR_BETBUTTON.BETBUTTON_RESET);
            }

        // Of all the buttons, only Reset refreshes the chip table right away, after the local
        // reset.
        bettingChip.UpdateBetChipTable();
    }

    public void OnClickDeal()
    {
        if (GameModule.GameMain.IsSubsetGameState(GameState.GS_BETTING) == false)
            return;

        if (GameDefine.IsPlayerMe == false)
            return;


        Msg_BCR_BetButton msgButton = new Msg_BCR_BetButton();
        msgButton.Button = (int)BCR_BETBUTTON.BETBUTTON_DEAL;

        GameNetwork.Send(GameAdlGroupID.GAGID_Baccarat_Multi, (uint)BCR_TagID.couPLAYER_BETBUTTON, msgButton);

        if (useBetControl)
            if (GameDefine.isPlayerMe)
            {
                betControl.BetButton(BCR_BETBUTTON.BETBUTTON_DEAL);
            }

        NextFlowStateReq(gameState);
    }

    public void OnClickRebet()
    {
        if (GameModule.GameMain.CurrentGameState != GameState.GS_BETTING_0)
            return;

        if (GameDefine.IsPlayerMe == false)
            return;


        Msg_BCR_BetButton msgButton = new Msg_BCR_BetButton();
        msgButton.Button = (int)BCR_BETBUTTON.BETBUTTON_REBET;

        GameNetwork.Send(GameAdlGroupID.GAGID_Baccarat_Multi, (uint)BCR_TagID.couPLAYER_BETBUTTON, msgButton);

        if (useBetControl)
            if (GameDefine.isPlayerMe)
            {
                betControl.BetButton(BCR_BETBUTTON.BETBUTTON_REBET);
            }
    }

    public bool IsRebetable()
    {
        if (useBetControl)
            if (GameDefine.isPlayerMe)
            {
                return betControl.GetStates().GetButton(BCR_BETBUTTON.BETBUTTON_REBET);
            }
        return false;
    }

    public void OnClickX2Bet()
    {
        if (GameModule.GameMain.CurrentGameState != GameState.GS_BETTING_0)
            return;

        if (GameDefine.IsPlayerMe == false)
            return;


        Msg_BCR_BetButton msgButton = new Msg_BCR_BetButton();
        msgButton.Button = (int)BCR_BETBUTTON.BETBUTTON_X2;

        GameNetwork.Send(GameAdlGroupID.GAGID_Baccarat_Multi, (uint)BCR_TagID.couPLAYER_BETBUTTON, msgButton);

        if (useBetControl)
            if (GameDefine.isPlayerMe)
            {
                betControl.BetButton(BCR_BETBUTTON.BETBUTTON_X2);
            }
    }


    public void OnClickRebetDouble()
    {
        if (GameModule.GameMain.CurrentGameState != GameState.GS_BETTING_1)
            return;

        if (GameDefine.IsPlayerMe == false)
            return;

        Msg_BCR_BetButton msgButton = new Msg_BCR_BetButton();
        msgButton.Button = (int)BCR_BETBUTTON.BETBUTTON_DOUBLE;

        GameNetwork.Send(GameAdlGroupID.GAGID_Baccarat_Multi, (uint)BCR_TagID.couPLAYER_BETBUTTON, msgButton);

        if (useBetControl)
            if (GameDefine.isPlayerMe)
            {
                betControl.BetButton(BCR_BETBUTTON.BETBUTTON_DOUBLE);
            }

    }


    public void OnClickSeatDown(GameObject obj)
    {
        if (obj == null)        return;

        bool isSit = false;
        int mySeatIndex = FindPlayerSeatIndex(GameDefine.MyUSN);
        if (mySeatIndex != -1)
        {
            isSit = true;
        }

        if (isSit)
        {
            return;
        }

        long myMoney = GameDefine.MyMoney;
        bool isNotEnoughMoney = (myMoney <= 0 || myMoney < GameDataMan.Instance.Rule_MinBetMoney());

        if (isNotEnoughMoney)
        {
            return;
        }
        GameSeat seat = obj.GetComponent<GameSeat>();
        int seatIndex = seat.GetSeatIndex();


        // All seats are disabled before the request is sent, and seatRoot may re-enable them on
        // its own. If the server refuses, OnSitDownReject makes every seat sittable again.
        if (seatRoot != null)
        {
            seatRoot.AllSeatDisable();
            if (seatRoot.UseAutoEnable)
            {
                seatRoot.AutoEnable();
            }
        }

        {
            GameNetwork.Send(GameAdlGroupID.GAGID_Room, (uint)RoomTagID.couJoinPlayer, seatIndex);
            GameTutorial.Instance.SetMessage(GameTutorial.Stage.FullPlayers, GameTutorial.SetType.HIDE);
        }
    }

    public void OnInviteFriends(List<int> list)
    {
        if (list == null)
            return;
    }
    /// <summary>
    /// Standing up is sent as an exit of type RESERVE_OBSERVE, and only a seated player can do it.
    /// </summary>
    public void OnClickStandUp()
    {
        if (GameDefine.IsPlayerMe == false)
            return;
        OnClickExitGame(Lordedor.Protocol.Room.EXIT_TYPE.RESERVE_OBSERVE);
    }
    /// <summary>
    /// Sends the random-empty-seat constant in place of a seat index. None of the seat or money
    /// checks in OnClickSeatDown are made here.
    /// </summary>
    public void OnClickRandomSit()
    {
        int seatIndex = Lordedor.Protocol.Room.Constants.SitDown_EmptyRandom;
        GameNetwork.Send(GameAdlGroupID.GAGID_Room, (uint)RoomTagID.couJoinPlayer, seatIndex);
    }
    //==================================================
    //Dynamic Change Function

    public void OnAssignPlayerBetting(Dictionary<int, BACCARAT.PLAYERBETTING> playerBetting)
    {
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnAssignPlayerBetting", playerBetting);
    }
    public void OnAddPlayerBetting(BACCARAT.PLAYERBETTING data)
    {
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnAddPlayerBetting", data);
    }
    public void OnUpdatePlayerBetting(BACCARAT.PLAYERBETTING data)
    {
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnUpdatePlayerBetting", data);
    }
    public void OnRemovePlayerBetting(int usn)
    {
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRemovePlayerBetting", usn);
    }
    public void OnClearPlayerBetting()
    {
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnClearPlayerBetting", null);
    }

    /// <summary>
    /// Picks my own profile popup or the shared one, and moves it to the clicked seat's UI position
    /// before the base handler runs. A seat with no player object leaves both popups where they
    /// were.
    /// </summary>
    public override void OnClickPlayer(int seat)
    {
        GameProfilePopup clickedGameProfilePopup = null;
        GamePlayer clickedPlayer = GetPlayer(seat);

        if (clickedPlayer != null)
        {
            if (clickedPlayer.IsMe())
            {
                clickedGameProfilePopup = myGameProfilePopup;
            }
            else
            {
                clickedGameProfilePopup = gameProfilePopup;
            }
        }

        if (clickedGameProfilePopup != null)
        {
            clickedGameProfilePopup.SetPosition(playerUIRoot.GetPlayerUI(seat).transform.localPosition);
        }

        base.OnClickPlayer(seat);
    }


    #endregion Event


    /// <summary>
    /// Lights the winner effects for an outcome. The five main effects are switched off first; the
    /// two _LOSE effects are switched off only in OnLeaveResult. Winner 0 lights PLAYER, 3 lights
    /// BANKER and 2 lights TIE. A pair on the winning side lights its normal effect, and any other
    /// pair lights its _LOSE effect. Other winner values light nothing but are still passed to
    /// listeners.
    /// </summary>
    public void ShowResult(BACCARAT.OUTCOMEBACCARAT data)
    {
        if (winner_effect.Length < (int)RESULT_EFFECT.RESULT_MAX)
            return;

        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_PLAYER], false);
        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_PLAYERPAIR], false);
        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_TIE], false);
        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_BANKER], false);
        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_BANKERPAIR], false);

        // 플레이어가 이긴 경우
        if (data.winner == 0)
        {
            CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_PLAYER], true);
            if (data.isPlayerPair == true)
            {
                CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_PLAYERPAIR], true);
            }

            if (data.isBankerPair == true)
            {
                CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_BANKERPAIR_LOSE], true);
            }
        }

        // 뱅커가 이긴 경우
        else if (data.winner == 3)
        {
            CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_BANKER], true);
            if (data.isPlayerPair == true)
            {
                CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_PLAYERPAIR_LOSE], true);
            }

            if (data.isBankerPair == true)
            {
                CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_BANKERPAIR], true);
            }
        }

        // 무우
        else if (data.winner == 2)
        {
            CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_TIE], true);

            if (data.isPlayerPair == true)
            {
                CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_PLAYERPAIR_LOSE], true);
            }

            if (data.isBankerPair == true)
            {
                CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_BANKERPAIR_LOSE], true);
            }
        }
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("ShowResult", data);
    }

    void PlayBGM()
    {
        // The music player is kept in a static on BaccaratSound. The first call creates it, and
        // later calls only resume it when it is stopped, so joining again does not start a second
        // track.
        if (BaccaratSound.BgmPlayer == null)
        {
            BaccaratSound.BgmPlayer = SoundSystem.Instance.PlayBGM(BaccaratSound.Around_room);
        }
        else if (BaccaratSound.BgmPlayer.isPlaying == false)
        {
            BaccaratSound.BgmPlayer.Play();
        }
    }
    void StopBGM()
    {
        if (BaccaratSound.BgmPlayer != null)
        {
            SoundSystem.Instance.StopBGM(BaccaratSound.BgmPlayer);
        }
    }


    public void AddChips(int usn, long money)
    {
        BaccaratPlayer player = FindPlayer(usn) as BaccaratPlayer;
        if (player == null)
            return;
    }

    /// <summary>
    /// After tutorial step 1 or 3, a user who came by invitation (InviterUSN above 0) asks to join
    /// the first seat, counting up from 0, whose player object exists but is not valid. At most one
    /// join request is sent.
    /// </summary>
    public void OnHideGameTutorial(int step)
    {
        switch (step)
        {
            case 1:
            case 3:

                if (GameDefine.MyInfo != null)
                {
                    if (GameDefine.MyInfo.InviterUSN > 0)
                    {
                        for (int i = 0; i < constMaxPlayer; i++)
                        {
                            GamePlayer player = GetPlayer(i);
                            if (player != null)
                            {
                                if (!player.IsValid())
                                {
                                    GameNetwork.Send(GameAdlGroupID.GAGID_Room, (uint)RoomTagID.couJoinPlayer, i);
                                    break;
                                }
                            }
                        }
                    }
                }


                break;
        }
    }

    public override bool OnKeyUpEscape1()
    {
        // The scoreboard gets the escape key first. The base handler runs only if the scoreboard
        // did not consume it.
        if (scoreboard != null)
        {
            if (scoreboard.OnKeyUpEscape())
            {
                return true;
            }
        }

        return base.OnKeyUpEscape1();
    }

    public override bool OnKeyUpEscape2()
    {

        return base.OnKeyUpEscape2();
    }

    /// <summary>
    /// A command longer than /cut that begins with /cut sends the number that follows as the
    /// cut-card test setting. Remove drops the prefix plus one more character, so "/cut 12" sends
    /// 12. Text that does not parse sends nothing and also skips the base handler. "/cut" alone,
    /// and any other command, goes straight to the base handler.
    /// </summary>
    public override void OnAdminCommand(string command)
    {
        if (command.Length > @"/cut".Length)
        {
            if (command.Substring(0, @"/cut".Length) == @"/cut")
            {
                int result = -1;

                if (!int.TryParse(command.Remove(0, @"/cut".Length + 1), out result))
                    return;

                GameNetwork.Send(GameAdlGroupID.GAGID_Test, (uint)TestTagID.couAdminSettingCutCard, result);

                GameChat.AddInfoMessage("[FF0000]" + "CutCard Setting..." + "[-]");
            }
        }

        base.OnAdminCommand(command);
    }


    public override void OnSitDownReject()
    {
        // After the server refuses a seat, every seat is made sittable again, undoing the
        // disabling done in OnClickSeatDown.
        base.OnSitDownReject();
        seatRoot.AllSeatToSit();
    }

    public bool IsDealable()
    {
        return betControl.IsDealable();
    }

    public bool IsBetDone(BCR_BETROUND betRound)
    {
        return betControl.IsDone(betRound);
    }

	public override void OnRcvOccurExtMoneyNtf(Lordedor.Protocol.Room.Msg_OccurExtMoney msg)	{
		base.OnRcvOccurExtMoneyNtf(msg);

		// When the base handler leaves a positive amount in moneyExceededByLimitMoney, a floating
		// banner shows that amount. The banner's tail points down at my player UI, and the banner
		// is raised 66 on y.
		if(DataPool.ClientInfo.Instance.moneyExceededByLimitMoney > 0) {
			GamePlayer me = FindPlayer(GameDefine.MyUSN);
			UnityEngine.Vector3 headerWorldPos = NGUITools.GetWorldPosition(me.GetUI().gameObject);
			headerWorldPos.y += 66f;

			PopupTools.CreateFloatingBannerPopup(SettingSystem.Instance.Localize("Game.MoneyExceed.Title"),
				string.Format(SettingSystem.Instance.Localize("Game.MoneyExceed.Body"), CommonTools.MoneyFormatKorean(DataPool.ClientInfo.Instance.moneyExceededByLimitMoney, 2, true)),
				PopupFloatingBanner.TailFlag.DOWN, headerWorldPos, 2.5f);
		}
	}

    /// <summary>
    /// Chat is open only to me, and only with a pooled betting entry whose total is above 0 and a
    /// first bet round that bet control reports as done. Watchers, and players who have not bet,
    /// cannot chat.
    /// </summary>
    public override bool IsEnableChat()
    {
        if (NmSingletonMono<BaccaratDataPool>.Instance.PlayerBetting.ContainsKey(GameDefine.MyUSN))
        {
            BACCARAT.PLAYERBETTING pbs = NmSingletonMono<BaccaratDataPool>.Instance.PlayerBetting[GameDefine.MyUSN];
            return (pbs.betting.Total() > 0) && betControl.IsDone(BCR_BETROUND.BETROUND_MIN);
        }

        return false;
    }

    public override void OnRcvMsg(GameAdlGroupID groupID, uint tagID, MemoryStream stream)
    {
        // Only messages in the baccarat group go through the serial RcvGameMsg queue. Every other
        // group is handled at once by the base class.
        if (groupID == GameAdlGroupID.GAGID_Baccarat_Multi)
        {
            // GameModule disposes the stream when this call returns, and a message queued behind
            // a running one is read later: it reads its own copy.
            MemoryStream copy = new MemoryStream(stream.ToArray());
            // Copying the position makes the copy resume where the caller had read up to, not at
            // the start of the buffer.
            copy.Position = stream.Position;
            StartCoroutine(RcvGameMsg(tagID, copy));
        }
        else
        {
            base.OnRcvMsg(groupID, tagID, stream);
        }
    }

    /// <summary>
    /// Handles one baccarat message at a time. A message that arrives while runningJob is set
    /// flushes the JOB manager and checks again each frame; once the flag is clear, it takes the
    /// flag, runs its handler and releases the flag. The deal-card and result handlers are awaited,
    /// so the flag stays set through their waits. A snapshot or reconnect info first releases all
    /// pending jobs, and then restores state.
    /// </summary>
    IEnumerator RcvGameMsg(uint tagID, MemoryStream stream) 	{
        while (JOB.Manager.Instance.runningJob)
        {
            JOB.Manager.Instance.Flush();
            yield return null;
        }
        JOB.Manager.Instance.runningJob = true;

		switch ((BCR_TagID)tagID) {
			case BCR_TagID.couPLAYER_SNAPSHOT:
				JOB.Manager.Instance.ReleaseAllJob();
				OnRcvSnapShot(stream);
				break;

            case BCR_TagID.couBCRInfo:
                JOB.Manager.Instance.ReleaseAllJob();
                OnRcvReconnectGameInfo(stream);
                break;

            case BCR_TagID.couBCR_SHUFFLE:
                OnRcvShuffle(stream);
                break;

			case BCR_TagID.couPLAYER_BETROUND:
				OnRcvBetRound(stream);
				break;

            case BCR_TagID.couPLAYER_BETBUTTON:
                OnRcvBetButton(stream);
                break;

			case BCR_TagID.couPLAYER_BETAMOUNT:
				OnRcvBetAmountNtf(stream);
				break;

            case BCR_TagID.couPLAYER_BETAMOUNTADJUST:
                OnRcvBetAmountAdjustNtf(stream);
                break;

			case BCR_TagID.couDEALER_DEALCARD:
				yield return StartCoroutine(OnRcvDealCard(stream));
				break;

			case BCR_TagID.couDEALER_DEALHIDDENS:
				OnRcvDealHiddens(stream);
				break;

			case BCR_TagID.couRESULT:
				yield return StartCoroutine(OnRcvResultNtf(stream));
				break;

			case BCR_TagID.couPLAYER_BETERROR:
				OnRcvBetError(stream);
				break;

			case BCR_TagID.couDEALER_ACTION:
				OnRcvDealerAction(stream);
				break;

			case BCR_TagID.couDEALER_GUIDE:
				OnRcvDealerGuide(stream);
				break;

            case BCR_TagID.couPLAYER_STANDUP:
                OnRcvStandUpNtf(stream);
                break;

            case BCR_TagID.couBCR_STATES:
                OnRcvStates(stream);
                break;

            case BCR_TagID.couPLAYER_STATESAMOUNTADJUST:
                OnRcvBetStatesAdjustNtf(stream);
                break;

            case BCR_TagID.couPLAYER_TABLESTUFF:
                OnRcvTableStuff(stream);
                break;

            case BCR_TagID.couPLAYER_TABLESTUFFNTF:
                OnRcvTableStuffNtf(stream);
                break;

            case BCR_TagID.couPLAYER_ROUND_COUNT:
                OnRcvRoundCount(stream);
                break;

		}

        JOB.Manager.Instance.runningJob = false;
    }

    /// <summary>
    /// Rebuilds the table from a full snapshot. A null player list ends the call before anything
    /// changes. The pool's betting dictionary is replaced as a whole, not merged, and each USN may
    /// appear only once, since Dictionary.Add throws on a repeat. The scoreboard is then assigned
    /// from the outcome log and stats, and bet control is set up from the same message.
    /// </summary>
    void OnRcvSnapShot(MemoryStream stream)
    {
        Msg_BCR_GameSnapShot msg = new Msg_BCR_GameSnapShot();
        GameNetwork.Load(msg, stream);

        if (msg.PlayerSnapShots == null)
            return;

        Dictionary<int, BACCARAT.PLAYERBETTING> tmpBetting = new Dictionary<int, BACCARAT.PLAYERBETTING>();

        BCR_PlayerSnapShot temp = null;
        for (int i = 0; i < msg.PlayerSnapShots.Count; ++i)
        {
            temp = msg.PlayerSnapShots[i];
            BACCARAT.PLAYERBETTING playerBetting = new BACCARAT.PLAYERBETTING(temp.USN, temp.Betting);

            tmpBetting.Add(playerBetting.USN, playerBetting);
        }

        NmSingletonMono<BaccaratDataPool>.Instance.PlayerBetting = tmpBetting;

        // OUCOME LOG
        List<BACCARAT.OUTCOMEBACCARAT> stats = new List<BACCARAT.OUTCOMEBACCARAT>();
        for (int i = msg.Outcomes.Count, k = 0; k < i; ++k)
        {
            BACCARAT.OUTCOMEBACCARAT outcomes = new BACCARAT.OUTCOMEBACCARAT(msg.Outcomes[k]);
            stats.Add(outcomes);
        }

        BACCARAT.SCOREBOARDSTATS scoreStats = new BACCARAT.SCOREBOARDSTATS(msg.Stats);
        NmSingletonMono<BaccaratDataPool>.Instance.AssignScoreBoard(stats, scoreStats);
        InitBetControl(msg);

        if (!GameDefine.isPlayerMe)
        {
            if (msg.PlayerSnapShots.Count >= 7)
            {
                GameTutorial.Instance.SetMessage(GameTutorial.Stage.FullPlayers, 0);
            }
        }

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvSnapShot", msg);
    }

    /// <summary>
    /// Does not read the stream. It invalidates the table and, when the reconnect lands in a
    /// result, shuffle or deal state, requests GS_CHOICE_BREAK; other states are left as they are.
    /// </summary>
    void OnRcvReconnectGameInfo(MemoryStream stream)
    {
        Invalidate();

        switch (gameState)
        {
            case GameState.GS_RESULT_CARDOPEN:
            case GameState.GS_RESULT:

            case GameState.GS_SHUFFLE:
            case GameState.GS_DEALCARD_HIDDEN_FIRST:
            case GameState.GS_DEALCARD_HIDDEN_LAST:
            case GameState.GS_DEALCARD_OPEN:
                NextFlowStateReq(GameState.GS_CHOICE_BREAK);    /// GS_CHOICE_BREAK 로 넘어가서 제자리에서 CHOICE_BREAK 로 넘깁니다. 
                break;

            default:
                break;
        }
    }

    void InitBetControl(object param)
    {
        Msg_BCR_GameSnapShot msg = param as Msg_BCR_GameSnapShot;
        if (msg == null)
            return;

        long maxBet = 0;
        long minBet = 0;
        Lordedor.Protocol.Room.EntryInfo entry = GameDataMan.Instance.GetEntryInfo();
        if (entry != null)
        {
            maxBet = entry.MaxBet;
            minBet = entry.MinBet;
        }

        BACCARAT.BETAMOUNT betAmount = new BACCARAT.BETAMOUNT();
        BCR_PlayerSnapShot player = null;
        for (int i = 0; i < msg.PlayerSnapShots.Count; ++i)
        {
            player = msg.PlayerSnapShots[i];

            if (player != null)
            {
                if (player.USN == GameDefine.MyUSN)
                {
                    betAmount.Set(player.Betting);
                    break;
                }
            }
        }

        m_Prev1.amount.Set(msg.Prev1);
        m_Prev2.amount.Set(msg.Prev2);
        m_Curr1.amount.Set(msg.Curr1);
        m_Curr2.amount.Set(msg.Curr2);

        if (useBetControl)
        {
            betControl.Init(minBet, maxBet, betAmount, m_Prev1, m_Prev2, m_Curr1, m_Curr2, OnBetControlGetMoney, OnBetControlSetMoney, OnBetControlNotifyError, OnBetControlNotifyStates, OnBetControlNotifyAmount);

            if (GameDefine.isPlayerMe)
            {
                GameState myState = GameModule.GameMain.CurrentGameState;

                if (myState == GameState.GS_BETTING_0)
                {
                    betControl.Start(GameDefine.MyUSN, BCR_BETROUND.BETROUND_MIN, true);
                }
                else if (myState == GameState.GS_BETTING_1)
                {
                    if (betAmount.Total() > 0)
                    {
                        betControl.Start(GameDefine.MyUSN, BCR_BETROUND.BETROUND_SECOND, true);
                    }
                }

				// My current seat money replaces bet control's money only when my player object
				// exists. Snapshot states are raised only when the message carries them.
				BaccaratPlayer mePlayer = FindPlayer(GameDefine.MyUSN) as BaccaratPlayer;

				if(mePlayer != null) {
					betControl.m_Amount.Money = mePlayer.Money;
				}

                if (msg.__isset.states)
                {
                    NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvStates", msg.States);
                }
            }
        }

    }

    #region BaccaratBetControl Callback
    /// <summary>
    /// The money that bet control reads and writes is my seated player's Money. With no such
    /// player, the getter returns 0 and the setter does nothing.
    /// </summary>
    long OnBetControlGetMoney()
    {
        long ret = 0;
        GamePlayer player = FindPlayer(GameDefine.MyUSN);
        if (player != null)
        {
            ret = player.Money;
        }
        return ret;
    }
    void OnBetControlSetMoney(long value)
    {
        GamePlayer player = FindPlayer(GameDefine.MyUSN);
        if (player != null)
        {
            player.Money = value;
        }

    }
    /// <summary>
    /// Errors and states built by bet control are marked Remote false and raised under the same
    /// event names that the server handlers use. With bet control on, OnRcvBetError and OnRcvStates
    /// drop the server's Remote copies.
    /// </summary>
    void OnBetControlNotifyError(Msg_BCR_BetErrorNtf value)
    {
        value.Remote = false;
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvBetError", value);

    }
    void OnBetControlNotifyStates(BACCARAT.STATES value)
    {
        Msg_BCR_States msg = BACCARAT.STATES.GetADLMsg(value);
        msg.Remote = false;
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvStates", msg);
    }
    /// <summary>
    /// Applies my locally computed amount the way a server notice would: first the pooled betting,
    /// then the seat money and chip table, then the OnRcvBetAmountNtf event. The money and chip
    /// updates are skipped when the USN has no player.
    /// </summary>
    void OnBetControlNotifyAmount(Msg_BCR_BetAmountNtf value)
    {
        if (value == null)
            return;

        value.Remote = false;
        BACCARAT.BETAMOUNT amount = new BACCARAT.BETAMOUNT(value.BetAmount);

        amount.Set(value.BetAmount);
        UpdateBetting(value.USN, value.BetAmount);

        GamePlayer p = FindPlayer(value.USN);
        if (p != null)
        {
            p.Money = value.Money;
            bettingChip.UpdateBetChipTable();
        }

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvBetAmountNtf", value);
    }
    #endregion BaccaratBetControl Callback


    private void OnRcvBetButton(MemoryStream stream)
    {
        Msg_BCR_BetButton msg = new Msg_BCR_BetButton();
        GameNetwork.Load(msg, stream);

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvBetButton", msg);
    }

    private void OnRcvBetRound(MemoryStream stream)
    {
        Msg_BCR_BetRound msg = new Msg_BCR_BetRound();
        GameNetwork.Load(msg, stream);

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvBetRound", msg);
    }

    /// <summary>
    /// A shuffle empties the pool's scoreboard before listeners hear of it.
    /// </summary>
    private void OnRcvShuffle(MemoryStream stream)
    {
        Msg_BCR_Shuffle msg = new Msg_BCR_Shuffle();
        GameNetwork.Load(msg, stream);

        //스코어보드 초기화
        NmSingletonMono<BaccaratDataPool>.Instance.RemoveAllScoreBoard();

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvShuffle", msg);
    }

    /// <summary>
    /// Replaces a seated player's pooled betting with a new entry built from the message amount. An
    /// amount with both Player and Banker above 0 is not applied, and a USN with no seat is
    /// ignored.
    /// </summary>
    void UpdateBetting(int usn, Msg_BCR_BetAmount betting)
    {
        if (betting.Player > 0 && betting.Banker > 0)
            return;

        int seatIndex = FindPlayerSeatIndex(usn);
        if (seatIndex == -1)
            return;

        BACCARAT.BETAMOUNT update = new BACCARAT.BETAMOUNT(betting);

        BACCARAT.PLAYERBETTING betInfo = new BACCARAT.PLAYERBETTING();
        betInfo.USN = usn;
        betInfo.betting = update;

        NmSingletonMono<BaccaratDataPool>.Instance.UpdatePlayerBetting(betInfo);

    }

    /// <summary>
    /// With bet control on, the server's Remote copy of my own amount is dropped, and my seat is
    /// updated through OnBetControlNotifyAmount instead. Every other amount sets the player's
    /// money, when that player exists, and then the pooled betting.
    /// </summary>
    private void OnRcvBetAmountNtf(MemoryStream stream)
    {
        Msg_BCR_BetAmountNtf msg = new Msg_BCR_BetAmountNtf();
        GameNetwork.Load(msg, stream);

        if (NmSingletonMono<BaccaratDataPool>.Instance.useBetControl)
            if (msg.Remote)
                if (msg.USN == GameDefine.MyUSN)
                    return;

        GamePlayer player = FindPlayer(msg.USN);

        if (player != null)
        {
            player.Money = msg.Money;
        }

        UpdateBetting(msg.USN, msg.BetAmount);

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvBetAmountNtf", msg);
    }

    /// <summary>
    /// Unlike OnRcvBetAmountNtf, an adjustment is never filtered and never touches a player's
    /// money; only the pooled betting changes.
    /// </summary>
    private void OnRcvBetAmountAdjustNtf(MemoryStream stream)
    {
        Msg_BCR_BetAmountNtf msg = new Msg_BCR_BetAmountNtf();
        GameNetwork.Load(msg, stream);
        UpdateBetting(msg.USN, msg.BetAmount);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvBetAmountAdjustNtf", msg);
    }

    public void UpdateBettingChips(int usn, BACCARAT.PLAYERBETTING betting)
    {
        string test = betting.betting.ToString();
    }

    /// <summary>
    /// Ticks of the last deal-card or hidden-deal message. OnRcvDealCard reads it to space out
    /// cards that arrive close together.
    /// </summary>
    long lastRcvDealMsgTime;

    IEnumerator OnRcvDealCard(MemoryStream stream)
    {
        Msg_BCR_DealCard msg = new Msg_BCR_DealCard();
        GameNetwork.Load(msg, stream);

        int cardCount = msg.DealCard.Count;

        // DateTime ticks are 100 ns, so this factor gives hundredths of a second. A gap of 0.2 s
        // is 2,000,000 ticks; times 0.00001 that is 20, which is under 30, so this card waits 0.1
        // s before listeners get it. A gap of 0.3 s or more gives no wait.
        float sec = (System.DateTime.Now.Ticks - lastRcvDealMsgTime) * 0.00001f;
        lastRcvDealMsgTime = System.DateTime.Now.Ticks;
        if (sec < 30.0f)
        {
            yield return Manager.Instance.WaitForSeconds(0.1f);
        }

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvDealCard", msg);
    }

    void OnRcvDealHiddens(MemoryStream stream)
    {
        Msg_BCR_DealHiddens msg = new Msg_BCR_DealHiddens();
        GameNetwork.Load(msg, stream);
        // Stamping the time here means a card dealt within 0.3 s after the hidden cards is delayed
        // too.
        lastRcvDealMsgTime = System.DateTime.Now.Ticks;
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvDealHiddens", msg);
    }

    public override void OnUpdateBuyInInfo()
    {
        base.OnUpdateBuyInInfo();

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnUpdateBuyInInfo", null);
    }

    /// <summary>
    /// Handles the end of a hand in a fixed order: scoreboard, chat, player data and my missions,
    /// the result event and sound, winner effects, a wait of resultTime, VIP updates, and finally
    /// the request to move on from GS_RESULT. RcvGameMsg awaits this coroutine, so no other
    /// baccarat message is handled until it ends.
    /// </summary>
    IEnumerator OnRcvResultNtf(MemoryStream stream)
    {
        Msg_BCR_Result msg = new Msg_BCR_Result();
        bool ret = GameNetwork.Load(msg, stream);

        BACCARAT.OUTCOMEBACCARAT baccartOutcome = new BACCARAT.OUTCOMEBACCARAT(msg.Outcome);

        // The outcome is always appended first. If the message also carries the full log and
        // stats, and those stats differ from the pool's, the board is replaced by the server's log
        // and a stats request with no body is sent.
        NmSingletonMono<BaccaratDataPool>.Instance.AddScoreBoard(baccartOutcome);

        if (msg.__isset.outcomes && msg.__isset.stats)
        {
            BACCARAT.SCOREBOARDSTATS stats = new BACCARAT.SCOREBOARDSTATS(msg.Stats);

            if (NmSingletonMono<BaccaratDataPool>.Instance.IsEqualsStats(stats) == false)
            {
                List<BACCARAT.OUTCOMEBACCARAT> stats2 = new List<BACCARAT.OUTCOMEBACCARAT>();
                foreach (var item in msg.Outcomes)
                {
                    stats2.Add(new BACCARAT.OUTCOMEBACCARAT(item));
                }

                NmSingletonMono<BaccaratDataPool>.Instance.AssignScoreBoard(stats2, stats);

                // 통계중 누구가 다르다.
                GameNetwork.Send(GameAdlGroupID.GAGID_Baccarat_Multi, (uint)BCR_TagID.couPLAYER_STATS);
            }
        }

        AddChatResultMessage(msg);

        int len = msg.Results.Count;
        BCR_PlayerResult pResult = null;
        for (int i = 0; i < len; ++i)
        {
            pResult = msg.Results[i];

            GamePlayer player = GameModule.GameMain.FindPlayer(pResult.USN);

            if (player == null)
                continue;

            int usn = player.GetUSN();
            if (usn == 0)
                continue;

            long total = 0;

            // Every listed player who is found and has a nonzero USN takes the PlayerInfo carried
            // in the result.
            player.PI = pResult.PlayerInfo;

            total = 0;

            // For me only, mission progress is recorded: PlayCount always; Tie, PlayerPair or
            // BankerPair for each of those zones that paid; and Win when the net is positive.
            // Example: a Collect of 1000 on Player and a Payoff of 11000 on Tie give a net of
            // 10000, so the list is PlayCount, Tie, Win.
            if (usn == GameDefine.MyUSN)
            {
                List<GameMission.Type> missionList = new List<GameMission.Type>();
                missionList.Add(GameMission.Type.PlayCount);

                int settlementCount = pResult.Settlement.Settlements.Count;
                long collect = 0;
                long payoff = 0;
                for (int j = 0; j < settlementCount; ++j)
                {
                    collect = pResult.Settlement.Settlements[j].Collect;
                    payoff = pResult.Settlement.Settlements[j].Payoff;

                    if (collect > 0)
                    {
                        total -= collect;
                    }
                    total += payoff;

                    if (payoff > 0)
                    {
                        switch ((BCR_ZONE)pResult.Settlement.Settlements[j].Zone)
                        {
                            case BCR_ZONE.ZONE_TIE:
                                missionList.Add(GameMission.Type.Tie);
                                break;

                            case BCR_ZONE.ZONE_PLAYERPAIR:
                                missionList.Add(GameMission.Type.PlayerPair);
                                break;

                            case BCR_ZONE.ZONE_BANKERPAIR:
                                missionList.Add(GameMission.Type.BankerPair);
                                break;
                        }
                    }
                }

                if (total > 0)
                {
                    missionList.Add(GameMission.Type.Win);
                }

                GameMission.Instance.UpdateGameMission(missionList);
            }

        }

        // Listeners get the message before the win sound and effects start. Winner 1 plays the
        // pair sound, a code that the chat text and ShowResult do not handle.
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvResultNtf", msg);

        ////얼먹얼먹오픈효과음재생
        if (msg.Outcome.Winner == 0)  //플레이어승
        {
            SoundSystem.Instance.PlaySound(BaccaratSound.WinPlayer);
        }
        else if (msg.Outcome.Winner == 3)  //뱅커승
        {
            SoundSystem.Instance.PlaySound(BaccaratSound.WinBanker);
        }
        else if (msg.Outcome.Winner == 2)  //무
        {
            SoundSystem.Instance.PlaySound(BaccaratSound.WinTie);
        }
        else if (msg.Outcome.Winner == 1)  //페어
        {
            SoundSystem.Instance.PlaySound(BaccaratSound.WinPair);
        }



        //// 이벤트창 띄우기
        // 실행시 잠깐딜레이줘서 이벤트를 보여지게 서정함.
        ShowResult(baccartOutcome);
        // The wait runs inside the message queue, so the effects stay up for the full resultTime
        // before anything else is processed.
        yield return Manager.Instance.WaitForSeconds(resultTime);


        // VIP 랭크
        for (int i = 0; i < len; ++i)
        {
            pResult = msg.Results[i];

            GamePlayer player = FindPlayer(pResult.USN);
            if (player != null)
            {
                player.UpdateVIPIcon();
            }

            if (pResult.USN == GameDefine.MyUSN)
            {
                PopupTools.CreateVIPPopup(pResult.PlayerInfo.GameUserInfo.VipInfo);
            }
        }


        // The state after GS_RESULT is requested only after the wait and the VIP updates are done.
        NextFlowStateReq(GameState.GS_RESULT);
    }

    /// <summary>
    /// With bet control on, a Remote notice that lists at least one error is dropped. An empty
    /// list, or any notice while bet control is off, reaches listeners.
    /// </summary>
    void OnRcvBetError(MemoryStream stream)
    {
        Msg_BCR_BetErrorNtf msg = new Msg_BCR_BetErrorNtf();
        GameNetwork.Load(msg, stream);

        int len = msg.BetErrors.Count;
        for (int i = 0; i < len; ++i)
        {
            if (NmSingletonMono<BaccaratDataPool>.Instance.useBetControl)
            {
                if (msg.Remote)
                    return;
            }
        }
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvBetError", msg);
    }

    void OnRcvDealerAction(MemoryStream stream)
    {
        Msg_BCR_DealerAction msg = new Msg_BCR_DealerAction();
        GameNetwork.Load(msg, stream);

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvDealerAction", msg);
    }

    void OnRcvDealerGuide(MemoryStream stream)
    {
        Msg_BCR_DealerGuide msg = new Msg_BCR_DealerGuide();
        GameNetwork.Load(msg, stream);

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvDealerGuide", msg);
    }

    void OnRcvStandUpNtf(MemoryStream stream)
    {
        Msg_BCR_StandUp msg = new Msg_BCR_StandUp();
        GameNetwork.Load(msg, stream);

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvStandUpNtf", msg);
    }

    void OnRcvStates(MemoryStream stream)
    {
        Msg_BCR_States msg = new Msg_BCR_States();
        GameNetwork.Load(msg, stream);

        // With bet control on, Remote states are dropped, and the local copies come from
        // OnBetControlNotifyStates. State adjustments in OnRcvBetStatesAdjustNtf always pass
        // through.
        if (NmSingletonMono<BaccaratDataPool>.Instance.useBetControl)
            if (msg.Remote)
                return;

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvStates", msg);
    }


    void OnRcvBetStatesAdjustNtf(MemoryStream stream)
    {
        Msg_BCR_States msg = new Msg_BCR_States();
        GameNetwork.Load(msg, stream);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvBetStatesAdjustNtf", msg);
    }

    void OnRcvTableStuff(MemoryStream stream)
    {
        Msg_BCR_TableStuff msg = new Msg_BCR_TableStuff();
        GameNetwork.Load(msg, stream);

        // The stuffs offered to me after a win; an empty offer closes the choice.
        BaccaratPlayer me = FindPlayer(GameDefine.MyUSN) as BaccaratPlayer;
        if (me != null)
        {
            // A null stuff list is passed on as an empty one.
            me.ShowTableStuffChoice(msg.Stuff ?? new List<BCR_TableStuffElem>());
        }

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvTableStuff", msg);
    }

    void OnRcvTableStuffNtf(MemoryStream stream)
    {
        Msg_BCR_TableStuffNtf msg = new Msg_BCR_TableStuffNtf();
        GameNetwork.Load(msg, stream);

        // The stuff a player bought is thrown onto that player's place.
        BaccaratPlayer player = FindPlayer(msg.USN) as BaccaratPlayer;
        if (player != null)
        {
            player.ThrowTableStuff((BCR_TABLE_STUFF)msg.Stuff, player.GetTableStuffReceivePos());
        }

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvTableStuffNtf", msg);
    }

    void OnRcvRoundCount(MemoryStream stream)
    {
        // The round count is read as a bare int, not as a message object.
        int result = GameNetwork.GetData(stream);
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnRcvRoundCount", result);
    }

    
    /// <summary>
    /// Runs after the base handler and dispatches on gameState. Entering GS_RESULT starts a JOB
    /// manager job instead of running inline.
    /// </summary>
    protected override void OnEnterGameState(int data1, int data2, bool isOnJoin)
    {
        base.OnEnterGameState(data1, data2, isOnJoin);

        switch (gameState)
        {
            case GameState.GS_START:
                OnEnterStart();
                break;

            case GameState.GS_OPENNING:
                OnEnterOpenning();
                break;

            case GameState.GS_BETTING_0:
                OnEnterBetting0();
                break;

            case GameState.GS_BETTING_1:
                OnEnterBetting1();
                break;

            case GameState.GS_BETTING_0_RTT:
                OnEnterBetting0RTT();
                break;

            case GameState.GS_BETTING_1_RTT:
                OnEnterBetting1RTT();
                break;

            case GameState.GS_BETTING_ABORT:
                OnEnterBettingAbort();
                break;

            case GameState.GS_DEALCARD_START:
                OnEnterDealCardStart();
                break;

            case GameState.GS_RESULT_CARDOPEN:
                OnEnterResultCardOpen();
                break;

            case GameState.GS_RESULT:
                JOB.Manager.Instance.StartJob(OnEnterResult(isOnJoin));
                break;

            case GameState.GS_WAIT_GAMECLEAR:
                OnEnterWaitGameClear();
                break;


            case GameState.GS_WAIT_CANNOTPLAY:
                OnEnterWaitCannotPlay();
                break;
        }

    }


    /// <summary>
    /// Runs after the base handler and dispatches on gameState, not on nextGameState. The four
    /// betting-leave cases run as JOB manager jobs; the rest run inline.
    /// </summary>
    protected override void OnLeaveGameState(GameState nextGameState)
    {
        base.OnLeaveGameState(nextGameState);

        switch (gameState)
        {
            case GameState.GS_BETTING:
                JOB.Manager.Instance.StartJob(OnLeaveBetting());
                break;

            case GameState.GS_BETTING_LAST:
                JOB.Manager.Instance.StartJob(OnLeaveBetting());
                break;

            case GameState.GS_BETTING_BREAK:
                OnLeaveBettingBreak();
                break;

            case GameState.GS_BETTING_0:
                JOB.Manager.Instance.StartJob(OnLeaveBetting0());
                break;

            case GameState.GS_BETTING_1:
                JOB.Manager.Instance.StartJob(OnLeaveBetting1());
                break;

            case GameState.GS_BETTING_0_RTT:
                OnLeaveBetting0RTT();
                break;

            case GameState.GS_BETTING_1_RTT:
                OnLeaveBetting1RTT();
                break;

            case GameState.GS_DEALCARD_START:
                OnLeaveDealCardStart();
                break;

            case GameState.GS_DEALCARD_HIDDENS:
                OnLeaveDealCardHiddens();
                break;

            case GameState.GS_RESULT_CARDOPEN:
                OnLeaveResultCardOpen();
                break;

            case GameState.GS_RESULT:
                OnLeaveResult();
                break;

            case GameState.GS_WAIT_CANNOTPLAY:
                OnLeaveWaitCannotPlay();
                break;

            case GameState.GS_BCR_TABLESTUFF:
                OnLeaveTableStuff();
                break;
        }

    }

    void OnEnterDealCardStart()
    {
        
    }

    void OnEnterStart()
    {
		///< 테이블에 스타트 한번만 해줌. 이후 Betting때 재설정.
		isOnJoin = false;        

		// Each new game starts with an empty betting pool, and with isOnJoin cleared just above.
		NmSingletonMono<BaccaratDataPool>.Instance.ClearPlayerBetting();

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnEnterStart", null);
    }

    void OnEnterOpenning()
    {
        // The opening event carries stateTime, as both betting-round events do.
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnEnterOpenning", stateTime);
    }

    /// <summary>
    /// Round one begins: my bet control starts with false as its third argument, the sound plays,
    /// and the PMCR chips are refreshed.
    /// </summary>
    void OnEnterBetting0()
    {
        if (useBetControl)
        {
            if (GameDefine.isPlayerMe)
            {
                betControl.Start(GameDefine.MyUSN, BCR_BETROUND.BETROUND_MIN, false);
            }
        }

        SoundSystem.Instance.PlaySound(BaccaratSound.Betting0);

        /// <summary>
        /// 베팅 가능한 칩 PMCR 활성화
        /// </summary>
        bettingChip.UpdateAvailableChipsPMCR();

		NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnEnterBetting0", stateTime);
    }


    void OnEnterBetting1()
    {
        if (useBetControl)
        {
            if (GameDefine.isPlayerMe)
            {
                betControl.Start(GameDefine.MyUSN, BCR_BETROUND.BETROUND_SECOND, false);
            }
        }

        SoundSystem.Instance.PlaySound(BaccaratSound.Betting1);

		NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnEnterBetting1", stateTime);
    }

    void OnEnterBetting0RTT()
    {
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnEnterBetting0RTT", null);
    }

    void OnEnterBetting1RTT()
    {
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnEnterBetting1RTT", null);
    }

    void OnEnterBettingAbort()
    {
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnEnterBettingAbort", null);
    }

    void OnEnterResultCardOpen()
    {

    }


    IEnumerator OnEnterResult(bool isOnJoin)
    {
        yield return null;
    }

    /// <summary>
    /// Mission info is refreshed and my bet control is cleared before listeners hear that the game
    /// is clearing.
    /// </summary>
    void OnEnterWaitGameClear()
    {
        GameMission.Instance.RefreshMissionInfo();

        if (useBetControl)
        {
            if (GameDefine.isPlayerMe)
            {
                betControl.GameClear();
            }
        }

		NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnEnterWaitGameClear", null);
    }

    
    public void OnEnterWaitCannotPlay() {
	}

    void OnLeaveDealCardHiddens()
    {
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnLeaveDealCardHiddens", null);
    }
    void OnLeaveDealCardStart()
    {
        
    }

    
	public void OnLeaveWaitCannotPlay(){
	    
	}

    /// <summary>
    /// Switches off all seven effects, including the _LOSE ones that ShowResult leaves alone, and
    /// clears the pool for the next hand. If winner_effect is shorter than RESULT_MAX, it returns
    /// early, and neither the pool clear nor the event happens.
    /// </summary>
    void OnLeaveResult()
    {
        if (winner_effect.Length < (int)RESULT_EFFECT.RESULT_MAX)
            return;

        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_PLAYERPAIR], false);
        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_PLAYER], false);
        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_TIE], false);
        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_BANKER], false);
        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_BANKERPAIR], false);
        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_PLAYERPAIR_LOSE], false);
        CommonTools.SetActive(winner_effect[(int)RESULT_EFFECT.RESULT_BANKERPAIR_LOSE], false);

        NmSingletonMono<BaccaratDataPool>.Instance.ClearPlayerBetting();
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnLeaveResult", null);
    }

    void OnLeaveResultCardOpen()
    {
    }

    IEnumerator OnLeaveBetting()
    {
        yield return null;
    }


    /// <summary>
    /// Leaving either betting round stops my bet control before listeners are told.
    /// </summary>
    IEnumerator OnLeaveBetting0()
    {
        if (useBetControl)
        {
            if (GameDefine.isPlayerMe)
            {
                betControl.Stop();
            }
        }

        

        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnLeaveBetting0", null);

        yield return null;
    }
    
    IEnumerator OnLeaveBetting1()
    {
        if (useBetControl)
        {
            if (GameDefine.isPlayerMe)
            {
                betControl.Stop();
            }
        }
        
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnLeaveBetting1", null);

        yield return null;
    }

    void OnLeaveBetting0RTT()
    {
        NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnLeaveBetting0RTT", null);
    }

    void OnLeaveBetting1RTT()
    {
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RaiseCallback("OnLeaveBetting1RTT", null);
    }

    void OnLeaveBettingBreak()
    {
    }

    /// <summary>
    /// When the table-stuff state ends, the stuffs are hidden on every seat from 0 to
    /// constMaxPlayer - 1 that has a BaccaratPlayer.
    /// </summary>
    void OnLeaveTableStuff() {
        for (int i = 0; i < constMaxPlayer; i++) {
            BaccaratPlayer player = GetPlayer(i) as BaccaratPlayer;
            if (player != null) {
                player.HideTableStuffs();
            }
        }
    }
}
