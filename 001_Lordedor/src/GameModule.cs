/*
 * Loads game scenes and routes room-level network messages for the game that is being played.
 * OnRcvGameMsg reads a group ID and a tag from each forwarded payload. A room-info reply runs
 * LoadGame, which resets shared game state, stores the room data and loads the scene that matches
 * the room's SSN and category. While GameNetwork.isGameMsgEnable is false, every message is
 * dropped except room info, the join snapshot and three error or exit tags. The join snapshot sets
 * the flag to true and fills GameDefine and the scene's GameMain. Other room tags update players,
 * observers or money, and tags from any other group go to GameMain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using KLP;
using DrareVo.Common;
using Lordedor.Protocol;
using Lordedor.Protocol.Room;
using DataPool;

/// <summary>
/// Singleton component that links the network layer to the current scene's GameMain, which every
/// handler below reads through the static property.
/// </summary>
public class GameModule : KLPMessageMonoSingleton<GameModule>
{
	/// <summary>
	/// Shared observer list. It is replaced by the join snapshot's list, grows and shrinks with
	/// join and exit notifications, and is emptied by UnLoadGame.
	/// </summary>
	public static List<ObserverInfo> Observers = new List<ObserverInfo>();

	[SerializeField]
	private GameMain gameMain;
	/// <summary>
	/// Static access goes through the singleton instance, so reading or setting it needs that
	/// instance.
	/// </summary>
	public static GameMain GameMain
	{
		get { return KLPMessageMonoSingleton<GameModule>.Instance.gameMain; }
		set { KLPMessageMonoSingleton<GameModule>.Instance.gameMain = value; }
	}

	public System.Action onAddChatCount = null;
	public System.Action<int> onUnreadChatCount = null;
	private int unreadChatCount = 0;
	public System.Action onRcvRoomSnapshotOnJoin = null;
	/// <summary>
	/// The setter clamps at zero and always notifies listeners, even when the value does not
	/// change. For example, setting -3 stores 0 and sends 0.
	/// </summary>
	public int UnreadChatCount
	{
		get { return unreadChatCount; }
		set
		{
			unreadChatCount = System.Math.Max(value, 0);
			if(onUnreadChatCount != null)
				onUnreadChatCount(unreadChatCount);
		}
	}

	/// <summary>
	/// onAddChatCount fires before the increment, so its listeners still see the old count.
	/// onUnreadChatCount then receives the new count.
	/// </summary>
	public void AddChatCount()
	{
		if(onAddChatCount != null)
			onAddChatCount();
		++UnreadChatCount;
	}

	protected override void Awake()
	{
		base.Awake();
		// The string names the handler method below, so the string and OnRcvGameMsg must be
		// renamed together.
		ForwardRoomContents.Instance.AddAnswerCallback(this, "OnRcvGameMsg");
	}
	protected override void OnDestroy()
	{
		// Unregistering is skipped when the forwarder is not active.
		if (ForwardRoomContents.IsActive)
			ForwardRoomContents.Instance.RemoveAnswerCallback(this, "OnRcvGameMsg");

		RemoveCallback();

		base.OnDestroy();
	}

	/// <summary>
	/// An msn of 1 selects GostopMoney. An msn of 2, or any other value, selects PokerMoney, so msn
	/// 7 reads PokerMoney.
	/// </summary>
	public long GetMyMoney(int msn)
	{
		long myMoney = 0;

		switch (msn)
		{
			case 1:
				myMoney = MyInfo.Instance.GostopMoney;
				break;
			case 2:
				myMoney = MyInfo.Instance.PokerMoney;
				break;
			default:
				myMoney = MyInfo.Instance.PokerMoney;
				break;
		}

		return myMoney;
	}

	/// <summary>
	/// Uses the same msn mapping as GetMyMoney, so a value written under one msn reads back under
	/// the same msn.
	/// </summary>
	public void SetMyMoney(int msn, long myMoney)
	{
		switch (msn)
		{
			case 1:
				MyInfo.Instance.GostopMoney = myMoney;
				break;
			case 2:
				MyInfo.Instance.PokerMoney = myMoney;
				break;
			default:
				MyInfo.Instance.PokerMoney = myMoney;
				break;
		}
	}

	/// <summary>
	/// Returns true outside the GameIn state or when no scene is present. Only a running game with
	/// a GameMain gets to refuse.
	/// </summary>
	public bool IsEnableChangeMyMoneyByOutside()
	{
		if (KLPMessageMonoSingleton<Sequence>.Instance.State == Sequence.ClientState.GameIn)
		{
			if (GameMain != null)
			{
				return GameMain.IsEnableChangeMyMoneyByOutside();
			}
		}

		return true;
	}

	/// <summary>
	/// Does nothing when isReconnect is false. When it is true, it requests room info, and the
	/// reply reaches OnRcvRoomInfo and then the private overload below.
	/// </summary>
	public void LoadGame(bool isReconnect)
	{
		if (isReconnect)
			GameNetwork.Send(GameAdlGroupID.GAGID_Room, (uint)Lordedor.Protocol.Room.TAGID._RoomInfo_Tag);
	}

	/// <summary>
	/// Sets the client state to GameIn, clears the previous game data and stores the new room
	/// before loading its scene. It returns false when the room has no scene mapping, and the
	/// caller then unloads.
	/// </summary>
	private bool LoadGame(Msg_RoomInfo msg)
	{
		Sequence sequence = KLPMessageMonoSingleton<Sequence>.Instance;
		sequence.State = Sequence.ClientState.GameIn;

		InitCallback();

		GameChatFilter.Instance.Initialize();

		// The message gate closes here and reopens only when OnRcvGameMsg sees the join snapshot.
		// Messages that belong to the old room are dropped in the meantime.
		GameNetwork.isGameMsgEnable = false;

		GameDefine.Clear();

		GameMain gameMain = GameMain;
		if (gameMain != null)
		{
			GameMain.Clear();
		}

		RoomInfo roomInfo = msg.RoomInfo;
		RoomID roomID = roomInfo.RoomID;

		GameDataMan.Instance.SetGameRoomInfo(msg.RoomInfo, msg.Categories);

		string scene = GetGameSceneName((GALVELIOGameSSN)roomID.SSN, (uint)roomID.Category);
		// An unmapped SSN yields null, which aborts the load.
		if (string.IsNullOrEmpty(scene))
		{
			return false;
		}

		// GetLastGSSN is read before SetLastRoomID below records this room, so the comparison is
		// with the previous room. When the SSN matches, the coroutine reloads the scene directly.
		// That path does not call OnLoadGameComplete, unlike CommonTools.LoadScene.
		if (GameDataMan.Instance.GetLastGSSN() == (ulong)roomID.SSN)
		{
			StartCoroutine(SameSceneLoadLevel(scene));
		}
		else
		{
			CommonTools.LoadScene(scene, OnLoadGameComplete);
		}

		GameDataMan.Instance.SetLastRoomID(roomID);
		return true;
	}

	/// <summary>
	/// Slot SSNs put category minus one, as two digits, after their prefix. For example,
	/// SLOTMACHINE_B00 with category 3 gives "MACHINE-B0002", and with category 12 gives
	/// "MACHINE-B0011". Any other SSN returns null.
	/// </summary>
	public static string GetGameSceneName(GALVELIOGameSSN ssn, uint category)
	{
		string sceneName = null;
		switch (ssn)
		{
			case GALVELIOGameSSN.NGSSN_BLACKJACK_MULTI:
				sceneName = "BlackjackMulti";
				break;
			case GALVELIOGameSSN.NGSSN_BACCARAT:
				sceneName = "Baccarat";
				break;
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_A00:
				sceneName = string.Format("MACHINE-A00{0:D2}", category - 1);
				break;
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_B00:
				sceneName = string.Format("MACHINE-B00{0:D2}", category - 1);
				break;
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_C00:
				sceneName = string.Format("MACHINE-C00{0:D2}", category - 1);
				break;
			case GALVELIOGameSSN.NGSSN_SLOTMACHINE_D00:
				sceneName = string.Format("MACHINE-D00{0:D2}", category - 1);
				break;
		}

		return sceneName;
	}

    /// <summary>
    /// Yields once per frame until the load finishes. If LoadSceneAsync returns no operation, the
    /// player is sent back through SequenceGame.ReturnTo.
    /// </summary>
    public IEnumerator SameSceneLoadLevel(string sceneName)
    {
        UnityEngine.AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
        if (async != null)
        {
            while (async.isDone == false)
            {
                yield return null;
            }
        }
        else
        {
            KLPMessageMonoSingleton<SequenceGame>.Instance.ReturnTo();
        }
    }


    /// <summary>
    /// GameDataMan is cleared only when it is active. The gate is closed and the observers are
    /// dropped. The method always returns true.
    /// </summary>
    public bool UnLoadGame()
	{
		RemoveCallback();

		GameDefine.Clear();
		if (GameDataMan.IsActive)
			GameDataMan.Instance.ClearAll();

		GameNetwork.isGameMsgEnable = false;

		Observers.Clear();
		return true;
	}


	void InitCallback()
	{
	}
	void RemoveCallback()
	{
	}

	public void OnLoadGameComplete()
	{
	}

	/// <summary>
	/// Calls from any GameMain other than the one held here are ignored. The loading indicator
	/// shown here is hidden at the end of OnRcvRoomSanpshotOnJoin, after the requested snapshot
	/// arrives.
	/// </summary>
	public void OnGameMainObjectStarted(GameMain gameMain)
	{
		if (this.gameMain != gameMain)
		{
			return;
		}

		if (KLPConnector.Instance.IsConnected)
		{
			PopupTools.ShowLoading(true);

			GameNetwork.Send(GameAdlGroupID.GAGID_Room, (uint)Lordedor.Protocol.Room.TAGID._RoomSnapshot_OnJoin_Tag, (int)GameVersionCheck.GameVersion);
		}
	}

	/// <summary>
	/// Returns false with no scene present; otherwise the result comes from GameDefine.IsPlayerMe.
	/// </summary>
	public bool IsGamePlayMode()
	{
		if (GameMain == null)
		{
			return false;
		}

		return GameDefine.IsPlayerMe;
	}

	/// <summary>
	/// The parameter is ignored. The notice is passed on only when a scene is present.
	/// </summary>
	void OnDisconnectedNetwork(object param)
	{
		if (GameMain != null)
		{
			GameMain.OnDisconnectedNetwork();
		}
	}

	/// <summary>
	/// Forces a disconnect only when all three hold: the client state is GameIn, a GameMain exists,
	/// and that GameMain allows disconnecting for no action.
	/// </summary>
	public void OnCheckLastUserActionTimeOut(object param)
	{
		if (KLPMessageMonoSingleton<Sequence>.Instance.State == Sequence.ClientState.GameIn)
		{
			if (GameMain != null)
			{
				if (GameMain.IsEnableNoActionDisconnect() == true)
				{
					KLPMessageMonoSingleton<Sequence>.Instance.ForceDisconnectWithPopup();
				}
			}
		}
	}

	/// <summary>
	/// Closing the gate means game messages that arrive while paused are dropped, apart from room
	/// info and the exempt tags.
	/// </summary>
	public void OnPause()
	{
		Msg_UserNetworkPauseStatus msg = new Msg_UserNetworkPauseStatus();
		msg.IsPause = true;
		GameNetwork.Send(GameAdlGroupID.GAGID_Room, (uint)Lordedor.Protocol.Room.TAGID._UserNetworkPauseStatus_Tag, msg);
		GameNetwork.isGameMsgEnable = false;
	}
	/// <summary>
	/// After the resume notice, room info is requested again, and the reply runs the full LoadGame
	/// path.
	/// </summary>
	public void OnResume()
	{
		Msg_UserNetworkPauseStatus msg = new Msg_UserNetworkPauseStatus();
		msg.IsPause = false;
		GameNetwork.Send(GameAdlGroupID.GAGID_Room, (uint)Lordedor.Protocol.Room.TAGID._UserNetworkPauseStatus_Tag, msg);

		LoadGame(true);
	}

	/// <summary>
	/// The payload starts with the group ID and then the tag, read in that order. Each handler then
	/// reads the rest of the same stream from that position.
	/// </summary>
	public void OnRcvGameMsg(IAnswer ans)
	{
		KLP.ForwardFromRoomContents answer = ans as KLP.ForwardFromRoomContents;
		using (System.IO.MemoryStream stream = new System.IO.MemoryStream(answer.ContentsMessage))
		{
			stream.Position = 0;

			GameAdlGroupID adlGroupID = (GameAdlGroupID)GameNetwork.GetData(stream);
			uint tag = (uint)GameNetwork.GetData(stream);

			// Room info is handled before the gate check, because LoadGame runs while the gate is
			// closed and would otherwise never see its own reply.
			if (adlGroupID == GameAdlGroupID.GAGID_Room)
			{
				switch (tag)
				{
					case (uint)Lordedor.Protocol.Room.TAGID._RoomInfo_Tag:
						OnRcvRoomInfo(stream); return;

				}
			}

			// While the gate is closed, the join snapshot opens it and continues. Error,
			// force-exit and version-mismatch tags pass through but leave the gate closed. Every
			// other message is dropped.
			if (GameNetwork.isGameMsgEnable == false)
			{
				if (adlGroupID == GameAdlGroupID.GAGID_Room && tag == (uint)Lordedor.Protocol.Room.TAGID._RoomSnapshot_OnJoin_Tag)   // 내 방입장은 제외하고 처리한다.
				{
					GameNetwork.isGameMsgEnable = true;
				}
				else if (adlGroupID == GameAdlGroupID.GAGID_Room && (tag == (uint)Lordedor.Protocol.Room.TAGID._Ntf_Error_Tag ||
																		tag == (uint)Lordedor.Protocol.Room.TAGID._ForceExit_Tag ||
																		tag == (uint)Lordedor.Protocol.Room.TAGID._MismatchVersion_Tag))
				{
					// GameMsgEnable을 Pass처리한다.
				}
				else
				{
					return;
				}
			}

			// Room tags that are not listed below fall through and are ignored. Messages from
			// other groups reach GameMain only when it is present.
			if (adlGroupID == GameAdlGroupID.GAGID_Room)
			{
				switch ((Lordedor.Protocol.Room.TAGID)(int)tag)
				{
					case Lordedor.Protocol.Room.TAGID._Ntf_Error_Tag:
						OnRcvNtfError(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._RoomSnapshot_OnJoin_Tag:
						OnRcvRoomSanpshotOnJoin(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._SitDown_Reject_Tag:
						OnRcvSitDownReject(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._PlayerInfo_OnSitDown_Tag:
						OnRcvPlayerInfoOnSitDown(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._Ntf_StandUp_Tag:
						OnRcvNtfStandUp(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._Exit_Tag:
						OnRcvExit(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._Ntf_Regist_Exit_StandUp_Tag:
						OnRcvNtfRegistExitStandUp(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._RoomJoin_Ntf_Tag:
						OnRcvRoomJoinNtf(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._RoomExit_Ntf_Tag:
						OnRcvRoomExitNtf(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._DisconnectPlayer_Tag:
						OnRcvDisconnectPlayer(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._ReconnectPlayer_Tag:
						OnRcvReconnectPlayer(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._ForceExit_Tag:
						OnRcvForceExit(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._MismatchVersion_Tag:
						OnRcvMismatchVersion(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._ChangeMoneyNtfFromBilling_Tag:
						OnRcvChangeMoneyNtfFromBilling(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._ChangeMoneyNtf_Tag:
						OnRcvChangeMoneyNtf(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._PlayerInfo_OnStandUpDBSave_Tag:
						OnRcvPlayerInfoOnStandUpDBSave(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._Occur_ExtMoney_Ntf_Tag:
						OnRcvOccurExtMoneyNtf(stream);
						break;
					case Lordedor.Protocol.Room.TAGID._Accuse_Tag:
						OnRcvAccuse(stream);
						break;
				}
			}
			else if (GameMain)
			{
				GameMain.OnRcvMsg(adlGroupID, tag, stream);
			}
		}
	}

	/// <summary>
	/// Reads one result code and shows its enum name in a top-layer popup.
	/// </summary>
	void OnRcvNtfError(System.IO.MemoryStream stream)
	{
		RESULT_CODE resultCode = (RESULT_CODE)GameNetwork.GetData(stream);

		PopupTools.CreateCommonConfirmPopup("에러", resultCode.ToString(), null, "확인", 0f, PopupLayer.Max);
	}

	/// <summary>
	/// The server date is set before the scene loads. If LoadGame fails, the data it stored is
	/// cleared and the player is sent back.
	/// </summary>
	void OnRcvRoomInfo(System.IO.MemoryStream stream)
	{
		Msg_RoomInfo msg = new Msg_RoomInfo();
		GameNetwork.Load(msg, stream);

		ServerDate.SetDate(msg.ServerDate);

		if (LoadGame(msg) == false)
		{
			UnLoadGame();
			KLPMessageMonoSingleton<SequenceGame>.Instance.ReturnTo();
		}
	}

	/// <summary>
	/// Fills GameDefine first, then adjusts the local player's UI position, seats players, adds
	/// waiters and applies the room state.
	/// </summary>
	void OnRcvRoomSanpshotOnJoin(System.IO.MemoryStream stream)
	{
		Msg_RoomSnapshot_OnJoin msg = new Msg_RoomSnapshot_OnJoin();
		bool bDeserialize = GameNetwork.Load(msg, stream);

		GameDefine.MyInfo = msg.MyInfo;
		GameDefine.RoomBossUSN = msg.RoomBossUSN;
		GameDefine.GameInfo = msg.GameInfo;
		GameDefine.IsPracticeGame = System.Convert.ToBoolean(msg.PlayingPractice);
		GameDefine.IsReconnect = System.Convert.ToBoolean(msg.IsReconnect);

		// The UI position is taken from whichever player FindPlayerBySeat returns for the empty
		// seat offered by the server.
		GamePlayer gp = GameMain.FindPlayerBySeat(msg.EmptySeat);
		if (gp != null)
		{
			GameMain.AdjustMyPlayerUIPosition(gp.UIPosition);
		}

		for (int i = 0; i < msg.PlayerInfos.Count; i++)
		{
			PlayerInfo pi = msg.PlayerInfos[i];
			GameMain.PlayerSitdown(pi, true);
		}

		for (int i = 0; i < msg.AWaiterInfos.Count; i++)
		{
			PlayerInfo pi = msg.AWaiterInfos[i];
			GameMain.AddAWaiter(pi);
		}

		// The list from the message becomes the shared list, so later joins and exits change that
		// list.
		Observers = msg.ObserverInfos;

		GameState roomState = (GameState)msg.GameState;
		// A join during card-open, result or end sets the skip-result flag on GameMain before the
		// state is applied.
		if (roomState == GameState.GS_RESULT_CARDOPEN || roomState == GameState.GS_RESULT || roomState == GameState.GS_END)
		{
			GameMain.SetSkipResultData(true);
		}

		// Passing through GS_INVALID first means the room's state is applied as a change from
		// GS_INVALID, whatever state the scene held before.
		GameMain.ChangeGameState(GameState.GS_INVALID, -1, 0, 0, false);
		GameMain.ChangeGameState(roomState, msg.GameStateTime, 0, 0, true);

		GameDefine.GameInfo = msg.GameInfo;

		// 방 입장을 한 유저가 나 자신일 경우(observer 입장)
		GameMain.OnJoinRoom(msg.EmptySeat, msg.IsReconnect, msg.InviterUSN > 0);

		if (onRcvRoomSnapshotOnJoin != null)
			onRcvRoomSnapshotOnJoin();
		
		PopupTools.ShowLoading(false);
	}

	/// <summary>
	/// Shows a popup for every code except GRC_ERR_SITDOWN_INVITERISPLAYING, with text localized
	/// from "Game." plus the code name. On confirm, GRC_ERR_SITDOWN_NOTENOUGHMONEY reserves an
	/// exit, and other codes call OnSitDownReject. When a GameMain exists, the local player becomes
	/// an observer, with or without a popup.
	/// </summary>
	void OnRcvSitDownReject(System.IO.MemoryStream stream)
	{
		RESULT_CODE errorCode = (RESULT_CODE)GameNetwork.GetData(stream);

		if (errorCode != RESULT_CODE.GRC_ERR_SITDOWN_INVITERISPLAYING)
		{
			PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup("알림", 
                SettingSystem.Instance.Localize("Game."+errorCode.ToString()), () =>
			{
				if (errorCode == RESULT_CODE.GRC_ERR_SITDOWN_NOTENOUGHMONEY)
					GameModule.GameMain.OnClickExitGame(EXIT_TYPE.RESERVE_EXIT);
				else
					GameModule.GameMain.OnSitDownReject();
			}, "확인", 0f, PopupLayer.Max);
		}

		if (GameMain != null)
			GameMain.OnJoinRoomObserver();
	}

	/// <summary>
	/// Seats the player, then refreshes the room boss, dealer and betting boss from the same
	/// message.
	/// </summary>
	void OnRcvPlayerInfoOnSitDown(System.IO.MemoryStream stream)
	{
		Msg_PlayerInfo_OnSitDown msg = new Msg_PlayerInfo_OnSitDown();
		GameNetwork.Load(msg, stream);

		if (GameMain != null)
		{
			GameMain.PlayerSitdown(msg.PlayerInfo);
			GameMain.UpdateRoomBoss(msg.RoomBossUSN);
			GameMain.UpdateDealer(msg.NowDealerUSN);
			GameMain.UpdateBoss(msg.BettingBossUSN);
		}
	}

	void OnRcvNtfStandUp(System.IO.MemoryStream stream)
	{
		Msg_Ntf_StandUp msg = new Msg_Ntf_StandUp();
		GameNetwork.Load(msg, stream);

		if (GameMain != null)
		{
			GameMain.PlayerStandUp(msg.StandUpUSN, msg.ExitRoom);
			GameMain.UpdateRoomBoss(msg.RoomBossUSN);
			GameMain.UpdateDealer(msg.NowDealerUSN);
			GameMain.UpdateBoss(msg.BettingBossUSN);
		}
	}

	/// <summary>
	/// Always passes the local USN, so OnExitRoom goes past its USN check and acts on the message's
	/// reason.
	/// </summary>
	void OnRcvExit(System.IO.MemoryStream stream)
	{
		Msg_ExitStandUp msg = new Msg_ExitStandUp();
		GameNetwork.Load(msg, stream);

		OnExitRoom((EXIT_TYPE)msg.Reason, GameDefine.MyUSN, msg.RoomID, msg.InviterUSN, (INVITEE_SEAT)msg.InviteeSeatType);
	}

	/// <summary>
	/// Reads the USN and then the registration flag, in the order the server sends them.
	/// </summary>
	void OnRcvNtfRegistExitStandUp(System.IO.MemoryStream stream)
	{
		PopupTools.ShowLoading(false);

		int USN = GameNetwork.GetData(stream);
		int registSitdown = GameNetwork.GetData(stream);

		if (GameMain != null)
		{
			GameMain.UpdateExitRegist(USN, registSitdown);
		}
	}

	/// <summary>
	/// Adds the observer and posts a localized chat line with that observer's nickname.
	/// </summary>
	void OnRcvRoomJoinNtf(System.IO.MemoryStream stream)
	{
		Msg_RoomJoinExit_Ntf msg = new Msg_RoomJoinExit_Ntf();
		GameNetwork.Load(msg, stream);

		Observers.Add(msg.ObserverInfo);

		GameChat.AddInfoMessage(string.Format(SettingSystem.Instance.Localize("Game.Info.EnterRoom"), msg.ObserverInfo.NickName));
	}

	void OnRcvRoomExitNtf(System.IO.MemoryStream stream)
	{
		Msg_RoomJoinExit_Ntf msg = new Msg_RoomJoinExit_Ntf();
		bool bDeserialize = GameNetwork.Load(msg, stream);

		// Only the first observer with a matching USN is removed.
		bool bRemove = Observers.Remove(Observers.Find(x => x.USN == msg.ObserverInfo.USN));

		GameChat.AddInfoMessage(string.Format(SettingSystem.Instance.Localize("Game.Info.ExitRoom"), msg.ObserverInfo.NickName));

        // EXIT_NORMAL reaches the default case of OnExitRoom, which sends the player back, but
        // only when the USN is the local player's and the gate is open.
        OnExitRoom(EXIT_TYPE.EXIT_NORMAL, msg.ObserverInfo.USN);
    }

	/// <summary>
	/// Marks the player as disconnected; a USN with no seated player is ignored.
	/// </summary>
	void OnRcvDisconnectPlayer(System.IO.MemoryStream stream)
	{
		int USN = GameNetwork.GetData(stream);

		if (GameMain != null)
		{
			GamePlayer player = GameMain.FindPlayer(USN);
			if (player != null)
			{
				player.SetDisconnect(true);
			}
		}
	}

	/// <summary>
	/// Clears the disconnect mark; a USN with no seated player is ignored.
	/// </summary>
	void OnRcvReconnectPlayer(System.IO.MemoryStream stream)
	{
		int USN = GameNetwork.GetData(stream);

		if (GameMain != null)
		{
			GamePlayer player = GameMain.FindPlayer(USN);
			if (player != null)
			{
				player.SetDisconnect(false);
			}
		}
	}

	/// <summary>
	/// The gate is reopened before OnExitRoom runs, because that method returns early while the
	/// gate is closed. This tag can arrive while the gate is closed.
	/// </summary>
	void OnRcvForceExit(System.IO.MemoryStream stream)
	{
		PopupConfirm popup = PopupTools.CreateConfirmPopup(SettingSystem.Instance.Localize("Game.Error.ForceExit"), (bool okcancel) =>
		{
			GameNetwork.isGameMsgEnable = true;
			OnExitRoom(EXIT_TYPE.EXIT_FORCEEXIT, GameDefine.MyUSN);
		}, PopupLayer.Max);
	}

	/// <summary>
	/// Same flow as OnRcvForceExit: reopen the gate, then exit as a forced exit.
	/// </summary>
	void OnRcvMismatchVersion(System.IO.MemoryStream stream)
	{
		PopupConfirm popup = PopupTools.CreateConfirmPopup(SettingSystem.Instance.Localize("Game.Error.MismatchVersion"), (bool okcancel) =>
		{
			GameNetwork.isGameMsgEnable = true;
			OnExitRoom(EXIT_TYPE.EXIT_FORCEEXIT, GameDefine.MyUSN);
		}, PopupLayer.Max);
	}

	/// <summary>
	/// Acts only on the local player's USN and only when a scene exists. A seated player has the
	/// new amounts applied to their GamePlayer. Otherwise GameDefine.MyMoney and MyInfo are updated
	/// through the msn mapping.
	/// </summary>
	void OnRcvChangeMoneyNtfFromBilling(System.IO.MemoryStream stream)
	{
		Msg_ChangeMoneyNtfFromBilling msg = new Msg_ChangeMoneyNtfFromBilling();
		GameNetwork.Load(msg, stream);

		if (msg.USN != GameDefine.MyUSN)
		{
			return;
		}

		if (GameModule.GameMain != null)
		{
			GamePlayer gp = GameModule.GameMain.FindPlayer(msg.USN);
			if (gp != null)
			{
				gp.Money = msg.Money;
				gp.PI.GameUserInfo.FGameMoney = msg.FGameMoney;
			}
			else
			{
				GameDefine.MyMoney = msg.Money;
				GameModule.Instance.SetMyMoney(msg.MSN, msg.Money);
			}

			GameModule.GameMain.UpdateMainMenuBtnState();
		}
	}

	/// <summary>
	/// Same as the billing notice, except that an unseated player's amount goes straight to
	/// PokerMoney, whatever the MSN is.
	/// </summary>
	void OnRcvChangeMoneyNtf(System.IO.MemoryStream stream)
	{
		Msg_ChangeMoneyNtf msg = new Msg_ChangeMoneyNtf();
		GameNetwork.Load(msg, stream);

		if (msg.USN != GameDefine.MyUSN)
		{
			return;
		}

		if (GameModule.GameMain != null)
		{
			GamePlayer gp = GameModule.GameMain.FindPlayer(msg.USN);
			if (gp != null)
			{
				gp.Money = msg.Money;
				gp.PI.GameUserInfo.FGameMoney = msg.FGameMoney;
			}
			else
			{
				GameDefine.MyMoney = msg.Money;
				MyInfo.Instance.PokerMoney = msg.Money;
			}

			GameModule.GameMain.UpdateMainMenuBtnState();
		}
	}

	/// <summary>
	/// Passes the saved player info and the exit-room value to GameMain when it exists.
	/// </summary>
	void OnRcvPlayerInfoOnStandUpDBSave(System.IO.MemoryStream stream)
	{
		Msg_PlayerInfoOnStandUpDBSave msg = new Msg_PlayerInfoOnStandUpDBSave();
		GameNetwork.Load(msg, stream);

		if (GameMain != null)
		{
			GameMain.SetPlayerInfo(msg.PlayerInfo, msg.ExitRoom);
		}
	}

	/// <summary>
	/// Passes the message on to GameMain when it exists.
	/// </summary>
	void OnRcvOccurExtMoneyNtf(System.IO.MemoryStream stream)
	{
		Msg_OccurExtMoney msg = new Msg_OccurExtMoney();
		GameNetwork.Load(msg, stream);

		if (GameMain != null)
		{
			GameMain.OnRcvOccurExtMoneyNtf(msg);
		}
	}

	/// <summary>
	/// The popup's body text is localized from "Game.Accuse." plus the code name.
	/// </summary>
	void OnRcvAccuse(System.IO.MemoryStream stream)
	{
		RESULT_CODE errorCode = (RESULT_CODE)GameNetwork.GetData(stream);

		PopupTools.CreateCommonConfirmPopup(SettingSystem.Instance.Localize("Game.Accuse.Title"), SettingSystem.Instance.Localize("Game.Accuse." + errorCode.ToString()), null, "확인", 0f, PopupLayer.Max);
	}

	/// <summary>
	/// GameMain is told about every exit. The steps after that run only for the local USN while the
	/// gate is open. Closing the gate first means a repeated exit is ignored. The reserve cases
	/// pass roomID on to SequenceGame. The money-limit cases reopen the gate and show the refill
	/// popup, so the player stays in the room.
	/// </summary>
	public void OnExitRoom(EXIT_TYPE reason, int USN, RoomID roomID = null, int inviterUSN = 0, INVITEE_SEAT inviteeSeatType = INVITEE_SEAT.INVITEE_SEAT_NONE)
	{
		if (GameMain != null)
		{
			GameMain.OnExitRoom(USN);
		}

		if (USN != GameDefine.MyUSN)
		{
			return;
		}

		if (GameNetwork.isGameMsgEnable == false)
		{
			return;
		}

		GameNetwork.isGameMsgEnable = false;

		switch (reason)
		{
			case EXIT_TYPE.RESERVE_CREATE_ROOM:
				KLPMessageMonoSingleton<SequenceGame>.Instance.CreateAnotherRoom(roomID);
				break;

			case EXIT_TYPE.RESERVE_JOIN_OTHERROOM:
				KLPMessageMonoSingleton<SequenceGame>.Instance.ChangeRoom(roomID);
				break;

			case EXIT_TYPE.RESERVE_JOIN_FRIENDROOM:
				KLPMessageMonoSingleton<SequenceGame>.Instance.JoinFriendRoom(roomID);
				break;

			case EXIT_TYPE.RESERVE_JOIN_INVITEDROOM:
				KLPMessageMonoSingleton<SequenceGame>.Instance.JoinInvitedRoom(roomID, inviterUSN, inviteeSeatType);
				break;

			case EXIT_TYPE.EXIT_MAINTENANCE:
				KLPMessageMonoSingleton<Sequence>.Instance.State = Sequence.ClientState.GameIn;
				KLPMessageMonoSingleton<SequenceGame>.Instance.ReturnTo();
				break;
			case EXIT_TYPE.EXIT_FORCEEXIT:
				// A forced exit sets the client state to GameExit and the ClientInfo flag.
				KLPMessageMonoSingleton<Sequence>.Instance.State = Sequence.ClientState.GameExit;
				KLPMessageMonoSingleton<SequenceGame>.Instance.ReturnTo();
				ClientInfo.Instance.hasForceLobbyForMaintainMoney = true;
				break;

			case EXIT_TYPE.EXIT_NOMONEY:
			case EXIT_TYPE.EXIT_NOMONEY_WITHDRAW_SAFEMONEY:
			case EXIT_TYPE.EXIT_MINLIMITMONEY:
			case EXIT_TYPE.EXIT_MAXLIMITMONEY:
				GameNetwork.isGameMsgEnable = true;
				GameMain.OnShowRefillPopup();
				break;

			default:
				KLPMessageMonoSingleton<SequenceGame>.Instance.ReturnTo();
				break;
		}
	}

	/// <summary>
	/// Passes the key press to GameMain when it exists.
	/// </summary>
	public void OnKeyUpEscape()
	{
		if (GameMain != null)
		{
			GameMain.OnKeyUpEscape();
		}
	}

	/// <summary>
	/// Reads the serialized field, which holds the same object the GameMain property returns.
	/// </summary>
	public void OnNoticeNtf_INSPECTION_INSTANTLY()
	{
		if (gameMain != null)
		{
			gameMain.OnNoticeNtf_INSPECTION_INSTANTLY();
		}
	}
}
