/*
 * Unity components for a baccarat table. BaccaratMainUI forwards the exit button to the shared
 * game main. BaccaratPlayButtonsRoot switches between betting and observer button sets and enables
 * individual play buttons from server state flags. BaccaratPlayGuide steps a new player through
 * chip, betting-zone and deal hints. Both MonoBehaviours subscribe by event name on the shared
 * BaccaratCallback singleton and read live state from GameModule.GameMain and GameDefine. The
 * guide adds its betting-round handlers only after the local player sits and removes them on
 * stand-up or destroy, and it stores completion in PlayerPrefs.
 */
using UnityEngine;
using System;
using Lordedor.Protocol;
using DrareVo.Common;
using Lordedor.Protocol.Room;
using Lordedor.Protocol.Baccarat;
using System.Text;

#region BaccaratMainUI
/// <summary>
/// Baccarat version of GameMainUI; apart from the base initialization, it only adds the exit-button
/// handler.
/// </summary>
public class BaccaratMainUI : GameMainUI
{
	public BaccaratMainUI()
	{



	}
	protected void Start()
	{
	}

    public override void InitializeUIStatus()
    {
        base.InitializeUIStatus();
    }

	public void OnClickExitGame()
	{
		// The exit button does no teardown here; it hands off to the game main's OnKeyUpEscape2.
		GameModule.GameMain.OnKeyUpEscape2();
	}
}
#endregion

#region BaccaratPlayButtonsRoot
/// <summary>
/// Owns the table's button bar. A seated local player gets bettingButtonsRoot and an observer gets
/// observeButtonsRoot. Button enable states come from Msg_BCR_States. Clicks are forwarded to
/// BaccaratMain and most also log a tracking event.
/// </summary>
public class BaccaratPlayButtonsRoot : MonoBehaviour
{
	[SerializeField]
	private GameObject	bettingButtonsRoot;
	[SerializeField]
	private GameObject	observeButtonsRoot;
	[SerializeField]
	private GameObject	deal;
	[SerializeField]
	private GameObject	pass;
	[SerializeField]
	private GameObject	rebet;
	[SerializeField]
	private GameObject	reset;
	[SerializeField]
	private GameObject	x2;
	/// <summary>
	/// Shown only while the X2Bet flag is on; x2MoneyLabel shows the formatted X2BetMoney.
	/// </summary>
	[SerializeField]
	private GameObject	x2MoneyUI;
	[SerializeField]
	private UILabel		x2MoneyLabel;
	[SerializeField]
	private GameObject	buyin;
	[SerializeField]
	private GameObject	randomsit;
	[SerializeField]
	private GameObject	buychips;
	
	[SerializeField]
	private GameBuyInPopup	BuyInPopup;
	[SerializeField]
	private GameObject 	autoOn;
	[SerializeField]
	private GameObject 	autoOff;
	[SerializeField]
	private GameObject	waiting;
	[SerializeField] 
	private AnimationClip aniClipButtonsIn;
	[SerializeField] 
	private AnimationClip aniClipButtonsOut;

	/// <summary>
	/// Cached once in Start by casting GameModule.GameMain; null when that object is not a
	/// BaccaratMain, in which case every click handler returns early.
	/// </summary>
	private BaccaratMain	gameMain;

	#region UnityFunction
	void Start ()
	{
		if(null != x2MoneyLabel)
		{
			// Starts blank until the first states message supplies an amount.
			x2MoneyLabel.text = string.Empty;
		}

		// Handlers are registered in Start, so events raised before this component's first frame
		// are not received. The adjust notifications share handlers: OnRcvBetAmountAdjustNtf goes
		// to OnRcvBetAmountNtf and OnRcvBetStatesAdjustNtf goes to OnRcvStates.
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnJoinRoom", OnJoinRoom);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerSitdown", OnPlayerSitdown);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerSitdownOnJoin",  OnPlayerSitdownOnJoin);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerStandUp", OnPlayerStandUp);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerStandUpExit", OnPlayerStandUpExit);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterStart", OnEnterStart);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterBetting0", OnEnterBetting0);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterBetting1", OnEnterBetting1);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnLeaveBetting0", OnLeaveBetting0);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnLeaveBetting1", OnLeaveBetting1);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvBetAmountNtf", OnRcvBetAmountNtf);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvBetAmountAdjustNtf", OnRcvBetAmountNtf);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvStates", OnRcvStates);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnRcvBetStatesAdjustNtf", OnRcvStates);		
		
		gameMain = GameModule.GameMain as BaccaratMain;
		if (null == gameMain) {
		}
	}
	
	#endregion
	
	#region CallbackFunction

	#region About Joing Room
	public void OnJoinRoom(object param)
	{
		// On join the roots are switched directly, without animation, so exactly one of the two is
		// active from the start.
		CommonTools.SetActive(bettingButtonsRoot, GameDefine.IsPlayerMe);
		CommonTools.SetActive(observeButtonsRoot, !GameDefine.IsPlayerMe);
		
		UpdatePlayButtons();
	}

	
	public void OnPlayerSitdown(object param)
	{
		// The payload must be a PlayerInfo; any other type throws on this cast.
		PlayerInfo sitPlayerInfo = (PlayerInfo)param;
		if (sitPlayerInfo.GameUserInfo.USN == GameDefine.MyUSN) {
			
			bool isMe = GameDefine.IsPlayerMe;
			// The clip choice is mirrored. When seated, the betting root plays the in clip and the
			// observe root plays the out clip; when not seated it is the reverse. Each animation
			// runs as its own job.
			JOB.Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(bettingButtonsRoot, isMe ? aniClipButtonsIn.name : aniClipButtonsOut.name, false));
			JOB.Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(observeButtonsRoot, !isMe ? aniClipButtonsIn.name : aniClipButtonsOut.name, false));

			// 대기 버튼. 겜 시작 전 까지만
			GameState state = GameModule.GameMain.CurrentGameState;
			// Waiting-indicator rule. When GameDefine.isPlayerMe is true and a game is playing,
			// the indicator shows only if the state's numeric value is past GS_BETTING_1.
			// Otherwise it stays true unless the state is GS_WAIT_CANPLAY.
			bool isShow = true;
			if( GameDefine.isPlayerMe )
			{
				if(GameModule.GameMain.IsGamePlaying())
				{
					isShow = (int)state > (int)GameState.GS_BETTING_1;
				}
			} 
			
			//대기
			if (isShow && state == GameState.GS_WAIT_CANPLAY) 
			{
				isShow = false;
			}

			ShowWaiting( isShow );
		} 
		
		// Runs for every player's sit, not only the local one, because random-sit enablement
		// depends on the table's player count.
		UpdatePlayButtons();
	}
	
	/// <summary>
	/// Same decisions as OnPlayerSitdown, applied to sits reported while the room is being joined.
	/// </summary>
	public void OnPlayerSitdownOnJoin(object param)
	{
		// 내가 앉았을 경우
		PlayerInfo sitPlayerInfo = (PlayerInfo) param;
		if( sitPlayerInfo.GameUserInfo.USN == GameDefine.MyUSN )
		{
			bool isMe = GameDefine.IsPlayerMe;
			JOB.Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(bettingButtonsRoot, isMe ? aniClipButtonsIn.name : aniClipButtonsOut.name, false));
			JOB.Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(observeButtonsRoot, !isMe ? aniClipButtonsIn.name : aniClipButtonsOut.name, false));
			
			// 대기 버튼. 겜 시작 전 까지만
			GameState state = GameModule.GameMain.CurrentGameState;
			bool isShow = true;
			if( GameDefine.isPlayerMe )
			{
				if(GameModule.GameMain.IsGamePlaying())
				{
					isShow = (int)state > (int)GameState.GS_BETTING_1;
				}
			} 
			
			//대기
			if (isShow && state == GameState.GS_WAIT_CANPLAY) 
			{
				isShow = false;
			}
			ShowWaiting( isShow );
		} 
		
		UpdatePlayButtons();
	}

	public void OnPlayerStandUp(object param)
	{
		// The payload is a boxed int USN; unboxing throws for any other boxed type.
		int standPlayerUSN = (int)param;
		if (standPlayerUSN == GameDefine.MyUSN) 
		{
			bool isMe = GameDefine.IsPlayerMe;
			JOB.Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(bettingButtonsRoot, isMe ? aniClipButtonsIn.name : aniClipButtonsOut.name, false));
			JOB.Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(observeButtonsRoot, !isMe ? aniClipButtonsIn.name : aniClipButtonsOut.name, false));

		}
		
		// Also refreshed when another player stands, since that frees a seat.
		UpdatePlayButtons();
	}

	public void OnPlayerStandUpExit(object param)
	{
		int standPlayerUSN = (int)param;
		if (standPlayerUSN == GameDefine.MyUSN) 
		{
			bool isMe = GameDefine.IsPlayerMe;
			JOB.Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(bettingButtonsRoot, isMe ? aniClipButtonsIn.name : aniClipButtonsOut.name, false));
			JOB.Manager.Instance.StartJob(CommonTools.PlayAnimationAndReturnAni(observeButtonsRoot, !isMe ? aniClipButtonsIn.name : aniClipButtonsOut.name, false));
		}
		
		UpdatePlayButtons();
	}
	#endregion

	#region About State Change
	public void OnEnterStart(object param)
	{
		// The waiting indicator is cleared as soon as the start state is entered.
		ShowWaiting( false ); 
	}

	public void OnEnterBetting0(object param) // 게임시작대기
	{
		UpdateDouble();
	}
	
	public void OnEnterBetting1(object param) // 게임시작
	{
		UpdateDouble();
	}

	public void OnLeaveBetting0(object param)
	{
		UpdateDouble();
	}
	
	public void OnLeaveBetting1(object param)
	{
		UpdateDouble();
	}
	#endregion

	public void OnRcvBetAmountNtf(object param) // BET_ADD_NTF
	{
		Msg_BCR_BetAmountNtf ntf = param as Msg_BCR_BetAmountNtf;
		if( ntf.USN != GameDefine.MyUSN )
		{
			return;
		}
	}

	private bool IsOn(int state)
	{
		 // Flags are encoded as 1 for on and 0 for off. A value such as 2 counts as neither on nor
		 // off.
		 return state == 1;
	}
	private bool IsOff(int state)
	{
		 return state == 0;
	}

	public void OnRcvStates(object param)
	{
		Msg_BCR_States states = param as Msg_BCR_States;  
		if(null == states)
		{
			return;
		}

		// Pass is always kept active, and its visibility is driven by the UIPanel alpha: 1 when
		// enabled, 0 otherwise. The button therefore keeps its place in the layout; the
		// GetComponent call requires a UIPanel on the pass object.
		CommonTools.SetButtonEnable(pass, (IsOn(states.Pass)));
		CommonTools.SetActive	   (pass, true);	

		UIPanel panel = pass.GetComponent<UIPanel>();
		panel.alpha = IsOn(states.Pass)? 1f : 0f;
		
		CommonTools.SetButtonEnable(reset, IsOn(states.Reset));
		CommonTools.SetButtonEnable(deal, (IsOn(states.Deal)));
		CommonTools.SetButtonEnable(rebet, (IsOn(states.Rebet)));
		
		// x2 stays active at all times; only its enabled state follows the X2Bet flag.
		CommonTools.SetButtonEnable(x2, 	(IsOn(states.X2Bet)));
		CommonTools.SetActive	   (x2, 	true);	
		
		CommonTools.SetActive(x2MoneyUI, IsOn(states.X2Bet));
		if(null != x2MoneyLabel)
		{
			x2MoneyLabel.text = CommonTools.MoneyFormatKorean(states.X2BetMoney);
		}

		// Rebet

		GameState gameState = GameModule.GameMain.CurrentGameState;
		bool isPlayerMe = GameDefine.IsPlayerMe;
		bool isHide = false;
		// Rebet can only be hidden while seated in GS_BETTING_1. There it stays visible only if
		// Double, Reset, Pass and Deal are all 0; for example, Pass=1 hides it. In every other
		// state it is shown, with enablement still taken from the Rebet flag.
		if(isPlayerMe && gameState == GameState.GS_BETTING_1)
		{
			bool hasBetState = 
					IsOff( states.Double ) && 
					IsOff( states.Reset ) &&
					IsOff( states.Pass ) &&
					IsOff( states.Deal  );

			if (hasBetState) 
			{
				isHide = false;
			}
			else
			{
				isHide = true;
			}
		}
		else
		{
			isHide = false;
		}
		CommonTools.SetActive	   (rebet, !isHide);
	}

	private void SetDoubleEnable()
	{
		SetDoubleEnable(true);
	}
	
	private void SetDoubleDisable()
	{
		SetDoubleEnable(false);
	}

	private void SetDoubleEnable(bool value)
	{
	}
	
	/// <summary>
	/// Enables or disables the two observer-side entry buttons together.
	/// </summary>
	private void SetObserveButtonsEnable(bool value)
	{
		CommonTools.SetButtonEnable(buyin, value);
		CommonTools.SetButtonEnable(randomsit, value);
	}
	
	private void UpdateDouble()
	{
	}

	//랜덤 버튼은 가지고 있는 돈이 0이면 안됨
	private void UpdateRandomSit()
	{
		// Random sit is shown to an observer whose money is at least the table minimum and above
		// 0, and enabled while seats remain. For example, with a maximum of 5 and 5 players it is
		// visible but disabled. The >0 test matters when the table minimum is 0 or less.
		int maxPlayer = GameModule.GameMain.ConstMaxPlayer;		
		int playerCount = GameModule.GameMain.GetPlayerCount();

		//경우 1 : 플레이어가 바카라를 뷰하고 있고, 플레이어가 바카라에 앉아있지 않고, 플레이어가 가지고 있는 돈이 0보다 크면
		bool showRandomSit = 
								!GameDefine.IsPlayerMe && 
														GameDefine.MyMoney >= NmSingleton<GameDataMan>.Instance.Rule_TableMin() 
														&& GameDefine.MyMoney > 0 ? true : false;

		bool enableRandomSit = 
								!GameDefine.IsPlayerMe && 
															playerCount < maxPlayer
															? true : false;
		
		CommonTools.SetActive	   (randomsit, showRandomSit);

		CommonTools.SetButtonEnable(randomsit, enableRandomSit);
	}
	
	void UpdateBuyChipsButton()
	{	
		// For an observer, buy chips is the opposite of the money test for random sit. With money
		// below the table minimum it is active and enabled; at exactly the minimum it is hidden
		// and random sit is shown.
		bool activeBuyChips = (!GameDefine.IsPlayerMe && GameDefine.MyMoney < NmSingleton<GameDataMan>.Instance.Rule_TableMin()) ? true : false;
		
		CommonTools.SetActive(buychips, activeBuyChips);
		CommonTools.SetButtonEnable(buychips, activeBuyChips);
		
		TrackBuyChipsButton(activeBuyChips);
	}
	
	private void TrackBuyChipsButton(bool activeBuyChips)
	{
	}

	private void ShowWaiting(bool show)
	{
		// The waiting indicator is toggled by activation only.
		CommonTools.SetActive(waiting, show);
	}
	#endregion

	
	#region ClickCallbackFunction
	public void OnClickDeal()
	{
		if (null == gameMain) {
			return;
		}
		
		gameMain.OnClickDeal();

		// Tracking is logged after the click has been forwarded to gameMain.
		NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN("게임시작 버튼");
	}
	

	public void OnClickPass()
	{
		if (null == gameMain) {
			return;
		}
		
		gameMain.OnClickPass();

		NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN("패스 버튼");
	}

	public void OnClickRebet()
	{
		if (null == gameMain) {
			return;
		}
		
		gameMain.OnClickRebet();

		NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN("이전 베팅 버튼");
	}

	public void OnClickX2Bet()
	{
		if (null == gameMain) {
			return;
		}

		// x2 Bet

		gameMain.OnClickX2Bet();

		// The tracking label is chosen after OnClickX2Bet has run, based on gameMain.IsRebetable()
		// at that moment, which picks one of two labels.
		if(gameMain.IsRebetable())
		{
			NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN("x2배 버튼 > 칩 베팅 전");
		}
		else
		{
			NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN("x2배 버튼 > 칩 베팅 후");
		}
	}

	public void OnClickReset()
	{
		if (null == gameMain) 
		{
			return;
		}

		gameMain.OnClickReset();

		NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN("리셋 버튼");
	}

	/// <summary>
	/// Forwards only; no tracking event is logged for this button.
	/// </summary>
	public void OnClickRebetDouble()
	{
		if (null == gameMain) 
		{
			return;
		}
		
		gameMain.OnClickRebetDouble();
	}
	
	public void OnClickBuyIn()
	{
		if (null == gameMain) {
			return;
		}
		
		gameMain.OnClickBuyIn();
	}
	
	public void OnClickRandomSit()
	{
		if (null == gameMain) {
			return;
		}
		
		gameMain.OnClickRandomSit();
	}
	#endregion
	
	#region UtilFunction

	/// <summary>
	/// Refreshes the observer-side buttons from current money, seat count and seated state; called
	/// after join, sit and stand events.
	/// </summary>
	public void UpdatePlayButtons()
	{
		UpdateRandomSit();
		UpdateBuyChipsButton();
	}
	
	#endregion

	/// <summary>
	/// Only logs a tracking event; game state is not touched.
	/// </summary>
	public void OnClickObserver()
	{
		NmSingletonMono<UserTracking>.Instance.OneGroupEventSSN("관전 모드 알림 영역");
	}
}
#endregion

#region GameBaccarat Play Guide

/// <summary>
/// Tutorial overlay for betting. playGuide is indexed by GUIDESTATE value, so entry i is shown
/// while the state equals i, and index 2 is used directly as the deal hint. Progress moves Chip →
/// BettingZone → Deal → Complete and can step back on cancel or reset.
/// </summary>
public class BaccaratPlayGuide : MonoBehaviour
{
	/// <summary>
	/// None (-1) matches no playGuide index, so no hint is shown in that state.
	/// </summary>
	private enum GUIDESTATE
	{
		//1.칩클릭
		//2.베팅존 클릭
		//3.게임시작 클릭
		//4.가이드 완료

		None = -1,
		Chip = 0, // 칩 클릭 가이드
		BettingZone = 1, // 베팅존 클릭 가이드
		Deal = 2, // 게임시작버튼 클릭 가이드
		Complete = 3, // 가이드 완료
	}

	[SerializeField]
	private GUIDESTATE guideState = GUIDESTATE.None;
	[SerializeField]
	private GALVELIOGameSSN gameSSN = GALVELIOGameSSN.NGSSN_BACCARAT;
	[SerializeField]
	private GameObject[] playGuide;
	
	void Awake()
	{
		guideState = GUIDESTATE.None;

		// Both sit events share one handler and both stand events share another, so joining
		// already seated behaves like sitting down.
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerSitdown", OnPlayerSitdown);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerSitdownOnJoin", OnPlayerSitdown);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerStandUp", OnPlayerStandUp);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnPlayerStandUpExit", OnPlayerStandUp);
	}

	void OnDestroy()
	{
		// Removal is skipped when the callback singleton is no longer active.
		if(!NmSingletonMono<BaccaratCallback>.IsActive)	
		{
			return;
		}

		NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnPlayerSitdown", OnPlayerSitdown);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnPlayerSitdownOnJoin", OnPlayerSitdown);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnPlayerStandUp", OnPlayerStandUp);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnPlayerStandUpExit", OnPlayerStandUp);
		
		// 베팅존 클릭 등록된 콜백들을 제거
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnClickBettingZone", OnClickBettingZone);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnCancelBettingZone", OnCancelBettingZone);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnEnterBetting0", OnEnterBetting0);
		NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnLeaveBetting0", OnLeaveBetting0);
	}

	void OnPlayerSitdown(object message)
	{
		PlayerInfo playerInfo = (PlayerInfo)message;
		if (playerInfo.GameUserInfo.USN == GameDefine.MyUSN)
		{
			// 베팅존 클릭했는지 체크
			NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnClickBettingZone", OnClickBettingZone);
			NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnCancelBettingZone", OnCancelBettingZone);
			NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnEnterBetting0", OnEnterBetting0);
			NmSingletonMono<BaccaratCallback>.Instance.Callback.AddCallback("OnLeaveBetting0", OnLeaveBetting0);			
			
			// Outside the two betting states the guide is not drawn yet; OnEnterBetting0 will draw
			// it when betting starts.
			if(GameModule.GameMain.CurrentGameState != GameState.GS_BETTING_0 &&
					GameModule.GameMain.CurrentGameState != GameState.GS_BETTING_1)
			{
				return;
			}

			UpdateGuideState();
		}
	}
	
	void UpdateGuideState()
	{
		BaccaratMain gameMain = GameModule.GameMain as BaccaratMain;
		// When gameMain.IsBetDone(BETROUND_MIN) is true, every hint is hidden. Otherwise the state
		// is reloaded from PlayerPrefs: "TRUE" gives Complete and anything else restarts at Chip.
		// Progress within an unfinished guide therefore restarts at Chip on each call.
		if (gameMain.IsBetDone(BCR_BETROUND.BETROUND_MIN))
		{
			DisableAll();
		}
		else
		{
			guideState = PlayerPrefs.GetString(gameSSN.ToString() + ".BETTING") == "TRUE" ? GUIDESTATE.Complete : GUIDESTATE.Chip;
			for(int i=0; i<playGuide.Length; i++)
			{
				// With Complete (3), only an entry at index 3, if the array has one, is shown.
				playGuide[i].SetActive((int)guideState == i);
			}
		}
	}
	
	void DisableAll()
	{
		for (int i = 0;i < playGuide.Length;i ++)
		{
			playGuide[i].SetActive(false);
		}
	}

	void OnEnterBetting0(object message)
	{
		UpdateGuideState();
	}

	void OnPlayerStandUp(object message)
	{
		int standPlayerUSN = (int)message;
		if(standPlayerUSN == GameDefine.MyUSN)
		{
			// The pending delayed deal hint is cancelled so it cannot appear after the player has
			// stood up.
			CancelInvoke("ShowDealGuide");
			DisableAll();	

			if(NmSingletonMono<BaccaratCallback>.IsActive)	
			{
				// 베팅존 클릭 등록된 콜백들을 제거
				NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnClickBettingZone", OnClickBettingZone);
				NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnCancelBettingZone", OnCancelBettingZone);
				NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnEnterBetting0", OnEnterBetting0);
				NmSingletonMono<BaccaratCallback>.Instance.Callback.RemoveCallback("OnLeaveBetting0", OnLeaveBetting0);
			}

		}
	}
	
	void OnLeaveBetting0(object message)
	{
		// Hides all hints and cancels the delayed deal hint, but leaves guideState unchanged.
		CancelInvoke("ShowDealGuide");
		DisableAll();
	}
	
	public void OnClickChip()
	{
		// 칩 클릭시 베팅존 표시
		if (guideState != GUIDESTATE.Chip)
		{
			return;
		}
		
		NextGuide();
	}

	public void OnClickRebet()
	{
		// Rebet is treated like a betting-zone click with no message.
		OnClickBettingZone(null);
	}

	public void OnClickBettingZone(object message)
	{
		// Clicks outside GS_BETTING_0 and GS_BETTING_1 never move the guide.
		if(GameModule.GameMain.CurrentGameState != GameState.GS_BETTING_0 &&
				GameModule.GameMain.CurrentGameState != GameState.GS_BETTING_1)
		{
			return;
		}

		BaccaratMain gameMain = GameModule.GameMain as BaccaratMain;
		switch(guideState)
		{
		case GUIDESTATE.Chip: // 칩 클릭 상태에서 베팅존 클릭시 표시
			// From Chip, a bet that is already dealable, such as one placed by rebet, jumps
			// straight to the deal hint; otherwise the guide moves to BettingZone.
			if (gameMain.IsDealable())
			{
				NextGuide(GUIDESTATE.Deal);
			} 
			else
			{
				NextGuide();
			}
			break;
		// From BettingZone the guide moves to Deal only once dealing is possible.
		case GUIDESTATE.BettingZone: // 베팅존 클릭 가이드 상태에서 베팅존 클릭시 표시/숨김
			if (gameMain.IsDealable())
			{
				NextGuide();
			}
			break;
		case GUIDESTATE.Complete: // 가이드 완료 후에도 베팅을 한 경우 게임시작 버튼 표시/숨김
			if (gameMain.IsDealable())
			{
				// After completion, the deal hint reappears after 2 seconds. Deal, reset, cancel,
				// leaving betting and standing up all cancel it by name.
				Invoke("ShowDealGuide", 2f);
			}
			break;
		default:
			return;
		}
	}

	public void OnClickDeal()
	{
		switch (guideState)
		{
		case GUIDESTATE.Deal:
			{
				// Writing "TRUE" means later calls to UpdateGuideState start at Complete rather
				// than Chip.
				guideState = GUIDESTATE.Complete;
				PlayerPrefs.SetString(gameSSN.ToString()+".BETTING", "TRUE");
				playGuide[2].SetActive(false);	
			}
			break;
		case GUIDESTATE.Complete:
			{
				CancelInvoke("ShowDealGuide");
				playGuide[2].SetActive(false);	
			}
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Called only through Invoke and CancelInvoke by its string name, so renaming it silently
	/// breaks those calls.
	/// </summary>
	void ShowDealGuide()
	{
		playGuide[2].SetActive(true);
	}

	/// <summary>
	/// Pass is handled like leaving betting round 0.
	/// </summary>
	public void OnClickPass()
	{
		OnLeaveBetting0(null);
	}

	public void OnCancelBettingZone(object message)
	{
		// After completion, a cancel only hides the deal hint once the bet is no longer dealable.
		if(guideState == GUIDESTATE.Complete)
		{
			BaccaratMain gameMain = GameModule.GameMain as BaccaratMain;
			if (gameMain.IsDealable() == false)
			{
				CancelInvoke("ShowDealGuide");
				playGuide[2].SetActive(false);	
			}
			
			return;
		}

		// Before completion, the guide steps back only when the local player's total bet reaches
		// 0. For example, removing the last chip while in Deal returns the guide to BettingZone.
		BACCARAT.PLAYERBETTING betInfo = NmSingletonMono<BaccaratDataPool>.Instance.PlayerBetting[GameDefine.MyUSN];
		if (betInfo.betting.Total() == 0)
		{
			PrevGuide();
		}
	}
	
	public void OnClickReset()
	{
		switch (guideState) 
		{
		// Reset steps back exactly one state, so from Deal it goes to BettingZone, not to Chip.
		case GUIDESTATE.BettingZone:
			PrevGuide();
			break;
		case GUIDESTATE.Deal:
			PrevGuide();
			break;
		case GUIDESTATE.Complete:
			{
				CancelInvoke("ShowDealGuide");
				playGuide[2].SetActive(false);	
			}
			break;
		default:
			return;
		}

	}
	
	void NextGuide()
	{
		if (guideState == GUIDESTATE.Complete)
		{
			return;
		}
		
		// The post-increment hides the current entry and then shows the next one. For example,
		// from Chip (0) it hides playGuide[0], the state becomes BettingZone (1), and playGuide[1]
		// is shown.
		playGuide[(int)guideState++].SetActive(false);
		playGuide[(int)guideState].SetActive(true);
	}

	void NextGuide(GUIDESTATE state)
	{
		// Jumps directly to the given state, hiding the current entry and showing the target's
		// entry.
		playGuide[(int)guideState].SetActive(false);
		guideState = state;
		playGuide[(int)guideState].SetActive(true);
	}
	
	void PrevGuide()
	{
		if (guideState == GUIDESTATE.Chip)
		{
			return;
		}
		
		// Mirror of NextGuide: from Deal (2) it hides playGuide[2], the state becomes BettingZone
		// (1), and playGuide[1] is shown. It does nothing at Chip.
		playGuide[(int)guideState--].SetActive(false);
		playGuide[(int)guideState].SetActive(true);
	}
}
#endregion
