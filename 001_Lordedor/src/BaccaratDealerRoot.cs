/*
 * Drives the dealer's speech bubble in the baccarat room. Start reads the message index ranges
 * from localization keys and registers each game-state handler with BaccaratCallback by name. Each
 * handler picks a message index, AddMsg shows the localized text for it, and a RemoveMsg job
 * started through JOB.Manager drops it after flottingTime. msgList works as a first-in, first-out
 * queue whose count is pushed to the animator parameter named by strMsgCount, so the animator
 * follows the number of pending messages. ClearMsg empties the queue whenever a state change
 * starts a fresh message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Lordedor.Protocol;
using Lordedor.Protocol.Baccarat;
using DrareVo.Common;
using BACCARAT;

public partial class BaccaratDealerRoot : MonoBehaviour
{
    private const string LP = "BaccaratDealerRoot ] ";
    private const int TALKER_NONE = 0;
    private const int TALKER_LEFT = 3;

    [SerializeField] private GameObject dealer;
    [SerializeField] private Animator animator;
    [SerializeField] private UILabel dealerBigLabel;
    [SerializeField] private UILabelEllipsis dealerMiniLeftLabel;
    [SerializeField] private UILabel dealerMiniRightLabel;
    
    [SerializeField] private Animation msgOpeningAni;
    [SerializeField] private Animation msgLastRoundAni;
    [SerializeField] private Animation msgBettingAbortAni;
    [SerializeField] private BaccaratEventDelegate dealerEvent;

    /// <summary>
    /// Seconds a message stays up before RemoveMsg removes it.
    /// </summary>
    [SerializeField] private float flottingTime = 1.0f;

    [SerializeField] private string strMsgCount = "msgCount";
    [SerializeField] private string strTalkLeft = "talkLeft";
    /// <summary>
    /// Remaining-seconds values that OnBettingTimerNotify compares against the timer value it
    /// receives.
    /// </summary>
    [SerializeField] private int noti_remain_guide = 7;
    [SerializeField] private int noti_remain_bet_local = 10;
    /// <summary>
    /// Minimum elapsed state time, in seconds, before an RTT state may add a message.
    /// </summary>
    [SerializeField] private float rttTime = 0.8f;

    /// <summary>
    /// Pending message indexes, oldest first; the count is mirrored to the animator.
    /// </summary>
    List< int > msgList = new List<int>();
    /// <summary>
    /// Range bases and upper bounds read in Start. Pickers use Random.Range(base + 1, max), whose
    /// int upper bound is exclusive.
    /// </summary>
    int msgMin = 0;
    int msgGuide = 0;
    int msgGuideMax = 0;
    int msgJoke = 0;
    int msgJokeMax = 0;
    int msgLocal = 0;
    int msgLocalMax = 0;
    int msgRTT = 0;
    int msgRTTMax = 0;
    int msgOpenning = 0;
    int msgLastRound = 0;
    int msgMax = 0;

    /// <summary>
    /// Handle of the latest removal job; only OnRcvDealerAction stops it before starting another.
    /// </summary>
    Coroutine removeMsgCoroutine = null;

    private void Start()
    {
        if ( msgList == null ) msgList = new List<int>();

        msgList.Clear();

        // Each key must localize to an integer string. Otherwise int.Parse throws, and the
        // animator reset, event hooks and callback registration below are skipped.
        msgMin = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.MIN" ) );
        msgMax = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.MAX" ) );

        msgGuide = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.GUIDE" ) );
        msgGuideMax = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.GUIDE_MAX" ) );

        msgJoke = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.JOKE" ) );
        msgJokeMax = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.JOKE_MAX" ) );

        msgLocal = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.LOCAL" ) );
        msgLocalMax = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.LOCAL_MAX" ) );

        msgOpenning = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.OPENNING" ) );
        msgLastRound = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.LASTROUND" ) );

        msgRTT = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.RTT" ) );
        msgRTTMax = int.Parse( SettingSystem.Instance.Localize( "Baccarat.Dealer.Talk.RTT_MAX" ) );

        // Starts the animator at zero pending messages.
        if ( animator != null ) animator.SetInteger( strMsgCount, msgList.Count );

        if ( dealerEvent != null )
        {
            dealerEvent.onEvent0 += OnTalkStart;
            dealerEvent.onEvent1 += OnTalkEnd;
        }

        CommonTools.SetActive( msgOpeningAni, false );
        CommonTools.SetActive( msgLastRoundAni, false );
        CommonTools.SetActive( msgBettingAbortAni, false );

        // Handlers are registered under string names, so a handler runs only if BaccaratCallback
        // raises exactly that name.
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnEnterOpenning" , OnEnterOpenning );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnDrawnCutCard" , OnDrawnCutCard );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnEnterBetting0" , OnEnterBetting0 );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnEnterBetting1" , OnEnterBetting1 );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnEnterBetting0RTT" , OnEnterBetting0RTT );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnEnterBetting1RTT" , OnEnterBetting1RTT );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnLeaveBetting0RTT" , OnLeaveBetting0RTT );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnLeaveBetting1RTT" , OnLeaveBetting1RTT );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnEnterBettingAbort" , OnEnterBettingAbort );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnRcvDealerAction" , OnRcvDealerAction );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnRcvResultNtf" , OnRcvResultNtf );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnBettingTimerNotify" , OnBettingTimerNotify );
        NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback( "OnEnterWaitGameClear" , OnEnterWaitGameClear );
    }

    private void OnDestroy()
    {

    }

    private void OnTalkStart()
    {

    }

    private void OnTalkEnd()
    {

    }

    private void UpdateMessage( int index )
    {
        // The text comes from the key Baccarat.Dealer.Talk.{index}; for example, index 12 reads
        // Baccarat.Dealer.Talk.12.
        string talk = SettingSystem.Instance.Localize( string.Format( "Baccarat.Dealer.Talk.{0}", index ) );

        // An empty localized string leaves all three labels showing the previous text.
        if ( talk.Length > 0 )
        {
            if ( dealerBigLabel != null ) dealerBigLabel.text = talk;
            if ( dealerMiniLeftLabel != null ) dealerMiniLeftLabel.text = talk;
            if ( dealerMiniRightLabel != null ) dealerMiniRightLabel.text = talk;
        }
    }

    // 메세지 추가.
    private int AddMsg( int msgIndex, int msgWinner )
    {
        // Queues the index, shows its text at once and updates the animator count. The talk-left
        // flag is set only when the winner argument equals TALKER_LEFT. Returns the new queue
        // length.
        msgList.Add( msgIndex );

        UpdateMessage( msgIndex );

        if ( animator != null )
        {
            animator.SetInteger( strMsgCount, msgList.Count );
            animator.SetBool( strTalkLeft, msgWinner == TALKER_LEFT );
        }
        
        return msgList.Count;
    }

    // 메세지 삭제.
    IEnumerator RemoveMsg( float delay = 0.0f )
    {
        // A delay of 0 skips the wait.
        if ( delay > 0.0f ) yield return JOB.Manager.Instance.WaitForSeconds( delay );

        // Removes the oldest message. If ClearMsg has already emptied the queue, only the animator
        // count is resynced.
        if ( msgList.Count > 0 ) msgList.RemoveAt( 0 );

        if ( animator != null ) animator.SetInteger( strMsgCount, msgList.Count );
    }

    // 메세지 삭제 모두.
    private void ClearMsg()
    {
        msgList.Clear();

        if ( animator != null ) animator.SetInteger( strMsgCount, 0 );
    }

    public void ShowDealer()
    {

    }

    public void HideDealer()
    {
        ClearMsg();
    }

    private void ShowTalk()
    {

    }

    private void HideTalk()
    {

    }

    #region UI Events.
    public void OnClickDealer()
    {
        // A joke is shown only when the bubble is empty, so repeated taps don't stack messages.
        // For example, with JOKE 20 and JOKE_MAX 25 the index is 21 to 24.
        if ( msgList.Count == 0 )
        {
            int index = UnityEngine.Random.Range( msgJoke + 1, msgJokeMax );
            AddMsg( index, TALKER_NONE );

            removeMsgCoroutine = JOB.Manager.Instance.StartJob( RemoveMsg( flottingTime ) );
        }

        // The click is recorded through UserTracking whether or not a message was shown.
        UserTracking.Instance.OneGroupEventSSN( "딜러 영역" );
    }
    #endregion
}

public partial class BaccaratDealerRoot : MonoBehaviour
{
    #region 이벤트 함수
    public void OnRcvResultNtf( object param )
    {
        Msg_BCR_Result msg = param as Msg_BCR_Result;
        if ( null == msg ) return;
    }
    #endregion

    #region GameState Callback
    public void OnEnterOpenning( object param )
    {
        // The opening and cut-card states replace any queued messages with a fixed message, play
        // its sound and banner animation, and schedule its removal.
        ClearMsg();

        AddMsg( msgOpenning, TALKER_NONE );
        removeMsgCoroutine = JOB.Manager.Instance.StartJob( RemoveMsg( flottingTime ) );

        SoundSystem.Instance.PlaySound( BaccaratSound.MsgOpenning, 0.0f, false, false, _BetPercent: 1.0f );

        CommonTools.PlayAnimation( msgOpeningAni );
    }


    public void OnDrawnCutCard( object param )
    {
        ClearMsg();

        AddMsg( msgLastRound, TALKER_NONE );
        removeMsgCoroutine = JOB.Manager.Instance.StartJob( RemoveMsg( flottingTime ) );

        SoundSystem.Instance.PlaySound( BaccaratSound.MsgLastRound, 0.0f, false, false, _BetPercent: 1.0f );

        CommonTools.PlayAnimation( msgLastRoundAni );
    }

    public void OnEnterBetting0( object param )
    {
        ClearMsg();

        // Runs only when GameDefine.isPlayerMe is false and a game is in progress. Random.Range(0,
        // 5) == 1 gives a 1-in-5 chance of showing the first guide message.
        if ( !GameDefine.isPlayerMe )
        {
            if ( GameModule.GameMain.IsGamePlaying() )
            {
                int rand = UnityEngine.Random.Range( 0, 5 );
                if ( rand == 1 )
                {
                    AddMsg( msgGuide + 1, TALKER_NONE );
                    removeMsgCoroutine = JOB.Manager.Instance.StartJob( RemoveMsg( flottingTime ) );
                }
            }
        }
    }

    public void OnEnterBetting1( object param )
    {
        ClearMsg();
    }

    public void OnEnterBetting0RTT( object param )
    {
        float dealStateTime = GameModule.GameMain.StateTime;
        // No RTT message is shown until the state has run longer than rttTime, which is 0.8
        // seconds by default.
        if( dealStateTime > rttTime )
        {
            int index = UnityEngine.Random.Range( msgRTT + 1, msgRTTMax );
            AddMsg( index, TALKER_NONE );

            removeMsgCoroutine = JOB.Manager.Instance.StartJob( RemoveMsg( flottingTime ) );
        }
    }

    public void OnEnterBetting1RTT( object param )
    {
        float dealStateTime = GameModule.GameMain.StateTime;
        if( dealStateTime > rttTime )
        {
            int index = UnityEngine.Random.Range( msgRTT + 1, msgRTTMax );
            AddMsg( index, TALKER_NONE );

            removeMsgCoroutine = JOB.Manager.Instance.StartJob( RemoveMsg( flottingTime ) );
        }
    }

    public void OnLeaveBetting0RTT( object param )
    {

    }

    public void OnLeaveBetting1RTT( object param )
    {

    }

    public void OnEnterBettingAbort( object param )
    {
        // Unlike the other state handlers shown, this one leaves queued messages in place.
        SoundSystem.Instance.PlaySound( BaccaratSound.MsgBettingAbort, 0.0f, false, false, _BetPercent: 1.0f );

        CommonTools.PlayAnimation( msgBettingAbortAni );
    }

    public void OnRcvDealerAction( object param )
    {
        Msg_BCR_DealerAction msg = param as Msg_BCR_DealerAction;
        if ( null == msg ) return;

        // The server's DealerAction value is used directly as the message index, and Winner
        // decides the talk-left flag.
        ClearMsg();
        AddMsg( msg.DealerAction, msg.Winner );
        // The earlier removal job is stopped first. Otherwise its RemoveAt(0) could pop this new
        // message before its own flottingTime has passed.
        JOB.Manager.Instance.StopJob( ref removeMsgCoroutine );
        removeMsgCoroutine = JOB.Manager.Instance.StartJob( RemoveMsg( flottingTime ) );

        if ( dealer == null ) return;
    }

    public void OnBettingTimerNotify( object param )
    {
        if ( param == null ) return;

        // param must be a boxed int, or the cast throws InvalidCastException.
        int remain = (int) param;
        int index = -1;

        // An index is picked only when remain equals noti_remain_bet_local. Any other value leaves
        // index at -1 and adds nothing.
        if ( remain == noti_remain_guide )
        {
        }
        else if ( remain == noti_remain_bet_local )
        {
            // Random.Range(0, 100) > 50 holds for 51 to 99, so a guide message is picked 49% of
            // the time and a local one 51%. Guide indexes start at msgGuide + 2, which leaves
            // msgGuide + 1 to OnEnterBetting0.
            if ( UnityEngine.Random.Range( 0, 100 ) > 50 )
            {
                index = UnityEngine.Random.Range( msgGuide + 2, msgGuideMax );
            }
            else
            {
                index = UnityEngine.Random.Range( msgLocal + 1, msgLocalMax );
            }
        }

        if ( index != -1 )
        {
            AddMsg( index, TALKER_NONE );

            removeMsgCoroutine = JOB.Manager.Instance.StartJob( RemoveMsg( flottingTime ) );
        }
    }

    public void OnEnterWaitGameClear( object param )
    {
        // Empties the queue when the round waits to clear.
        ClearMsg();
    }
    #endregion

}
