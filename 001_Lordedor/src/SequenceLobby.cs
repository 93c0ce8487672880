/*
 * Lobby-level sequence singleton. On Awake it subscribes to money, message-count and channel
 * events from SequenceContents and to session and connection events from Sequence, does its own
 * work for some of them, and re-raises them on its own Callback so lobby views listen in one
 * place. JoinLobby moves the client state to LobbyIn and, unless loading, an invite or the intro
 * is in progress, unloads any game and loads the lobby. A duplicate-session flow asks the user
 * once, then retries login every three seconds up to ten times before offering to quit. Release
 * removes the subscriptions and destroys the instance.
 */
using WelvaDor.CommonModule;
using ServerData;
using Opencoding.CommandHandlerSystem.Commands;
using DataPool;
using KLP;
using DrareVo.Common;
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class SequenceLobby : KLPMessageMonoSingleton<SequenceLobby>, INmCallback
{
	// Logging prefix
	const string LP = "[SequenceLobby.";

	public NmCallback Callback { get { return callback; } }
	private NmCallback callback = new NmCallback();

	public enum LobbyLocation
	{
		MainLobby
	}
	public LobbyLocation Location;
	/// <summary>
	/// Stays true until the user picks the right-hand option of the duplicate notice, and
	/// OnJoinLobby resets it to true.
	/// </summary>
	private bool isFirstDuplicateConnection = true;
	/// <summary>
	/// Counts login retries in the duplicate flow. Going past retryJoinLobbyMaxCount ends in the
	/// quit popup, and a lobby join resets it to 0.
	/// </summary>
	private int retryJoinLobbyCount = 0;
	private const int retryJoinLobbyMaxCount = 10;
	/// <summary>
	/// Seconds between the disconnect-wait step and the next login attempt.
	/// </summary>
	private const float retryJoinLobbyTime = 3f;
	/// <summary>
	/// Records whether the waiting popup was requested through Callback, so create and close events
	/// stay paired.
	/// </summary>
	private bool isWaitingOtherPopupInstance = false;
	private bool throwOtherRegionsUserDisconnectReq = false;

	protected override void Awake()
	{
		base.Awake();
		KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.AddCallback("OnRefreshMoney", this.OnRefreshMoney);
		KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.AddCallback("OnAddMsgCountNtf", this.OnAddMsgCountNtf);
		KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.AddCallback("OnChangeChannelConfig", this.OnChangeChannelConfig);
		KLPMessageMonoSingleton<Sequence>.Instance.Callback.AddCallback("OnStartup", this.OnStartup);
		KLPMessageMonoSingleton<Sequence>.Instance.Callback.AddCallback("OnCreateSession", this.OnCreateSession);
		KLPMessageMonoSingleton<Sequence>.Instance.Callback.AddCallback("OnServerShutdown", this.OnServerShutdown);
		KLPMessageMonoSingleton<Sequence>.Instance.Callback.AddCallback("OnDisconnect", this.OnDisconnect);
		KLPMessageMonoSingleton<Sequence>.Instance.Callback.AddCallback("OnCloseConnection", this.OnCloseConnection);
	}

	public static void Release()
	{
		// Nothing happens if this singleton is not active. Each source singleton is checked with
		// IsActive before its callbacks are removed.
		if (!IsActive)
			return;

		if (KLPMessageMonoSingleton<SequenceContents>.IsActive)
		{
			KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.RemoveCallback("OnRefreshMoney", Instance.OnRefreshMoney);
			KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.RemoveCallback("OnAddMsgCountNtf", Instance.OnAddMsgCountNtf);
			KLPMessageMonoSingleton<SequenceContents>.Instance.Callback.RemoveCallback("OnChangeChannelConfig", Instance.OnChangeChannelConfig);
		}

		if (KLPMessageMonoSingleton<Sequence>.IsActive)
		{
			KLPMessageMonoSingleton<Sequence>.Instance.Callback.RemoveCallback("OnStartup", Instance.OnStartup);
			KLPMessageMonoSingleton<Sequence>.Instance.Callback.RemoveCallback("OnCreateSession", Instance.OnCreateSession);
			KLPMessageMonoSingleton<Sequence>.Instance.Callback.RemoveCallback("OnServerShutdown", Instance.OnServerShutdown);
			KLPMessageMonoSingleton<Sequence>.Instance.Callback.RemoveCallback("OnDisconnect", Instance.OnDisconnect);
			KLPMessageMonoSingleton<Sequence>.Instance.Callback.RemoveCallback("OnCloseConnection", Instance.OnCloseConnection);
		}

		KLPMessageMonoSingleton<SequenceLobby>.Destroy();
	}

	private void OnStartup(object message)
	{
		Callback.RaiseCallback("OnStartup", message);
	}

	private void OnServerShutdown(object message)
	{
		Callback.RaiseCallback("OnServerShutdown", message);
	}

	private void OnDisconnect(object message)
	{
		Callback.RaiseCallback("OnDisconnect", message);
	}

	private void OnCloseConnection(object message)
	{
		Callback.RaiseCallback("OnCloseConnection", message);
	}

	private void OnCreateSession(object message)
	{
		// Session creation is expected only in SessionOk, SessionDuplicate or InviteeSeatPushed.
		// Any other state goes to OnError, but the event is re-raised in every case.
		if (KLPMessageMonoSingleton<Sequence>.Instance.State == Sequence.ClientState.SessionOk
			|| KLPMessageMonoSingleton<Sequence>.Instance.State == Sequence.ClientState.SessionDuplicate
			|| KLPMessageMonoSingleton<Sequence>.Instance.State == Sequence.ClientState.InviteeSeatPushed)
		{
			// OK
		}
		else
			OnError(LP + "OnCreateSession] Invalid STATE:" + KLPMessageMonoSingleton<Sequence>.Instance.State.ToString());
		
		Callback.RaiseCallback("OnCreateSession", message);
	}

	public void JoinLobby()
	{
		// If the state is already LobbyIn, nothing happens. Otherwise the state passes through
		// LobbyWait and OnJoinLobby runs at once with a null message.
		if (KLPMessageMonoSingleton<Sequence>.Instance.State == Sequence.ClientState.LobbyIn)
		{
		}
		else
		{
			KLPMessageMonoSingleton<Sequence>.Instance.State = Sequence.ClientState.LobbyWait;
			this.OnJoinLobby(null);
		}
	}

	private void OnJoinLobby(object message)
	{
		PopupTools.ShowLoading(false);
		// The state must be LobbyIn before the exception check and listeners run. The
		// duplicate-flow flag and counter are reset so a later duplicate session starts again with
		// the notice.
		KLPMessageMonoSingleton<Sequence>.Instance.State = Sequence.ClientState.LobbyIn;
		CheckJoinLobbyException();
		isFirstDuplicateConnection = true;
		retryJoinLobbyCount = 0;
		Callback.RaiseCallback("OnJoinLobby", message);
	}

	public void ProceedDuplicateConnection()
	{
		// The first duplicate session shows the notice. After the user has chosen to end the other
		// connection, later ones go straight to the wait-and-retry step.
		if (isFirstDuplicateConnection)
			ShowDuplicateConnectionNoticePopup();
		else
			ProceedOtherRegionUserDisconnect();
	}

	private void ShowDuplicateConnectionNoticePopup()
	{
		PopupTools.ShowLoading(false);

		// Closes a waiting popup left from an earlier retry before the notice is shown.
		if (isWaitingOtherPopupInstance)
		{
			Callback.RaiseCallback("OnCloseWaitingForDisconnectOtherApp", null);
			isWaitingOtherPopupInstance = false;
		}

		NmSingletonMono<UserTracking>.Instance.BeginGroupEvent("중복 접속 알림 팝업");
		NmSingletonMono<UserTracking>.Instance.EndGroupEvent("중복 접속 알림 팝업");

		PopupCommonForm popup = PopupTools.CreateCommonYesNoTailsOverPopup("중복 접속 알림", "동일한 아이디로\n다른 곳에서 게임에 접속중입니다.", "기존 접속을 종료하시겠습니까?", null, null, "확인", "취소");
		// Left button: sets pass_IntroBI_and_WaitLogin, shows loading and logs out. Right button:
		// clears isFirstDuplicateConnection and starts the wait-and-retry loop.
		popup.SetLeftRightButton("접속대기", "접속종료", () =>
												   {
													   NmSingleton<ClientInfo>.Instance.pass_IntroBI_and_WaitLogin = true;
													   PopupTools.ShowLoading(true);
													   KLPMessageMonoSingleton<Sequence>.Instance.Logout();
												   },
												   () =>
												   {
													   isFirstDuplicateConnection = false;
													   ProceedOtherRegionUserDisconnect();
												   }, PopupCommonForm.ButtonStyleFlag.EMPHASIS, PopupCommonForm.ButtonStyleFlag.EMPHASIS);
	}

	private void ProceedOtherRegionUserDisconnect()
	{
		// The create event is raised only when no waiting popup is open.
		if (!isWaitingOtherPopupInstance)
		{
			Callback.RaiseCallback("OnCreateWaitingForDisconnectOtherApp", null);
			isWaitingOtherPopupInstance = true;
		}

		if (!throwOtherRegionsUserDisconnectReq)
		{
			throwOtherRegionsUserDisconnectReq = true;
		}

		// Invoke finds the method by its name string, so renaming InvokeSequenceLobbyRestart stops
		// the retry without a compile error.
		Invoke("InvokeSequenceLobbyRestart", retryJoinLobbyTime);
	}

	private void InvokeSequenceLobbyRestart()
	{
		// The count goes up before the check, so attempts 1 to 10 retry login and the 11th shows
		// the quit popup.
		retryJoinLobbyCount++;

		if (isWaitingOtherPopupInstance)
		{
			Callback.RaiseCallback("OnCloseWaitingForDisconnectOtherApp", null);
			isWaitingOtherPopupInstance = false;
		}

		NmSingletonMono<UserTracking>.Instance.BeginGroupEvent("중복 접속 알림 팝업");
		NmSingletonMono<UserTracking>.Instance.EndGroupEvent("중복 접속 알림 팝업");

		if (retryJoinLobbyCount > retryJoinLobbyMaxCount)
		{
			PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup("중복 접속 알림", "접속이 불가능하여 현재 앱을 종료합니다.", null, "종료");
			popup.SetCenterButton("종료", () => { CommonTools.ApplicationQuit(); });
		}
		else
		{
			throwOtherRegionsUserDisconnectReq = false;
			// Starts a new login. Only a successful lobby join (OnJoinLobby) resets the retry
			// count.
			KLPMessageMonoSingleton<Sequence>.Instance.TryKLPLogin(true);
		}
	}

	private void CheckJoinLobbyException()
	{
		// Each early return leaves the current game alone: while loading, while an invite push is
		// pending, or while the intro runs.
		if (LoadingStage.IsLoading)
		{
			return;
		}

		if (KLPMessageMonoSingleton<SequenceGame>.Instance.CheckPushInvite())
		{
			return;
		}

		if (KLPMessageMonoSingleton<Sequence>.Instance.RunIntro)
		{
			return;
		}

		// 강제적으로 게임 종료.
		KLPMessageMonoSingleton<GameModule>.Instance.UnLoadGame();

		// 강제 GameOut될 경우 lastJoinRoomSSN을 0으로 처리
		NmSingleton<GameDataMan>.Instance.SetLastRoomSSN(0);

		//위의 조건을 만족하지 않을경우 로비 입장
		if (KLPMessageMonoSingleton<SequenceLobby>.Instance.Location == LobbyLocation.MainLobby)
		{
			// The coroutine runs on this component, so it stops if this object is disabled or
			// destroyed.
			StartCoroutine(KLPMessageMonoSingleton<Sequence>.Instance.LoadLobby());
		}
	}

	private void OnRefreshMoney(object message)
	{
		// Null or non-dictionary payloads are dropped silently. A dictionary without cmoney goes
		// to OnError and is not re-raised.
		Dictionary<string, object> values = message as Dictionary<string, object>;
		if (values == null)
		{
			return;
		}

		if (!values.ContainsKey("cmoney"))
		{
			OnError(LP + "OnRefreshMoney] Invalid message");
			return;
		}
		// The value must be a boxed long. A boxed int or any other type makes this cast throw.
		long currentMoney = (long)values["cmoney"];
		Debug.Log(LP + "OnRefreshMoney] Before Money : " + NmSingleton<MyInfo>.Instance.PokerMoney + ", Receved Money : " + currentMoney);

		NmSingleton<MyInfo>.Instance.PokerMoney = currentMoney;

		Debug.Log(LP + "OnRefreshMoney] After Money : " + NmSingleton<MyInfo>.Instance.PokerMoney);

		// Below CommonDefine.RefillPokerMoney, refill information is requested before listeners
		// are told of the new amount.
		if (NmSingleton<MyInfo>.Instance.PokerMoney < CommonDefine.RefillPokerMoney)
			KLPMessageMonoSingleton<SequenceContents>.Instance.GetRefillInfo();		// 리필 가능 금액 확인

		Callback.RaiseCallback("OnRefreshMoney", message);
	}

	private void OnPMSNoAdmittanceInfoNotify(object message)
	{
	}

	private void OnPMSAdmittanceInfoNotify(object message)
	{
	}

	private void OnNoAdmittanceInformation(object message)
	{
	}

	public void OnAddMsgCountNtf(object message)
	{
		// Each notification adds exactly one unread message.
		NmSingleton<ClientInfo>.Instance.UnreadMsgCount++;
		Callback.RaiseCallback("OnAddMsgCountNtf", message);
	}

	public void OnChangeChannelConfig(object message)
	{
		// Requests /channel_info with SequenceContents.OnGetChannelInfo as the handler, then
		// re-raises the event.
		KLPMessageMonoSingleton<SequenceContents>.Instance.APICall("/channel_info", KLPMessageMonoSingleton<SequenceContents>.Instance.OnGetChannelInfo);
		Callback.RaiseCallback("OnChangeChannelConfig", message);
	}

	private void OnWarning(String log)
	{
	}

	private void OnError(String log)
	{
	}
}
