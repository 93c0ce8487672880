/*
 * Drives one baccarat seat's player on top of GamePlayer and passes what it learns to its
 * BaccaratPlayerUI. In Awake it registers its handlers by string key on the BaccaratCallback
 * singleton. Each handler takes an untyped param, casts it to the expected message, and reacts
 * only when the message's USN matches this seat's GetUSN(). SitDown and StandUp switch the
 * empty-seat marker, and the table-stuff methods pass through to the UI when it is a
 * BaccaratPlayerUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Lordedor.Protocol.Baccarat;
using DrareVo.Common;
using Lordedor.Protocol.Room;


/// <summary>
/// 게임별로 플레이어들의 커스텀 기능을 구현
/// 바카라 플레이어의 Behaviour
/// </summary>
public class BaccaratPlayer : GamePlayer {
    private const string LP = "BaccaratPlayer ] ";

    [SerializeField]
    private BaccaratPlayerUI    ui;

    private AudioSource         timerSoundPlayer = null;

    protected override void Awake() {
        base.Awake();

		// Each BaccaratPlayer registers the same keys in its own Awake, so the handlers below
		// compare USNs to decide which seat reacts. Both the notify key and the adjust key go to
		// OnRcvBetAmountNtf, so an adjustment is shown exactly like a new bet amount.
		NmSingletonMono< BaccaratCallback >.Instance.Callback.AddCallback( "OnRcvBetAmountNtf" ,         OnRcvBetAmountNtf );
		NmSingletonMono< BaccaratCallback >.Instance.Callback.AddCallback( "OnRcvBetAmountAdjustNtf" ,  OnRcvBetAmountNtf );
		NmSingletonMono< BaccaratCallback >.Instance.Callback.AddCallback( "OnPlayerSitdown",           OnPlayerSitdown );
        NmSingletonMono< BaccaratCallback >.Instance.Callback.AddCallback( "OnPlayerSitdownOnJoin",     OnPlayerSitdownOnJoin );
		NmSingletonMono< BaccaratCallback >.Instance.Callback.AddCallback( "OnRcvResultNtf",            OnRcvResultNtf );
		NmSingletonMono< BaccaratCallback >.Instance.Callback.AddCallback( "OnAssignPlayerBetting",     OnAssignPlayerBetting );
		NmSingletonMono< BaccaratCallback >.Instance.Callback.AddCallback( "OnUpdatePlayerBetting",     OnUpdatePlayerBetting );
		NmSingletonMono< BaccaratCallback >.Instance.Callback.AddCallback( "OnClearPlayerBetting",      OnClearPlayerBetting );
    }

    private void OnDestroy() {
		// Stops any timer sound still playing so it does not outlive this player.
		if (timerSoundPlayer != null ) {
			timerSoundPlayer.Stop();
		}
    }

	// 게임 시작
	protected override void Start() {
		base.Start();
	}

	// 프레임 처리
	protected override void Update () {
		base.Update();
	}

    // 새로운 게임 셋팅
    public override void ResetNewGame() {
        base.ResetNewGame();

		// UI
        Invalidate();
    }

    public override void Clear() {
        base.Clear();

        StopTimerAni();
    }

    /// <summary>
    /// 베팅 금액이 넘어왔다.
    /// </summary>
    private void OnRcvBetAmountNtf( object param ) {
		Msg_BCR_BetAmountNtf notification = param as Msg_BCR_BetAmountNtf;
		// Only the seat named in the message reacts. After the bet UI update, the message's Money
		// value replaces the shown balance.
		if ( notification.USN == GetUSN() ) {
			ui.OnRcvBetAmountNtf( param );

			ui.UpdateMoney( notification.Money );
		}
    }

	private void OnClearPlayerBetting( object param ) {
		ui.OnClearPlayerBetting( param );
	}

	private void OnAssignPlayerBetting( object param ) {
		// param is expected to be a dictionary of bets keyed by USN. This seat looks up only its
		// own entry, and it also checks that the entry's own USN equals the key. A missing key
		// leaves the UI unchanged.
		Dictionary< int , BACCARAT.PLAYERBETTING > bettings = param as Dictionary< int , BACCARAT.PLAYERBETTING >;
		int usn = GetUSN();
		if ( bettings.ContainsKey( usn ) ) {
			BACCARAT.PLAYERBETTING betting = bettings[ usn ];
			if ( betting.USN == usn ) {
				ui.OnUpdatePlayerBetting( betting );
			}
		}
	}

	private void OnUpdatePlayerBetting( object param ) {
		// This is a direct cast rather than `as`, so param must hold a BACCARAT.PLAYERBETTING.
		BACCARAT.PLAYERBETTING betting = (BACCARAT.PLAYERBETTING)param;
		if ( betting.USN == GetUSN() ) {
			ui.OnUpdatePlayerBetting( betting );
		}
	}

	private void OnPlayerSitdown(object param) {
        if (ui != null) {
            // Passes whether this seat belongs to the local user, so the highlight follows the
            // local user's seat.
            ui.ShowHighlight(IsMe());
        }
    }

    private void OnPlayerSitdownOnJoin(object param) {
        if (ui != null) {
            ui.ShowHighlight(IsMe());
        }
    }

    /// <summary>
    /// 게임의 결과 수신
    /// </summary>
    /// <param name="param"></param>
    public void OnRcvResultNtf(object param) {
		Msg_BCR_Result notification = param as Msg_BCR_Result;

        // Scans all players' results for this seat's USN and applies that player's final Money. It
        // breaks after the first match, and it skips null results and results without PlayerInfo.
        // If ui is null, nothing is updated.
        int count = notification.Results.Count;
        for (int i = 0; i < count; ++i ) {
            BCR_PlayerResult result = notification.Results[i];
            if (result != null) {
                PlayerInfo playerInfo   = result.PlayerInfo;
                if (playerInfo != null && null != ui) {
                    if (playerInfo.GameUserInfo.USN == GetUSN()) {
                        ui.UpdateMoney(playerInfo.GameUserInfo.Money);
                        break;
                    }
                }
            }
        }
    }

	private void SetTimerAni( float stateTime , float remainTime ) {
	}

	IEnumerator ShowTimer(float delayTime)
	{
		yield return null;
	}

	/// <summary>
	/// 타이머 애니메이션 멈춤.
	/// </summary>
	private void StopTimerAni() {
	}

    /// <summary>
    /// UI얻기
    /// </summary>
    /// <returns></returns>
    public override GamePlayerUI GetUI() {
        // Returns the serialized BaccaratPlayerUI as the base type; the table-stuff methods below
        // cast it back.
        return ui;
    }

	public override void SitDown( PlayerInfo playerInfo , bool isOnJoin ) {
		base.SitDown( playerInfo, isOnJoin );        
        
        // Once someone sits, the empty-seat marker is hidden; StandUp shows it again.
        ui.ShowSeat(false); // seat 은 제거 한다.

		// The sit effect plays only for a live sit-down, not when seats are restored while joining
		// a room (isOnJoin true). The mine flag compares with GameDefine.MyUSN so the effect can
		// differ for the local user.
		if ( false == isOnJoin ) {
            if (null != ui) {
                bool isMine = (playerInfo.GameUserInfo.USN == GameDefine.MyUSN);
                ui.ShowSitEffect(true, isMine);
            }
		}
    }

    public override void StandUp() {
        base.StandUp();

        if (null != ui) {
            ui.ShowSeat(true);
        }
    }

    private void UpdateUIBettingSymbols() {
    }

    private void UpdateUIBettingZone() {
    }

	// UI 갱신
	protected override void OnUpdateUI () {
		// The base refresh runs first, then the baccarat-specific betting symbols and zone.
		base.OnUpdateUI();

        UpdateUIBettingSymbols();
        UpdateUIBettingZone();
	}

    /// <summary>
    /// 채팅을 받음
    /// </summary>
    public override void OnRcvChatting(string msg) {
        if (ui != null) {
            ui.OnRcvChatting(msg);
        }
    }

    /// <summary>
    /// Waits one frame before passing the chat text to the UI.
    /// </summary>
    IEnumerator ShowChattingBubble(string msg) {
        yield return null;

        if (ui != null) {
            ui.OnRcvChatting(msg);
        }
    }   
   
    public void HideTableStuffs() {
        // If there is no UI, or it is not a BaccaratPlayerUI, this call and the table-stuff calls
        // below do nothing.
        BaccaratPlayerUI playerUI = GetUI() as BaccaratPlayerUI;
        if (playerUI != null) {
            playerUI.HideTableStuffs();
        }
    }

    public void ShowTableStuffChoice(List<BCR_TableStuffElem> stuffs) {
        BaccaratPlayerUI playerUI = GetUI() as BaccaratPlayerUI;
        if (playerUI != null) {
            playerUI.ShowTableStuffChoice(stuffs);
        }
    }

    public void ThrowTableStuff(BCR_TABLE_STUFF tableStuff, Vector3 receivePos) {
        BaccaratPlayerUI playerUI = GetUI() as BaccaratPlayerUI;
        if (playerUI != null) {
            // The UI's coroutine runs on this player's MonoBehaviour, so Unity stops it if this
            // player is disabled or destroyed.
            StartCoroutine(playerUI.ThrowTableStuff(tableStuff, receivePos));
        }
    }

    public Vector3 GetTableStuffReceivePos() {
        BaccaratPlayerUI playerUI = GetUI() as BaccaratPlayerUI;
        if (playerUI != null) {
            return playerUI.GetTableStuffReceivePos();
        }

        // Falls back to the origin when there is no BaccaratPlayerUI; callers cannot tell this
        // apart from a real position at the origin.
        return Vector3.zero;
    }
}
