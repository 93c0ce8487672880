/*
 * Drives one seat's player panel at the baccarat table: nickname and money colours, the total-bet
 * label and betting notification, the win/loss popup, chat bubble, sit effect, and the table-stuff
 * items a player can pick and throw. Betting data arrives through the callback methods. Each one
 * feeds the same five per-area amounts both to the notification component and to
 * UpdateBettingMoneyLabel, which sums them. The win/loss display switches on getMoney, plays a
 * result clip on it and queues HideGetMoney through JOB.Manager. Table stuffs are offered with
 * ShowTableStuffChoice and clicked to send a request; ThrowTableStuff then flies a copy of one to
 * a target and asks the game to leave the table-stuff state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lordedor.Protocol;
using Lordedor.Protocol.Baccarat;

/// <summary>
/// PlayerUI.
/// </summary>
[ExecuteInEditMode]
public class BaccaratPlayerUI : GamePlayerUI
{
    /// <summary>
    /// ShowHighlight uses these nickname colours: the highlight colour while highlighted, the
    /// normal one otherwise.
    /// </summary>
    [SerializeField]
    Color32 colorNickNormal = Color.white;
    [SerializeField]
    Color32 colorNickHighlight = Color.white;

    /// <summary>
    /// These are the money-label colours for the same swap; the highlight one is the field named
    /// colorMoneyNormalHighlight.
    /// </summary>
    [SerializeField]
    Color32 colorMoneyNormal = Color.white;
    [SerializeField]
    Color32 colorMoneyNormalHighlight = Color.white;
    
    // bet
    [SerializeField]
    BaccaratPlayerBettingNotification bettingNotification; // Notification는 각 플레이어와 ui홈에 존재함.

    [SerializeField]
    UnityEngine.Animation[] bettingNotificationAni;
    public UnityEngine.Animation[] BettingNotificationAni
    {
        get { return bettingNotificationAni; }
    }

    [SerializeField]
    GameObject bettingMoney; // 유저 총 베팅.
    [SerializeField]
    UILabel labelBettingMoney; // 베팅 금액입니다.

    [SerializeField]
    GameObject highlight;
    [SerializeField]
    GameObject successive; // 연승
    [SerializeField]
    GameObject dealIcon; // 딜러만 출력해주는 아이콘. (빨간색 D)

    [SerializeField]
    GameObject getMoney; // 획득 금액.
    [SerializeField]
    UILabel getMoneyLabel; // 예: 130 만
    [SerializeField]
    UISprite getMoneyBG; // ui 뒤에 있는 연출.

    /// <summary>
    /// ShowGetMoney(long) hides the popup after this delay plus the duration below, which is four
    /// seconds with the serialized defaults.
    /// </summary>
    [SerializeField]
    float showGetMoneyDelay = 2;
    [SerializeField]
    float showGetMoneyDuration = 2;

    [SerializeField]
    GameObject wordBubble;
    [SerializeField]
    UILabelEllipsis chattingBubbleLabel0; // 채팅 손말풍선 
    [SerializeField]
    UILabelEllipsis chattingBubbleLabel1; // 채팅 손말풍선 

    [SerializeField]
    GameObject sitEffect; // 착석 이펙트.
    [SerializeField]
    AnimationClip aniSitEffect; //착석 이펙트 에니메이션.
    [SerializeField]
    AnimationClip aniSitEffectMe; //착석 이펙트 에니메이션(Me).

    [SerializeField]
    GameObject goAvatarEffect; //아바타 이펙트

    // nickname
    [SerializeField]
    UILabel nickname;
    [SerializeField]
    AnimationClip aniResultPlus; // 게임결과 애니메이션. 승리
    [SerializeField]
    AnimationClip aniResultPlusMe;// 게임결과 애니메이션. 승리 Me
    [SerializeField]
    AnimationClip aniResultMinus;// 게임결과 애니메이션. 패배

    //----------------------
    // bet
    [SerializeField]
    BCR_TableStuff[] tableStuffs; // 추천 베팅용 테이블 스턴프
    /// <summary>
    /// ShowTableStuffChoice fills these slots in order, one per matching item it shows; they are
    /// assigned as each item's local position.
    /// </summary>
    [SerializeField]
    Vector3[] tableStuffPos = new Vector3[2]; // 추천 베팅표시위치

    [SerializeField]
    GameObject tableStuffThrow;
    [SerializeField]
    GameObject tableStuffReceive;

    /// <summary>
    /// The throw waits this move time plus tableStuffThrowShowTime before destroying the clone,
    /// which is 0.5 + 1.0 = 1.5 seconds with the defaults.
    /// </summary>
    [SerializeField]
    float tableStuffThrowMoveTime = 0.5f;
    [SerializeField]
    float tableStuffThrowShowTime = 1.0f;
    [SerializeField]
    iTween.EaseType tableStuffThrowEaseType = iTween.EaseType.easeOutCubic;

    //--------------------- inner variable.
    [SerializeField]
    BaccaratSeat seat;

    /// <summary>
    /// With ExecuteInEditMode this also runs in the editor. The zero call hides the total-bet
    /// container when its label is assigned, and the second call hides every table stuff, so the
    /// panel starts empty.
    /// </summary>
    void Awake()
    {
        this.UpdateBettingMoneyLabel(0, 0, 0, 0, 0);
        

		this.HideTableStuffs();
    }

    protected override void Update()
    {
        base.Update();
    }

    void OnEnable()
    {
        
    }

    protected override void OnUpdateUI()
    {
        base.OnUpdateUI();
    }

    #region callback

    //--------------------------- callback
    public void OnRcvBetAmountNtf(object param)
    {
        // param must be a Msg_BCR_BetAmountNtf; the as-cast yields null for any other type, and
        // the member reads below need a non-null value.
        Msg_BCR_BetAmountNtf rcv = param as Msg_BCR_BetAmountNtf;

        UpdateBettingNotification(
            rcv.BetAmount.Player, rcv.BetAmount.PlayerPair, rcv.BetAmount.Tie,
            rcv.BetAmount.Banker, rcv.BetAmount.BankerPair);

        UpdateBettingMoneyLabel(
            rcv.BetAmount.Player, rcv.BetAmount.PlayerPair, rcv.BetAmount.Tie,
            rcv.BetAmount.Banker, rcv.BetAmount.BankerPair);
    }

    public void OnUpdatePlayerBetting(BACCARAT.PLAYERBETTING param)
    {
        this.UpdateBettingNotification(
            param.betting.Player, param.betting.PlayerPair, param.betting.Tie,
            param.betting.Banker, param.betting.BankerPair);

        this.UpdateBettingMoneyLabel(
            param.betting.Player, param.betting.PlayerPair, param.betting.Tie,
            param.betting.Banker, param.betting.BankerPair);
    }

    /// <summary>
    /// Zeroing all five amounts clears the notification and hides the total-bet container, since
    /// UpdateBettingMoneyLabel shows it only for totals above zero.
    /// </summary>
    public void OnClearPlayerBetting(object param)
    {
        this.UpdateBettingNotification(
            0L, 0L, 0L,0L, 0L);

        this.UpdateBettingMoneyLabel(
            0L, 0L, 0L, 0L, 0L);
    }

    #endregion

    #region etc ui

    /// <summary>
    /// MoneyLabel comes from GamePlayerUI. Both labels are null-checked, while the highlight object
    /// is toggled in every case.
    /// </summary>
    public void ShowHighlight(bool show)
    {
        if (nickname != null)
        {
            nickname.color = show ? colorNickHighlight : colorNickNormal;
        }

        if (MoneyLabel != null)
        {
            MoneyLabel.color = show ? colorMoneyNormalHighlight : colorMoneyNormal;
        }

        CommonTools.SetActive(highlight, show);
    }

    /// <summary>
    /// 딜러 아이콘 출력.
    /// </summary>
    /// <param name="show"></param>
    public void ShowDealIcon(bool show)
    {
        CommonTools.SetActive(dealIcon, show);
    }

    /// <summary>
    /// The one-argument overload sets the text, shows the popup and queues its hide; then the clip
    /// is picked. Zero counts as a win, so 0 plays the plus clip, and isMe matters only for wins
    /// because every loss uses aniResultMinus.
    /// </summary>
    public void ShowGetMoney(long money, bool isMe)
    {
        this.ShowGetMoney(money);
        string ani = string.Empty;
        if (money >= 0)
        {
            ani = isMe ? aniResultPlusMe.name : aniResultPlus.name;
        }
        else
            ani = aniResultMinus.name;

        Coroutine cor = JOB.Manager.Instance.StartJob(
            CommonTools.PlayAnimationAndReturnAni(getMoney, ani, true));
    }

    public void ShowGetMoney(long money)
    {
        // Sign and magnitude are formatted separately: -1300000 becomes "-" followed by the
        // formatted 1300000.
        string sign = money >= 0 ? "+" : "-";
        string moneyFormat = sign + CommonTools.MoneyFormatKorean(System.Math.Abs(money)); // 현재 한국만.

        if (getMoneyLabel != null)
            getMoneyLabel.text = moneyFormat;

        CommonTools.SetActive(getMoney, true);

        JOB.Manager.Instance.StartJob(HideGetMoney(this.showGetMoneyDelay + this.showGetMoneyDuration));
    }

    /// <summary>
    /// my seat 일때 느낌이 변경되야 합니다.
    /// 
    /// Show Sit Effect.
    /// </summary>
    /// <param name="show">If set to <c>true</c> show.</param>
    /// <param name="isMe"></param>
    public void ShowSitEffect(bool show, bool isMe)
    {
        // The avatar-effect clip plays whether show is true or false; isMe picks the Me variant.
        CommonTools.SetActive(sitEffect, show);

        Coroutine cor = JOB.Manager.Instance.StartJob(
            CommonTools.PlayAnimationAndReturnAni(goAvatarEffect, isMe ? aniSitEffectMe.name : aniSitEffect.name, true));
    }

    public void ShowGetMoney()
    {
        // play get adnimation 을 주기위해 강제 리셋.
        CommonTools.SetActive(getMoney, false);

        CommonTools.SetActive(getMoney, true);
    }

    /// <summary>
    /// 획득 금액을 숨깁니다.
    /// </summary>
    /// <param name="delay"></param>
    /// <returns></returns>
    public IEnumerator HideGetMoney(float delay = 0)
    {
        // With a delay of zero or less, the popup is hidden on the first step without yielding.
        if (delay > 0)
        {
            yield return JOB.Manager.Instance.WaitForSeconds(delay);
        }

        CommonTools.SetActive(getMoney, false);
    }

    /// <summary>
    /// 말풍선 출력.
    /// </summary>
    /// <param name="show"></param>
    public void ShowWordBubble(bool show)
    {
        CommonTools.SetActive(wordBubble, show);
    }

    public void ShowSuccessive(bool show)
    {
        CommonTools.SetActive(successive, show);
    }

    /// <summary>
    /// 좌석 출력.
    /// </summary>
    /// <param name="show"></param>
    public void ShowSeat(bool show)
    {
        if (seat != null)
        {
            CommonTools.SetActive(seat.gameObject, show);
        }
    }

    public void AlignBettingNotification()
    {
        if (bettingNotification == null)
            return;
    }

    /// <summary>
    /// bet
    /// AlignBettingNotification() 는 출력 방식에 따라 갱신되지만,
    /// 이 함수는 실제 돈액수에 따라 의미 있게 갱신되야합니다.
    /// </summary>
    public void UpdateBettingNotification(long player, long playerpair, long tie, long banker, long bankerpair)
    {
        if (bettingNotification != null)
        {
            bettingNotification.UpdateBettingNtf(player, playerpair, tie, banker, bankerpair);
        }
    }

    /// <summary>
    /// Sums the five area bets into one total; for example, player 100, tie 50 and the rest 0 give
    /// 150.
    /// </summary>
    public void UpdateBettingMoneyLabel(long player, long playerpair, long tie, long banker, long bankerpair)
    {
        long money = player + playerpair + tie + banker + bankerpair;
        this.UpdateBettingMoneyLabel(money);
    }

    /// <summary>
    /// Nothing happens without labelBettingMoney. With it, the container shows only for totals
    /// above zero, while the text is set in every case.
    /// </summary>
    public void UpdateBettingMoneyLabel(long money)
    {
        if (labelBettingMoney != null)
        {
            CommonTools.SetActive(bettingMoney, money > 0);

            labelBettingMoney.text = CommonTools.MoneyFormatPMCR(money);
        }
    }

    public void UpdateMoney(long money)
    {
        if (MoneyLabel != null)
        {
            MoneyLabel.text = CommonTools.MoneyFormat(money, GameDefine.GameMoneyCurrency, MoneyType.Normal, true, false, true, true);
            
        }
    }

    /// <summary>
    /// 좌석 클릭시.
    /// </summary>
    public void OnClickPlayer()
    {
        // PlayerIdx is the array index that BaccaratPlayerUIRoot assigns in its Awake, so each
        // seat reports its position in that array.
        int playeridx = this.PlayerIdx;

        GameModule.GameMain.OnClickPlayer(playeridx);
    }

    /// <summary>
    /// Only bubble labels that are already active get the new text; inactive ones keep their
    /// previous text.
    /// </summary>
    public void OnRcvChatting(string msg)
    {
        // 채팅창 말풍선 갱신. 
        if (this.chattingBubbleLabel0 != null)
        {
            if (this.chattingBubbleLabel0.gameObject.activeSelf)
                this.chattingBubbleLabel0.text = msg;
        }

        if (this.chattingBubbleLabel1 != null)
        {
            if (this.chattingBubbleLabel1.gameObject.activeSelf)
                this.chattingBubbleLabel1.text = msg;
        }

        // The string overloads pair up: stopping by name ends the bubble coroutine started by name
        // earlier. A new message therefore restarts the visible time instead of letting an older
        // timer hide the bubble early.
        base.StopCoroutine("ShowChattingBubble");

        base.StartCoroutine("ShowChattingBubble", msg);
    }

    /// <summary>
    /// 채팅창 말풍선을 약간 출력하고 사라지는 함수.
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    private IEnumerator ShowChattingBubble(string msg)
    {
        // Shows the bubble for the inherited ChattingBubbleShowTime seconds, then hides it.
        CommonTools.SetActive(wordBubble, true);
        yield return JOB.Manager.Instance.WaitForSeconds(this.ChattingBubbleShowTime);
        CommonTools.SetActive(wordBubble, false);
    }

    #endregion

    #region bet extra

    #region player side extra-bet-function

    /// <summary>
    /// 추천 베팅들을 숨깁니다.
    /// </summary>
    public void HideTableStuffs()
    {
        // Only deactivates the items; their positions and price labels stay as
        // ShowTableStuffChoice last set them.
        if (this.tableStuffs == null)
            return;

        for (int i = 0; i < this.tableStuffs.Length; ++i)
        {
            CommonTools.SetActive(this.tableStuffs[i], false);
        }
    }

    /// <summary>
    /// 선택할 수 있는 추천 베팅들을 보여줍니다.
    /// </summary>
    /// <param name="stuffs"></param>
    public void ShowTableStuffChoice(List<BCR_TableStuffElem> stuffs)
    {
        if (this.tableStuffs == null)
            return;

        // Everything is hidden first, so only items in the new list end up visible.
        this.HideTableStuffs();

        int validindex = 0;
        // The order of stuffs decides placement: the first match takes tableStuffPos[0], the next
        // tableStuffPos[1], and so on.
        for (int i = 0; i < stuffs.Count; ++i)
        {
            BCR_TableStuffElem stuff = stuffs[i];

            for (int j = 0; j < this.tableStuffs.Length; ++j)
            {
                if (this.tableStuffs[j] == null)
                    continue;

                // Matching compares the enum cast to int with the protocol's integer Stuff. If
                // several items share a value, each one matches and takes its own slot.
                if ((int)this.tableStuffs[j].tableStuffValue == stuff.Stuff)
                {
                    // validindex advances only on a match, so matches must not outnumber the
                    // tableStuffPos entries (two by default).
                    this.tableStuffs[j].gameObject.transform.localPosition = this.tableStuffPos[validindex++];

                    if (this.tableStuffs[j].priceLabel != null)
                    {
                        this.tableStuffs[j].priceLabel.text = stuff.Price.ToString();
                    }

                    CommonTools.SetActive(this.tableStuffs[j].priceObject, true);
                    
                    CommonTools.SetActive(this.tableStuffs[j], true);
                }

            }
        }
    }

    /// <summary>
    /// (event from UI).
    /// </summary>
    /// <param name="tableStuffValue"></param>
    public void OnClickTableStuff(BCR_TABLE_STUFF tableStuffValue)
    {
        // Sends a request only for an item that is currently shown, so clicks on hidden items do
        // nothing; the panel itself is not changed here.
        if (this.tableStuffs == null)
            return;

        for (int i = 0; i < this.tableStuffs.Length; ++i)
        {
            if (this.tableStuffs[i].tableStuffValue == tableStuffValue)
            {
                if (this.tableStuffs[i].gameObject != null)
                {
                    if (this.tableStuffs[i].gameObject.activeSelf)
                    {
                        Msg_BCR_TableStuffReq send = new Msg_BCR_TableStuffReq();
                        send.Stuff = (int)tableStuffValue;

                        // The chosen value travels as its int on the Baccarat multi group with the
                        // table-stuff request tag.
                        GameNetwork.Send(GameAdlGroupID.GAGID_Baccarat_Multi, (uint)Lordedor.Protocol.Baccarat.TAGID._TableStuffReq_Tag, send);
                    }
                }


            }
        }
    }

    /// <summary>
    /// Returns the first item with the given value, or null when none matches. As a side effect it
    /// hides that item's price object, so a copy made from it carries no price.
    /// </summary>
    GameObject GetTableStuff(BCR_TABLE_STUFF tableStuffValue)
    {
        if (this.tableStuffs != null)
        {
            for (int i = 0; i < this.tableStuffs.Length; ++i)
            {
                if (this.tableStuffs[i].tableStuffValue == tableStuffValue)
                {
                    // 투척물의 가격 표시를 삭제.
                    CommonTools.SetActive(this.tableStuffs[i].priceObject, false);

                    return this.tableStuffs[i].gameObject;
                }
            }
        }

        return null;
    }

    AudioClip GetTableStuffSound(BCR_TABLE_STUFF tableStuffValue)
    {
        if (this.tableStuffs != null)
        {
            for (int i = 0; i < this.tableStuffs.Length; ++i)
            {
                if (this.tableStuffs[i].tableStuffValue == tableStuffValue)
                    return this.tableStuffs[i].sound;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns a world position, the space iTween.MoveTo uses by default; Vector3.zero when no
    /// receive point is assigned.
    /// </summary>
    public Vector3 GetTableStuffReceivePos()
    {
        if (this.tableStuffReceive != null)
        {
            return this.tableStuffReceive.transform.position;
        }

        return Vector3.zero;
    }

    /// <summary>
    /// 해당 식표를 던지키.
    /// </summary>
    /// <param name="tableStuffValue"></param>
    /// <param name="receivePos"></param>
    /// <returns></returns>
    public IEnumerator ThrowTableStuff(BCR_TABLE_STUFF tableStuffValue, Vector3 receivePos)
    {
        // Hiding first leaves the offered items off; the clone below is switched on explicitly.
        this.HideTableStuffs();

        // No match ends the coroutine with no throw and no flow-state request.
        GameObject stuffPrefab = this.GetTableStuff(tableStuffValue);
        if (stuffPrefab == null)
            yield break;

        // NGUITools.AddChild instantiates a copy of the item under tableStuffThrow, so the
        // original stays in place for later offers.
        GameObject go = NGUITools.AddChild(this.tableStuffThrow, stuffPrefab);
        if (go != null)
        {
            CommonTools.SetActive(this.tableStuffThrow, true);
            CommonTools.SetActive(go, true);

            iTween.MoveTo(go, iTween.Hash(
                "position", receivePos,
                "time", this.tableStuffThrowMoveTime,
                "easeType", this.tableStuffThrowEaseType));

            SoundSystem.Instance.PlaySound(GetTableStuffSound(tableStuffValue));

            yield return JOB.Manager.Instance.WaitForSeconds(this.tableStuffThrowMoveTime + tableStuffThrowShowTime);

            // After the clone is gone, the next flow state is requested only if the game is still
            // in GS_BCR_TABLESTUFF, so a state change during the throw is not advanced again.
            Destroy(go);

            // 테이블스턴프 연출이 끝나면 베팅페이지로 이동.
            if (GameModule.GameMain != null)
                if (GameModule.GameMain.CurrentGameState == GameState.GS_BCR_TABLESTUFF)
                    GameModule.GameMain.NextFlowStateReq(GameState.GS_BCR_TABLESTUFF);
        }
    }

    #endregion

    #endregion

    #region private

    private void UpdateUIMoneyLabel()
    {
        

    }

    #endregion
}
