/*
 * Base for the player in one room seat. It keeps a private clone of a PlayerInfo, or null for an
 * empty seat, and exposes the user fields through properties whose setters raise change events.
 * AttachUI subscribes a GamePlayerUI's handlers to those events, so data changes reach the UI
 * without direct calls. SitDown activates the seat and assigns PI, which pushes money and the full
 * info out through the events; StandUp clears the info and deactivates the seat. For the local
 * user, money changes are also mirrored into GameDefine.MyMoney and GameModule.
 */
using System;
using System.Collections;
using DataPool;
using KLP;
using DrareVo.Common;
using UnityEngine;
using Lordedor.Protocol;
using Lordedor.Protocol.Room;


public abstract class GamePlayer : GameWnd
{
    //================================================================
    // Variables
    //================================================================
    PlayerInfo pi = null;   // NULL이면 Unused임.
    protected bool isTurn = false;

    /// <summary>
    /// AttachUI wires these events to the UI's handlers, and each fires with the new value.
    /// onUpdatePlayerInfo receives the stored clone, not the caller's object.
    /// </summary>
    public Action<bool> onActive;
    public Action<string> onChangeNickName;
    public Action<string> onChangeAvatar;
    public Action<long> onChangeMoney;
    public Action<int> onChangeVIPGrade;
    public Action<PlayerInfo> onUpdatePlayerInfo;
    public Action<GameUserInfo> onUpdateGameUserInfo;

    //================================================================
    // Properties
    //================================================================
    public abstract GamePlayerUI GetUI();
    public int constSeatIDX = -1;
    
    public int UIPosition { get; set; }
    
    public GameObject RoomBossIcon { get { return GetUI() != null ? GetUI().RoomBossIcon : null;} }
    
    //================================================================
    // Constructors
    //================================================================
    protected GamePlayer()
    {
    }

    //================================================================
    // Methods
    //================================================================
    public bool IsValid()
    {
        // A seat counts as occupied only when its info carries a positive USN. An empty seat
        // reports USN 0 and is therefore invalid.
        return GetUSN() > 0;
    }

    public int GetUSN()
    {
        return pi != null ? pi.GameUserInfo.USN : 0;
    }

    public string NickName
    {
        get 
        {
            return pi != null ? pi.GameUserInfo.NickName : null; 
        }
        // The setter is silently ignored on an empty seat, and the event fires only when the name
        // actually changes.
        set 
        {
            if (pi != null)
            {
                if (pi.GameUserInfo.NickName != value)
                {
                    pi.GameUserInfo.NickName = value;
                    if (onChangeNickName != null) onChangeNickName(value);
                }
            }
        }
    }
    
    public string ProfileImage
    {
        get 
        {
            return pi != null ? pi.GameUserInfo.ProfileImage : null;
        }
        set 
        {
            if (pi != null)
            {
                if (pi.GameUserInfo.ProfileImage != value)
                {
                    pi.GameUserInfo.ProfileImage = value;
                    if (onChangeAvatar != null) onChangeAvatar(value);
                }
            }
        }
    }

    public long Money
    {
        get 
        {
            return pi != null ? pi.GameUserInfo.Money : 0;
        }
        // Unlike the name setters, this one fires onChangeMoney on every assignment, even with an
        // unchanged value or an empty seat. Negatives are clamped, so setting -500 stores and
        // broadcasts 0.
        set 
        {
            if (value < 0) value = 0;
            
            if(pi != null) pi.GameUserInfo.Money = value;

            if (onChangeMoney != null) onChangeMoney(value);

            // IsMe is false on an empty seat, so the pi dereference below only runs when info is
            // present. The local user's money is mirrored into the global copy and into
            // GameModule, under the MSN derived from the current GSSN.
            if (IsMe())
            {
                GameDefine.MyMoney = value;
                int MSN = CommonTools.GetMSN(NmSingleton<GameDataMan>.Instance.GetGSSN());
                KLPMessageMonoSingleton<GameModule>.Instance.SetMyMoney(MSN, pi.GameUserInfo.Money);
            }
        }
    }

    public int VIPGrade
    {
        get 
        {
            return pi != null ? pi.GameUserInfo.VipInfo.Grade : 0;
        }
        set 
        {
            if (value < 0) value = 0;

            if (pi != null) pi.GameUserInfo.VipInfo.Grade = value;
            if (onChangeVIPGrade != null) onChangeVIPGrade(value);
        }
    }

    public void UpdateVIPIcon()
    {
        if (pi != null)
        {
            if (onChangeVIPGrade != null) onChangeVIPGrade(pi.GameUserInfo.VipInfo.Grade);
        }
    }

    public PlayerInfo PI
    {
        get { return pi; }
        set
        {
            // A null assignment is ignored, so StandUp is the way to empty a seat. IsMe is false
            // while pi is null, which keeps the comparison below from dereferencing a missing
            // previous info.
            if (value == null)
                return;
            // My mega wins rising in the room make the lobby's review popup due.
            if (IsMe() && value.GameUserInfo.MegaWinCnt > pi.GameUserInfo.MegaWinCnt)
                NmSingleton<ClientInfo>.Instance.IsSufficientConditionForReview = true;

            // The clone is stored, so later changes to the caller's object do not reach this seat,
            // and changes made here do not reach the caller.
            pi = value.Clone();
            // Going through the Money setter clamps the value and fires onChangeMoney. For the
            // local user it also updates the global money copies.
            Money = value.GameUserInfo.Money;
            if (IsMe())
            {
                NmSingleton<MyInfo>.Instance.limitMoney = value.GameUserInfo.MaxSubMoney;
                NmSingleton<MyInfo>.Instance.safeMoney = value.GameUserInfo.SafeMoney;
            }
            if (onUpdatePlayerInfo != null)
                onUpdatePlayerInfo(pi);
        }
    }

    public bool IsMe()
    {
        return IsValid() ? GetUSN() == GameDefine.MyUSN : false;
    }

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    public override void SetActive(bool value)
    {
        base.SetActive(value);
        if (onActive != null) onActive(value);
    }

    public virtual void ResetNewGame()
    {
        SetTurn(false);
        Invalidate();
    }

    public virtual void Clear()
    {
    }
    
    /// <summary>
    /// Order matters here. The seat is activated and the UI status reset before PI fires its events
    /// into the UI, and ResetNewGame then clears the turn flag.
    /// </summary>
    public virtual void SitDown(PlayerInfo playerInfo, bool isOnJoin)
    {
        SetActive(true);

        GamePlayerUI ui = GetUI();
        if (ui != null)
            ui.InitializeUIStatus();

        PI = playerInfo;
        ResetNewGame();
        Invalidate();
    }

    public virtual void StandUp()
    {
        pi = null;
        SetActive(false);
        Invalidate();
    }

    /// <summary>
    /// Standing up is refused while the player takes part in the current game.
    /// </summary>
    public virtual bool IsEnableStandUp()
    {
        return !IsGameJoiner();
    }

    public int GetState()
    {
        return pi != null ? pi.State : -1;
    }
    
    public void SetState(int state)
    {
        // These overloads forward to the three-argument form. SetState(state, t) uses t as both
        // the state time and the remaining time, and the base version stores only the state.
        SetState(state, 0, 0);        
    }

    public void SetState(int state, float stateTime)
    {
        SetState(state, stateTime, stateTime);
    }

    public virtual void SetState(int state, float stateTime, float remainTime)
    {        
        if (pi != null)
        {
            pi.State = state;
        }
    }

    public bool IsPlaying()
    {
        // State is treated as flags: any bit it shares with PS_CK_GAMEPLAYER counts as playing. An
        // empty seat is never playing.
        return IsValid() && (pi.State & (int)PlayerState.PS_CK_GAMEPLAYER) > 0;
    }

    public bool IsGameJoiner()
    {
        return IsPlaying() || (IsValid() && (int)PlayerState.PS_DEALCARD_HIDDEN_FIRST == pi.State);
    }

    public bool IsExitRegist(int exitRegist)
    {
        return pi != null && pi.Exit_Regist == exitRegist;
    }

    /// <summary>
    /// The icons are updated even on an empty seat. OBSERVE shows only the observe icon, EXIT only
    /// the exit icon, and any other value hides both.
    /// </summary>
    public void SetExitRegist(int exitRegist)
    {
        if (pi != null)
        {
            pi.Exit_Regist = exitRegist;
        }

        GamePlayerUI ui = GetUI();
        if (ui != null)
        {
            if (exitRegist == (int)ReserveHandleKind.OBSERVE)
            {
                CommonTools.SetActive(ui.ObserveReserveIcon, true);
                CommonTools.SetActive(ui.ExitReserveIcon, false);
            }
            else if (exitRegist == (int)ReserveHandleKind.EXIT)
            {
                CommonTools.SetActive(ui.ObserveReserveIcon, false);
                CommonTools.SetActive(ui.ExitReserveIcon, true);
            }
            else
            {
                CommonTools.SetActive(ui.ObserveReserveIcon, false);
                CommonTools.SetActive(ui.ExitReserveIcon, false);
            }
        }
    }

    public virtual void SetTurn(bool isTurn)
    {
        this.isTurn = isTurn;
        Invalidate();
    }

    public void SetDisconnect(bool isDisconnect)
    {
        if (pi != null)
        {
            pi.GameUserInfo.IsDisconnect = isDisconnect;
        }
    }

    public virtual void OnRcvChatting(string msg)
    {
        // Stopping by name first restarts the bubble, so a new message replaces the old one and
        // gets a full display time. The string form matters because StopCoroutine by name only
        // stops coroutines that were started by name.
        StopCoroutine("ShowChattingBubble");
        StartCoroutine("ShowChattingBubble", msg);
    }

    IEnumerator ShowChattingBubble(string msg)
    {
        GamePlayerUI ui = GetUI();
        if (ui == null)
            yield break;

        if (ui.ChattingBubble != null)
        {
            CommonTools.SetActive(ui.ChattingBubble, true);

            if (ui.ChattingBubbleAni != null)
            {
                CommonTools.PlayAnimation(ui.ChattingBubbleAni);
            }

            if (ui.ChattingBubbleLabel != null)
                ui.ChattingBubbleLabel.text = msg;

            yield return new WaitForSeconds(ui.ChattingBubbleShowTime);

            CommonTools.SetActive(ui.ChattingBubble, false);
        }
    }

    public void OnRcvEmoticon(int emoticon)
    {
        StopCoroutine("ShowEmoticon");
        StartCoroutine("ShowEmoticon", emoticon);
    }

    IEnumerator ShowEmoticon(int emoticon)
    {
        GamePlayerUI ui = GetUI();
        if (ui == null)
            yield break;

        // Show
        if (ui.Emoticons != null)
        {
            // Every emoticon is hidden before the chosen one is shown, so an index outside the
            // array leaves none visible.
            for (int i = 0; i < ui.Emoticons.Length; ++i)
                CommonTools.SetActive(ui.Emoticons[i], false);

            for (int i = 0; i < ui.Emoticons.Length; ++i)
            {
                if (emoticon == i)
                    CommonTools.SetActive(ui.Emoticons[i], true);
            }

            // Not Auto Hide!!!
        }
    }
    /// <summary>
    /// The caller must start this as a coroutine. The effect is shown for RefillEffectShowTime
    /// seconds, and the amount is passed to Refill_AutoRefill when that component is present.
    /// </summary>
    public virtual IEnumerator ShowRefill(long refillMoney)
    {
        GamePlayerUI ui = GetUI();
        if (ui == null)
            yield break;

        Refill_AutoRefill autoRefill = ui.RefillEffect.GetComponent<Refill_AutoRefill>();
        if (autoRefill != null)
            autoRefill.SetRefillMoney(refillMoney);

        CommonTools.SetActive(ui.RefillEffect, true);
        yield return new WaitForSeconds(ui.RefillEffectShowTime);
        CommonTools.SetActive(ui.RefillEffect, false);
    }
    
    public virtual void SetUI(GamePlayerUI ui, int uiPosition)
    {
        UIPosition = uiPosition;
        if (ui == null) return;
        
        ui.PlayerIdx = constSeatIDX;
        
        // Each AttachUI call adds subscriptions. Attaching the same UI twice without DeatchUI
        // makes every event reach it twice.
        AttachUI(ui);

        Invalidate();
    }

    //@Override
    public virtual void AttachUI(GamePlayerUI ui)
    {
        onActive += ui.SetActive;
        
        onChangeNickName += ui.OnChangeNickName;
        onChangeAvatar += ui.OnChangeAvatar;
        onChangeMoney += ui.OnChangeMoney;
        onChangeVIPGrade += ui.OnChangeVIPInfo;

        onUpdatePlayerInfo += ui.OnUpdatePlayerInfo;        
    }

    //@Override
    public virtual void DeatchUI(GamePlayerUI ui)
    {
        onActive -= ui.SetActive;
        
        onChangeNickName -= ui.OnChangeNickName;
        onChangeAvatar -= ui.OnChangeAvatar;
        onChangeMoney -= ui.OnChangeMoney;
        onChangeVIPGrade -= ui.OnChangeVIPInfo;

        onUpdatePlayerInfo -= ui.OnUpdatePlayerInfo;        
    }

    public virtual void SwapUIStatus(GamePlayerUI swapUI)
    {
        GamePlayerUI ui = GetUI();
        if (ui != null)
        {
            ui.SwapUIStatus(swapUI);            
        }
    }

    //@Override
    protected override void OnUpdateUI()
    {
        base.OnUpdateUI();

        if (!IsValid())
            return;
            
        GamePlayerUI ui = GetUI();
        if (ui == null)
            return;
    }
}
