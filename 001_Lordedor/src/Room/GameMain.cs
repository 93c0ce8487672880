using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DrareVo.Common;
using DataPool;
using KLP;
using Lordedor.Protocol;
using Lordedor.Protocol.Room;
using Lordedor.Vsp.GRCClient;

/// <summary>
/// The room controller of a game scene: the game state, the seats and their players, and the
/// messages of the Game group. GameModule routes the room's messages here and each game derives
/// its own (BaccaratMain). The scene's GameMain registers itself with GameModule in Awake and asks
/// for the room snapshot in Start.
/// </summary>
public abstract class GameMain : GameWnd
{
	//================================================================
	// Variables
	//================================================================
	/// <summary>
	/// The state the server last set. Bit-coded, see GameState and IsSubsetGameState.
	/// </summary>
	protected GameState gameState = GameState.GS_INVALID;

	/// <summary>
	/// How long the current state lasts, in seconds.
	/// </summary>
	protected float stateTime = 0f;

	/// <summary>
	/// Number of seats. Taken from the room's game in Awake; a game may set its own there.
	/// </summary>
	protected int constMaxPlayer = 0;

	[SerializeField]
	protected GameProfilePopup gameProfilePopup;
	[SerializeField]
	protected GameProfilePopup myGameProfilePopup;
	[SerializeField]
	protected GameDealerPopup dealerPopup;
	[SerializeField]
	protected GameBuyInPopup buyInPopup;
	[SerializeField]
	protected GameJoinBuyInButton joinBuyInButton;
	[SerializeField]
	protected GameRefillBuyMoneyButton refillBuyMoneyButton;
	[SerializeField]
	protected CasinoBuyMoney casinoBuyMoney;

	/// <summary>
	/// USN of the player who leads the betting, from the sit-down and stand-up notices.
	/// </summary>
	private int bettingBossUSN = 0;

	/// <summary>
	/// Set when the room was joined during a result, so the result of that round is not to be
	/// shown. Cleared when the next game starts.
	/// </summary>
	private bool isSkipResultData = false;

	//================================================================
	// Properties
	//================================================================
	public GameState CurrentGameState { get { return gameState; } }
	public float StateTime { get { return stateTime; } }
	public int ConstMaxPlayer { get { return constMaxPlayer; } }
	protected bool IsSkipResultData { get { return isSkipResultData; } }

	protected abstract GameMainUI GetUI();
	public abstract GamePlayer GetPlayer(int index);
	public abstract GamePlayerUI GetPlayerUI(int index);

	//================================================================
	// Unity
	//================================================================
	protected virtual void Awake()
	{
		constMaxPlayer = GameDefine.GetMaxPlayer(NmSingleton<GameDataMan>.Instance.GetGSSN());

		GameModule.GameMain = this;
	}

	/// <summary>
	/// The room's popups start closed, and each seat's player is joined to the player UI of the
	/// same number and starts empty. Then GameModule is told the scene is ready, which asks the
	/// server for the room snapshot.
	/// </summary>
	protected virtual void Start()
	{
		if (gameProfilePopup != null)
			gameProfilePopup.SetActive(false);
		if (myGameProfilePopup != null)
			myGameProfilePopup.SetActive(false);
		if (dealerPopup != null)
			dealerPopup.SetActive(false);
		if (buyInPopup != null)
			buyInPopup.SetActive(false);

		for (int i = 0; i < constMaxPlayer; ++i)
		{
			GamePlayer player = GetPlayer(i);
			if (player == null)
				continue;

			player.SetUI(GetPlayerUI(i), i);
			player.StandUp();
		}

		KLPMessageMonoSingleton<GameModule>.Instance.OnGameMainObjectStarted(this);
	}

	/// <summary>
	/// Redraws every seat and the main UI.
	/// </summary>
	protected override void OnUpdateUI()
	{
		base.OnUpdateUI();

		for (int i = 0; i < constMaxPlayer; ++i)
		{
			GamePlayer player = GetPlayer(i);
			if (player != null)
				player.Invalidate();
		}

		GameMainUI ui = GetUI();
		if (ui != null)
			ui.Invalidate();
	}

	/// <summary>
	/// Empties the table before the room is loaded again: every seat stands up and the state goes
	/// back to GS_INVALID.
	/// </summary>
	public virtual void Clear()
	{
		for (int i = 0; i < constMaxPlayer; ++i)
		{
			GamePlayer player = GetPlayer(i);
			if (player == null)
				continue;

			player.StandUp();
			player.Clear();
		}

		gameState = GameState.GS_INVALID;
		stateTime = 0f;
		bettingBossUSN = 0;
		isSkipResultData = false;

		Invalidate();
	}

	//================================================================
	// Game state
	//================================================================
	/// <summary>
	/// True when every bit of mask is set in the current state, e.g. GS_BETTING matches
	/// GS_BETTING_0 and GS_BETTING_1. GS_INVALID matches nothing.
	/// </summary>
	public bool IsSubsetGameState(GameState mask)
	{
		if (gameState == GameState.GS_INVALID)
			return false;

		return ((int)gameState & (int)mask) == (int)mask;
	}

	/// <summary>
	/// A game is running: the state carries GS_CKBM_PLAY.
	/// </summary>
	public bool IsGamePlaying()
	{
		return IsSubsetGameState(GameState.GS_CKBM_PLAY);
	}

	/// <summary>
	/// Leaves the current state, then enters the new one. time is the new state's length in
	/// milliseconds; data1 and data2 are the state's own values, passed to OnEnterGameState.
	/// </summary>
	public void ChangeGameState(GameState state, int time, int data1, int data2, bool isOnJoin)
	{
		// OnLeaveGameState still sees the old state in gameState.
		OnLeaveGameState(state);

		gameState = state;
		stateTime = time / 1000f;

		OnEnterGameState(data1, data2, isOnJoin);
	}

	/// <summary>
	/// Runs with gameState already set to the new state. A new game (GS_START) resets the seats.
	/// </summary>
	protected virtual void OnEnterGameState(int data1, int data2, bool isOnJoin)
	{
		if (gameState == GameState.GS_START)
		{
			isSkipResultData = false;
			ResetNewGame();
		}

		UpdateMainMenuBtnState(false);
		Invalidate();
	}

	/// <summary>
	/// Runs with gameState still the state being left. A round that ends closes the profile
	/// popups, whose figures the result changes.
	/// </summary>
	protected virtual void OnLeaveGameState(GameState nextGameState)
	{
		if (nextGameState == GameState.GS_RESULT)
		{
			CloseProfilePopups();
		}
	}

	public void SetSkipResultData(bool skip)
	{
		isSkipResultData = skip;
	}

	/// <summary>
	/// Tells the server this client is done with state (Game tag 1), so the flow can move on.
	/// </summary>
	public void NextFlowStateReq(GameState state)
	{
		GameNetwork.Send(GameAdlGroupID.GAGID_Game, (uint)Lordedor.Protocol.Game.TAGID._NextFlowState_Req_Tag, (int)state);
	}

	protected virtual void ResetNewGame()
	{
		for (int i = 0; i < constMaxPlayer; ++i)
		{
			GamePlayer player = GetPlayer(i);
			if (player != null && player.IsValid())
				player.ResetNewGame();
		}
	}

	//================================================================
	// Players
	//================================================================
	public GamePlayer FindPlayerBySeat(int seat)
	{
		if (seat < 0 || seat >= constMaxPlayer)
			return null;

		return GetPlayer(seat);
	}

	/// <summary>
	/// The seated player with this USN, or null. Empty seats never match, even for USN 0.
	/// </summary>
	public GamePlayer FindPlayer(int USN)
	{
		int seat = FindPlayerSeatIndex(USN);
		return (seat >= 0) ? GetPlayer(seat) : null;
	}

	/// <summary>
	/// The seat of the player with this USN, or -1.
	/// </summary>
	public int FindPlayerSeatIndex(int USN)
	{
		for (int i = 0; i < constMaxPlayer; ++i)
		{
			GamePlayer player = GetPlayer(i);
			if (player != null && player.IsValid() && player.GetUSN() == USN)
				return i;
		}
		return -1;
	}

	public int GetPlayerCount()
	{
		int count = 0;
		for (int i = 0; i < constMaxPlayer; ++i)
		{
			GamePlayer player = GetPlayer(i);
			if (player != null && player.IsValid())
				count++;
		}
		return count;
	}

	/// <summary>
	/// Seats the player at playerInfo.Seat. isOnJoin is true for the seats listed in the room
	/// snapshot, false for a live sit-down. Sitting down myself makes me a player.
	/// </summary>
	public virtual void PlayerSitdown(PlayerInfo playerInfo, bool isOnJoin = false)
	{
		GamePlayer player = FindPlayerBySeat(playerInfo.Seat);
		if (player == null)
			return;

		player.SitDown(playerInfo, isOnJoin);
		player.SetExitRegist(playerInfo.Exit_Regist);

		if (playerInfo.GameUserInfo.USN == GameDefine.MyUSN)
		{
			GameDefine.IsPlayerMe = true;
		}

		UpdateRoomBoss(GameDefine.RoomBossUSN);
		UpdateMainMenuBtnState(false);
	}

	/// <summary>
	/// A player of the snapshot who holds a seat but waits for the next game. The seat is shown as
	/// taken; the player's State says it is waiting.
	/// </summary>
	public void AddAWaiter(PlayerInfo playerInfo)
	{
		PlayerSitdown(playerInfo, true);
	}

	/// <summary>
	/// Empties the player's seat. exitRoom tells whether the player also left the room. Standing
	/// up myself makes me an observer.
	/// </summary>
	public virtual void PlayerStandUp(int USN, bool exitRoom)
	{
		if (gameProfilePopup != null)
			gameProfilePopup.OnPlayerStandUp(USN);
		if (myGameProfilePopup != null)
			myGameProfilePopup.OnPlayerStandUp(USN);

		GamePlayer player = FindPlayer(USN);
		if (player != null)
		{
			player.StandUp();
		}

		if (USN == GameDefine.MyUSN)
		{
			GameDefine.IsPlayerMe = false;
		}

		UpdateMainMenuBtnState(false);
	}

	/// <summary>
	/// The player record saved when a player stood up (room tag 28). A player still seated takes
	/// it; for me it also becomes my own record and money.
	/// </summary>
	public void SetPlayerInfo(PlayerInfo playerInfo, bool exitRoom)
	{
		if (playerInfo == null || playerInfo.GameUserInfo == null)
			return;

		int USN = playerInfo.GameUserInfo.USN;
		GamePlayer player = FindPlayer(USN);
		if (player != null)
		{
			player.PI = playerInfo;
		}

		if (USN == GameDefine.MyUSN)
		{
			GameDefine.MyInfo = playerInfo.GameUserInfo;
			UpdateMainMenuBtnState(exitRoom);
		}
	}

	/// <summary>
	/// The room boss gets the boss icon on its seat; every other seat loses it.
	/// </summary>
	public void UpdateRoomBoss(int roomBossUSN)
	{
		GameDefine.RoomBossUSN = roomBossUSN;

		for (int i = 0; i < constMaxPlayer; ++i)
		{
			GamePlayer player = GetPlayer(i);
			if (player == null)
				continue;

			CommonTools.SetActive(player.RoomBossIcon, player.IsValid() && player.GetUSN() == roomBossUSN);
		}
	}

	public void UpdateDealer(int dealerUSN)
	{
		GameDefine.DealerUSN = dealerUSN;
	}

	public void UpdateBoss(int bossUSN)
	{
		bettingBossUSN = bossUSN;
	}

	/// <summary>
	/// Shows the exit or observe reservation (ReserveHandleKind) on the player's seat.
	/// </summary>
	public void UpdateExitRegist(int USN, int registSitdown)
	{
		GamePlayer player = FindPlayer(USN);
		if (player != null)
		{
			player.SetExitRegist(registSitdown);
		}
	}

	/// <summary>
	/// The player who may start the game: by default the one who leads the betting.
	/// </summary>
	protected virtual int GetGameStartAuthorizedUSN()
	{
		return bettingBossUSN;
	}

	public virtual bool IsEnablePlayerStandUp(int USN)
	{
		GamePlayer player = FindPlayer(USN);
		return player != null && player.IsEnableStandUp();
	}

	/// <summary>
	/// Turns the seats so the one shown at myUIPosition comes to position 0, where my own seat is
	/// drawn: each seat's player takes the UI that many positions before its current one.
	/// </summary>
	public virtual void AdjustMyPlayerUIPosition(int myUIPosition)
	{
		if (constMaxPlayer <= 0 || myUIPosition == 0)
			return;

		for (int i = 0; i < constMaxPlayer; ++i)
		{
			GamePlayer player = GetPlayer(i);
			if (player == null)
				continue;

			GamePlayerUI oldUI = GetPlayerUI(player.UIPosition);
			if (oldUI != null)
				player.DeatchUI(oldUI);

			int position = (player.UIPosition - myUIPosition + constMaxPlayer) % constMaxPlayer;
			player.SetUI(GetPlayerUI(position), position);
		}

		OnChangePlayerUIPosition();
	}

	/// <summary>
	/// After the seats were turned, every seat is drawn again and the boss icon moves with its
	/// seat.
	/// </summary>
	protected virtual void OnChangePlayerUIPosition()
	{
		UpdateRoomBoss(GameDefine.RoomBossUSN);
		Invalidate();
	}

	//================================================================
	// Room
	//================================================================
	/// <summary>
	/// The room snapshot has been applied (GameModule). Sets whether I play here and brings the
	/// room UI to its starting look; a first join also shows the table's rules for a while.
	/// </summary>
	public virtual void OnJoinRoom(int emptySeat, bool isReconnect, bool isInvited)
	{
		GameDefine.IsPlayerMe = (FindPlayer(GameDefine.MyUSN) != null);
		GameDefine.IsFirstInviteeMe = isInvited && !GameDefine.IsPlayerMe;

		GameMainUI ui = GetUI();
		if (ui != null)
			ui.InitializeUIStatus();

		UpdateRoomBoss(GameDefine.RoomBossUSN);
		UpdateMainMenuBtnState(false);

		if (!isReconnect && dealerPopup != null)
		{
			StartCoroutine(dealerPopup.ShowOnRoomJoin());
		}

		Invalidate();
	}

	/// <summary>
	/// A sit-down was refused (room tag 4): I stay in the room as an observer.
	/// </summary>
	public void OnJoinRoomObserver()
	{
		GameDefine.IsPlayerMe = (FindPlayer(GameDefine.MyUSN) != null);
		UpdateMainMenuBtnState(false);
	}

	public virtual void OnSitDownReject()
	{
		UpdateMainMenuBtnState(false);
	}

	/// <summary>
	/// Someone left the room (GameModule.OnExitRoom). A player who left without a stand-up notice
	/// loses the seat here. My own exit closes my room windows.
	/// </summary>
	public virtual void OnExitRoom(int USN)
	{
		if (FindPlayer(USN) != null)
		{
			PlayerStandUp(USN, true);
		}

		if (USN == GameDefine.MyUSN)
		{
			CloseProfilePopups();
			if (buyInPopup != null)
				buyInPopup.SetActive(false);

			PopupTools.ShowLoading(false);
		}
	}

	/// <summary>
	/// Asks the server to take me out of the seat or the room (room tag 6, Msg_ExitStandUp). The
	/// RESERVE_ kinds are done by the server at a safe point of the round and come back as my exit
	/// (room tag 8) with the same reason, room and invitation, which GameModule.OnExitRoom follows.
	/// </summary>
	public void OnClickExitGame(EXIT_TYPE type, RoomID roomID = null, int inviterUSN = 0, INVITEE_SEAT inviteeSeatType = INVITEE_SEAT.INVITEE_SEAT_NONE)
	{
		Msg_ExitStandUp msg = new Msg_ExitStandUp();
		msg.Reason = (int)type;
		if (roomID != null)
			msg.RoomID = roomID;
		msg.InviterUSN = inviterUSN;
		msg.InviteeSeatType = (int)inviteeSeatType;

		// Hidden again by the reservation notice (room tag 9) or by my exit.
		PopupTools.ShowLoading(true);

		GameNetwork.Send(GameAdlGroupID.GAGID_Room, (uint)Lordedor.Protocol.Room.TAGID._Exit_StandUp_Req_Tag, msg);
	}

	/// <summary>
	/// Asks the room for my free refill (Game tag 8). The refilled money comes back as a money
	/// notice.
	/// </summary>
	public void OnClickRefill(int USN)
	{
		GameNetwork.Send(GameAdlGroupID.GAGID_Game, (uint)Lordedor.Protocol.Game.TAGID._FreeRefill_Req_Tag, USN);
	}

	/// <summary>
	/// Opens the buy-in popup, which picks the amount within the table's limits and my money.
	/// </summary>
	public void OnClickBuyIn()
	{
		if (buyInPopup != null)
		{
			buyInPopup.SetActive(true);
		}
	}

	/// <summary>
	/// After a no-money exit I stay in the room, and the chip guide offers a refill or chips.
	/// </summary>
	public void OnShowRefillPopup()
	{
		UpdateMainMenuBtnState(false);
		PopupTools.CreatePokerchipGuidePopup();
	}

	/// <summary>
	/// The servers go down for inspection now: the game ends and I am taken out of the room, where
	/// the stored notice is shown.
	/// </summary>
	public void OnNoticeNtf_INSPECTION_INSTANTLY()
	{
		KLPMessageMonoSingleton<GameModule>.Instance.OnExitRoom(EXIT_TYPE.EXIT_MAINTENANCE, GameDefine.MyUSN);
	}

	/// <summary>
	/// The connection dropped: room messages stop until the room is joined again, and my room
	/// windows close.
	/// </summary>
	public virtual void OnDisconnectedNetwork()
	{
		GameNetwork.isGameMsgEnable = false;
		CloseProfilePopups();
	}

	/// <summary>
	/// External money went over my limit (room tag 20): the seat takes the new money, and the
	/// amount set aside is kept for the notice a game shows.
	/// </summary>
	public virtual void OnRcvOccurExtMoneyNtf(Msg_OccurExtMoney msg)
	{
		GamePlayer player = FindPlayer(msg.USN);
		if (player != null)
		{
			player.Money = msg.Money;
		}
		else if (msg.USN == GameDefine.MyUSN)
		{
			GameDefine.MyMoney = msg.Money;
		}

		NmSingleton<ClientInfo>.Instance.moneyExceededByLimitMoney = (msg.USN == GameDefine.MyUSN) ? msg.ExtMoney : 0;

		if (msg.USN == GameDefine.MyUSN)
		{
			// The lobby shows its limit popup for it (LobbyMain.CheckPlayerAlarm).
			NmSingleton<ClientInfo>.Instance.hasLimitMoneyExceeded = true;
			UpdateMainMenuBtnState(false);
		}
	}

	/// <summary>
	/// Outside changes to my money (refill, purchase, safe) wait while I take part in a game.
	/// </summary>
	public bool IsEnableChangeMyMoneyByOutside()
	{
		GamePlayer me = FindPlayer(GameDefine.MyUSN);
		return me == null || !(IsGamePlaying() && me.IsGameJoiner());
	}

	/// <summary>
	/// An idle client may be disconnected unless it takes part in the running game.
	/// </summary>
	public bool IsEnableNoActionDisconnect()
	{
		return IsEnableChangeMyMoneyByOutside();
	}

	/// <summary>
	/// By default only seated players chat.
	/// </summary>
	public virtual bool IsEnableChat()
	{
		return GameDefine.IsPlayerMe;
	}

	//================================================================
	// Main menu
	//================================================================
	public void UpdateMainMenuBtnState()
	{
		UpdateMainMenuBtnState(false);
	}

	/// <summary>
	/// An observer who can afford the table sees the join button, one who cannot sees refill and
	/// chip buying; a player sees neither. dontShowObserveState hides both for an observer too.
	/// Money that no longer covers the table, outside a game I take part in, gets the room's refill
	/// or chip buying (CasinoBuyMoney); money that covers it again hides them.
	/// </summary>
	protected virtual void UpdateMainMenuBtnState(bool dontShowObserveState)
	{
		bool showObserve = !GameDefine.IsPlayerMe && !dontShowObserveState;
		bool canSit = CanAffordTable();

		if (joinBuyInButton != null)
			joinBuyInButton.SetActive(showObserve && canSit);
		if (refillBuyMoneyButton != null)
			refillBuyMoneyButton.SetActive(showObserve && !canSit);
		if (casinoBuyMoney != null && canSit)
			casinoBuyMoney.HideRefillAndBuyChips();
		else if (casinoBuyMoney != null && IsEnableChangeMyMoneyByOutside())
			casinoBuyMoney.ShowRefillOrBuyChips();

		OnUpdateBuyInInfo();
	}

	/// <summary>
	/// Join is possible while I can afford the table and a seat is free.
	/// </summary>
	public virtual void OnUpdateBuyInInfo()
	{
		if (joinBuyInButton != null)
		{
			joinBuyInButton.OnUpdateBuyInInfo();
			joinBuyInButton.SetEnableJoinButton(CanAffordTable() && GetPlayerCount() < constMaxPlayer);
		}
	}

	private bool CanAffordTable()
	{
		long myMoney = GameDefine.MyMoney;
		return myMoney > 0 && myMoney >= NmSingleton<GameDataMan>.Instance.Rule_TableMin();
	}

	//================================================================
	// Input
	//================================================================
	/// <summary>
	/// Shows the profile popup of the player at the seat: my own popup for my seat.
	/// </summary>
	public virtual void OnClickPlayer(int seat)
	{
		GamePlayer player = FindPlayerBySeat(seat);
		if (player == null || !player.IsValid())
			return;

		GameProfilePopup popup = player.IsMe() ? myGameProfilePopup : gameProfilePopup;
		if (popup != null)
		{
			popup.Show(player.PI);
		}
	}

	/// <summary>
	/// The back key in the room: first the room's open windows close, one level at a time; when
	/// none is open, it asks whether to leave the room.
	/// </summary>
	public void OnKeyUpEscape()
	{
		if (OnKeyUpEscape1())
			return;

		OnKeyUpEscape2();
	}

	/// <summary>
	/// Closes the topmost open room window. Returns false when none was open.
	/// </summary>
	public virtual bool OnKeyUpEscape1()
	{
		if (buyInPopup != null && buyInPopup.OnKeyUpEscape())
			return true;

		if (CloseProfilePopups())
			return true;

		return GameChat.OnKeyUpEscape();
	}

	/// <summary>
	/// Asks whether to leave the room; leaving reserves my exit.
	/// </summary>
	public virtual bool OnKeyUpEscape2()
	{
		PopupTools.CreateConfirmPopup(SettingSystem.Instance.Localize("Game.Exit.Confirm"), (bool ok) =>
		{
			if (ok)
				OnClickExitGame(EXIT_TYPE.RESERVE_EXIT);
		});
		return true;
	}

	/// <summary>
	/// Admin commands typed in the chat. "/deck c1 .. c5" sets the next cards and "/mission n"
	/// runs test mission n (Test group).
	/// </summary>
	public virtual void OnAdminCommand(string command)
	{
		if (string.IsNullOrEmpty(command))
			return;

		string[] words = command.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length < 2)
			return;

		List<int> values = new List<int>();
		for (int i = 1; i < words.Length && values.Count < 5; ++i)
		{
			int value;
			if (!int.TryParse(words[i], out value))
				return;
			values.Add(value);
		}

		if (words[0] == "/deck")
		{
			uint tag = (uint)Lordedor.Protocol.Test.TAGID._TEST_SETDECK_Tag;
			switch (values.Count)
			{
				case 1: GameNetwork.Send(GameAdlGroupID.GAGID_Test, tag, values[0]); break;
				case 2: GameNetwork.Send(GameAdlGroupID.GAGID_Test, tag, values[0], values[1]); break;
				case 3: GameNetwork.Send(GameAdlGroupID.GAGID_Test, tag, values[0], values[1], values[2]); break;
				case 4: GameNetwork.Send(GameAdlGroupID.GAGID_Test, tag, values[0], values[1], values[2], values[3]); break;
				default: GameNetwork.Send(GameAdlGroupID.GAGID_Test, tag, values[0], values[1], values[2], values[3], values[4]); break;
			}
		}
		else if (words[0] == "/mission")
		{
			GameNetwork.Send(GameAdlGroupID.GAGID_Test, (uint)Lordedor.Protocol.Test.TAGID._TEST_MISSION_Tag, values[0]);
		}
	}

	/// <summary>
	/// Returns true when a profile popup was open.
	/// </summary>
	private bool CloseProfilePopups()
	{
		bool closed = false;
		if (gameProfilePopup != null && gameProfilePopup.IsVisible())
		{
			gameProfilePopup.Close();
			closed = true;
		}
		if (myGameProfilePopup != null && myGameProfilePopup.IsVisible())
		{
			myGameProfilePopup.Close();
			closed = true;
		}
		return closed;
	}

	//================================================================
	// Game group messages
	//================================================================
	/// <summary>
	/// Messages of the groups other than Room (GameModule.OnRcvGameMsg). The Game group is handled
	/// here; a game handles its own group and passes the rest on to base.
	/// </summary>
	public virtual void OnRcvMsg(GameAdlGroupID groupID, uint tagID, MemoryStream stream)
	{
		if (groupID != GameAdlGroupID.GAGID_Game)
			return;

		switch ((Lordedor.Protocol.Game.TAGID)(int)tagID)
		{
			case Lordedor.Protocol.Game.TAGID._GameStateChange_Tag:
				OnRcvGameStateChange(stream);
				break;
			case Lordedor.Protocol.Game.TAGID._Chatting_Tag:
				OnRcvChatting(stream);
				break;
			case Lordedor.Protocol.Game.TAGID._Emoticon_Tag:
				OnRcvEmoticon(stream);
				break;
		}
	}

	/// <summary>
	/// Game tag 0 has no struct of its own: after the tag come int32 state (a GameState value) and
	/// int32 time (the state's length in milliseconds), then optionally int32 data1 and int32
	/// data2, the state's own values (0 when not sent).
	/// </summary>
	void OnRcvGameStateChange(MemoryStream stream)
	{
		int state = GameNetwork.GetData(stream);
		int time = GameNetwork.GetData(stream);
		int data1 = (stream.Length - stream.Position >= 4) ? GameNetwork.GetData(stream) : 0;
		int data2 = (stream.Length - stream.Position >= 4) ? GameNetwork.GetData(stream) : 0;

		ChangeGameState((GameState)state, time, data1, data2, false);
	}

	/// <summary>
	/// A chat line (Msg_Chatting) goes to the chat list and to the speaker's bubble. It counts as
	/// unread unless the chat list is open.
	/// </summary>
	void OnRcvChatting(MemoryStream stream)
	{
		Msg_Chatting msg = new Msg_Chatting();
		if (!GameNetwork.Load(msg, stream))
			return;

		bool isMe = (msg.USN == GameDefine.MyUSN);
		GameChat.AddChatMessage(msg.NickName, msg.Message, isMe);

		GamePlayer player = FindPlayer(msg.USN);
		if (player != null)
		{
			player.OnRcvChatting(msg.Message);
		}

		if (!(GameChat.IsActive() && GameChat.IsChatMode()))
		{
			KLPMessageMonoSingleton<GameModule>.Instance.AddChatCount();
		}
	}

	/// <summary>
	/// int32 USN then int32 emoticon (GameDefine.Emoticon), as GameEmoticon sends them.
	/// </summary>
	void OnRcvEmoticon(MemoryStream stream)
	{
		int USN = GameNetwork.GetData(stream);
		int emoticon = GameNetwork.GetData(stream);

		GamePlayer player = FindPlayer(USN);
		if (player != null)
		{
			player.OnRcvEmoticon(emoticon);
		}
	}
}
