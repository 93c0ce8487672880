/*
 * Drives the client's room lifecycle: matching into, creating, joining, reconnecting to and
 * leaving game rooms through KLP requests, and loading or unloading the game module as answers
 * come in. Each request sets Sequence.Instance.State to GameWait before it is sent, and every
 * answer handler rejects its message unless the state is still GameWait. Moves that start from
 * inside a game first send a LeaveRoom request and register a one-shot answer handler by name;
 * that handler unloads the game and then starts the next request. Push invitations are held in the
 * PushReq properties until the client reaches the lobby, and connection events from Sequence are
 * re-raised on this object's own Callback.
 */
using UnityEngine;

public sealed class SequenceGame : KLP.KLPMessageMonoSingleton<SequenceGame>, DrareVo.Common.INmCallback
{
    #region Fields

    /// <summary>
    /// Prefix for the log strings passed to OnError and OnWarning, for example
    /// "[SequenceGame.MatchedRoom] Invalid STATE:LobbyIn".
    /// </summary>
    const string LP = "[SequenceGame.";

    /// <summary>
    /// The room requested by MatchedRoom or ChangeRoom; OnMatchedRoom fills in its Category and
    /// Index from the answer and loads it.
    /// </summary>
    Lordedor.Protocol.RoomID matchReqRoomID;

    /// <summary>
    /// Set only by ChangeRoom, from the room being left.
    /// </summary>
    Lordedor.Protocol.RoomID matchReqExceptRoomID;

    Lordedor.Protocol.RoomID createReqRoomID;

    Lordedor.Protocol.RoomID joinReqRoomID;

    Lordedor.Protocol.RoomID pushReqRoomID;

    /// <summary>
    /// Re-raises Sequence events and room answers to other listeners under the same names used
    /// here.
    /// </summary>
    DrareVo.Common.NmCallback callback = new DrareVo.Common.NmCallback();

    #endregion

    #region Constructor

    public SequenceGame()
    {
    }

    #endregion

    #region Properties

    public Lordedor.Protocol.RoomID MatchReqRoomID
    {
        get { return matchReqRoomID; }
        // Stores the result of GameNetwork.Clone rather than the argument itself; answer handlers
        // later change Category and Index on the stored object through this getter.
        set { matchReqRoomID = GameNetwork.Clone(value); }
    }

    public Lordedor.Protocol.RoomID MatchReqExceptRoomID
    {
        get { return matchReqExceptRoomID; }
        set { matchReqExceptRoomID = GameNetwork.Clone(value); }
    }

    public Lordedor.Protocol.RoomID CreateReqRoomID
    {
        get { return createReqRoomID; }
        set { createReqRoomID = GameNetwork.Clone(value); }
    }

    public Lordedor.Protocol.RoomID JoinReqRoomID
    {
        get { return joinReqRoomID; }
        set { joinReqRoomID = GameNetwork.Clone(value); }
    }

    public Lordedor.Protocol.RoomID PushReqRoomID
    {
        get { return pushReqRoomID; }
        // Unlike the other RoomID setters, a null value skips GameNetwork.Clone, so this property
        // can be cleared; CheckPushInvite and LoadGame rely on that to drop a handled invitation.
        set { pushReqRoomID = (value != null) ? GameNetwork.Clone(value) : null; }
    }

    public int PushReqUSN
    {
        get;
        set;
    }

    public int PushReqSeatType
    {
        get;
        set;
    }

    public DrareVo.Common.NmCallback Callback
    {
        get { return callback; }
    }
    #endregion

    #region overrides

    /// <summary>
    /// Base Awake runs first, then the game module is initialized, before any answer or event
    /// handler is registered.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        GameModule.Instance.Initialize();

        // Each string names one of the private handler methods below, which receive the answer
        // messages for these KLP requests.
        DrareVo.Common.NmSingleton<KLP.CreateAndJoinRoom>.Instance.AddAnswerCallback(this, "OnCreateRoom");
        DrareVo.Common.NmSingleton<KLP.JoinRoom>.Instance.AddAnswerCallback(this, "OnJoinRoom");
        DrareVo.Common.NmSingleton<KLP.RandomJoinRoom>.Instance.AddAnswerCallback(this, "OnMatchedRoom");
        DrareVo.Common.NmSingleton<KLP.LeaveRoomNtf>.Instance.AddAnswerCallback(this, "OnLeaveRoomNtf");

        // Connection events from Sequence are forwarded through the handlers below so listeners
        // only need this object's Callback.
        Sequence.Instance.Callback.AddCallback("OnStartup", OnStartup);
        Sequence.Instance.Callback.AddCallback("OnCreateSession", OnCreateSession);
        Sequence.Instance.Callback.AddCallback("OnServerShutdown", OnServerShutdown);
        Sequence.Instance.Callback.AddCallback("OnDisconnect", OnDisconnect);
        Sequence.Instance.Callback.AddCallback("OnCloseConnection", OnCloseConnection);

        PushServiceInfo.AddPushNotification(OnPushNotification);
    }

    #endregion

    #region KLP Callback

    void OnStartup(object message)
    {
        Callback.RaiseCallback("OnStartup", message);
    }

    void OnCreateSession(object message)
    {
        Callback.RaiseCallback("OnCreateSession", message);
    }

    void OnServerShutdown(object message)
    {
        Callback.RaiseCallback("OnServerShutdown", message);
    }

    void OnDisconnect(object message)
    {
        Callback.RaiseCallback("OnDisconnect", message);
    }

    void OnCloseConnection(object message)
    {
        Callback.RaiseCallback("OnCloseConnection", message);
    }

    #endregion

    #region Push

    /// <summary>
    /// Reads the room, inviter and seat type out of the payload; a payload with no room ID is
    /// ignored.
    /// </summary>
    public void OnPushNotification(string payload)
    {
        Lordedor.Protocol.RoomID roomID = PushServiceInfo.GetRoomIDinPushData(payload);
        int inviterUSN = PushServiceInfo.GetInviterUSN(payload);
        int inviteeSeatType = PushServiceInfo.GetInviteeSeatType(payload);
        if (roomID == null)
            return;

        // An invitation that arrives while waiting for, inside or leaving a game is dropped and
        // not stored.
        if (Sequence.Instance.State == Sequence.ClientState.GameWait ||
            Sequence.Instance.State == Sequence.ClientState.GameIn ||
            Sequence.Instance.State == Sequence.ClientState.GameExit)
            return;
        else if (Sequence.Instance.State == Sequence.ClientState.LobbyIn)
        {
            // In the lobby the invitation is stored and then acted on at once through
            // CheckPushInvite.
            PushReqRoomID = roomID;
            PushReqUSN = inviterUSN;
            PushReqSeatType = inviteeSeatType;

            CheckPushInvite();
        }
        else
        {
            // In any other state, such as during startup, the invitation is only stored; a later
            // CheckPushInvite call from the lobby will join it.
            PushReqRoomID = roomID;
            PushReqUSN = inviterUSN;
            PushReqSeatType = inviteeSeatType;
        }

    }

    /// <summary>
    /// Returns true only when the client is in the lobby and an invitation is pending. The pending
    /// room is cleared after the join is started, so each invitation is used at most once.
    /// </summary>
    public bool CheckPushInvite()
    {
        if (Sequence.Instance.State != Sequence.ClientState.LobbyIn)
            return false;

        if (PushReqRoomID == null)
            return false;

        JoinInvitedRoom(PushReqRoomID, PushReqUSN, (Lordedor.Protocol.INVITEE_SEAT)PushReqSeatType);
        PushReqRoomID = null;
        return true;
    }
    #endregion

    #region MatchedRoomologie

    string GetRoomOption(int ssn)
    {
        // The ssn is appended to the prefix, so an ssn of 7 gives "lordedor7".
        string option = string.Format("lordedor{0}", ssn);
        return option;
    }

    /// <summary>
    /// Shows a popup for a version mismatch, and in every case, including that one, returns false,
    /// so each answer handler that calls it goes on to ReturnTo.
    /// </summary>
    bool ErrorProcess(int error)
    {
        Lordedor.Protocol.RESULT_CODE errorCode = (Lordedor.Protocol.RESULT_CODE)error;

        switch (errorCode)
        {
            case Lordedor.Protocol.RESULT_CODE.GRC_ERR_ADDUSER_MISMATCH_VSERSION:
                {
                    PopupTools.ShowLoading(false);
                    PopupTools.CreateCommonConfirmPopup("알림", SettingSystem.Instance.Localize("Game.Error.MismatchVersion"), null, "확인");
                    return false;
                }
            default:
                return false;
        }
    }

    /// <summary>
    /// Accepted from LobbyIn or GameWait; any other state ends in OnError, which closes the
    /// connection. For ssn 7 and category 2 the request carries option "lordedor7" and a parameter
    /// string starting "ver2|type=default|game_type=7|category_id=", followed by the converted
    /// category, the game version and the maximum player count for that ssn.
    /// </summary>
    public void MatchedRoom(uint ssn, uint category)
    {
        if (Sequence.Instance.State == Sequence.ClientState.LobbyIn ||
            Sequence.Instance.State == Sequence.ClientState.GameWait)
        {
            Lordedor.Protocol.RoomID roomID = new Lordedor.Protocol.RoomID();
            roomID.SSN = (int)ssn;
            roomID.Category = (int)category;

            MatchReqRoomID = roomID;

            // State must be GameWait before the request goes out, because OnMatchedRoom rejects
            // the answer in any other state.
            Sequence.Instance.State = Sequence.ClientState.GameWait;

            bool password = true;

            string option = GetRoomOption((int)ssn);
            int convertedCategory = KLP.KLPCategory.ConvertKLPCategory((int)ssn, (int)category);

            string parameter = string.Format("ver2|type=default|game_type={0}|category_id={1}|dll_ver={2}|max_users={3}", ssn, convertedCategory, (int)Lordedor.Protocol.Room.GameVersionCheck.GameVersion, GameDefine.GetMaxPlayer(ssn));
            DrareVo.Common.NmSingleton<KLP.RandomJoinRoom>.Instance.Request(convertedCategory, parameter, option, password);
            return;
        }

        OnError(LP + "MatchedRoom] Invalid STATE:" + Sequence.Instance.State.ToString());
    }

    /// <summary>
    /// On success the answer's category is converted back and written, with the room index, into
    /// MatchReqRoomID before the game is loaded. On failure ReturnTo runs and the callback is not
    /// raised.
    /// </summary>
    void OnMatchedRoom(object message)
    {
        if (Sequence.Instance.State != Sequence.ClientState.GameWait)
        {
            OnError(LP + "OnMatchedRoom] Invalid STATE");
            return;
        }

        KLP.AnsRandomJoinRoom ansRandomJoinRoom = message as KLP.AnsRandomJoinRoom;
        if (ansRandomJoinRoom == null)
        {
            OnError(LP + "OnMatchedRoom] Invalid message");
            return;
        }

        if (ansRandomJoinRoom.Result.Code == KLP.ErrorCode.Success)
        {
            int category = KLP.KLPCategory.ConvertCategory(ansRandomJoinRoom.CategoryID);

            // These writes change the object held in matchReqRoomID, since the getter returns the
            // stored field.
            MatchReqRoomID.Category = category;
            MatchReqRoomID.Index = ansRandomJoinRoom.RoomID;

            LoadGame(MatchReqRoomID);
        }
        else
        {
            if (ErrorProcess(ansRandomJoinRoom.ContentsErrorCode) == false)
            {
                ReturnTo();
                return;
            }
        }

        Callback.RaiseCallback("OnMatchedRoom", message);
    }
    #endregion

    #region CreateRoom

    /// <summary>
    /// Shows the loading indicator, records the room and moves to GameWait before sending, so
    /// OnCreateRoom will accept the answer. Unlike MatchedRoom, this does not check the current
    /// state.
    /// </summary>
    public void CreateRoom(Lordedor.Protocol.RoomID roomID)
    {
        PopupTools.ShowLoading(true);
        CreateReqRoomID = roomID;

        Sequence.Instance.State = Sequence.ClientState.GameWait;

        string option = GetRoomOption(roomID.SSN);
        int category = KLP.KLPCategory.ConvertKLPCategory(CreateReqRoomID);
        DrareVo.Common.NmSingleton<KLP.CreateAndJoinRoom>.Instance.Request(category, option);
    }

    /// <summary>
    /// Same pattern as OnMatchedRoom, but fills in and loads CreateReqRoomID.
    /// </summary>
    void OnCreateRoom(object message)
    {
        if (Sequence.Instance.State != Sequence.ClientState.GameWait)
        {
            OnError(LP + "OnCreateRoom] Invalid STATE");
            return;
        }

        KLP.AnsCreateAndJoinRoom ansCreateAndJoinRoom = message as KLP.AnsCreateAndJoinRoom;
        if (ansCreateAndJoinRoom == null)
        {
            OnError(LP + "OnCreateRoom] Invalid message");
            return;
        }

        if (ansCreateAndJoinRoom.Result.Code == KLP.ErrorCode.Success)
        {
            int category = KLP.KLPCategory.ConvertCategory(ansCreateAndJoinRoom.CategoryID);

            CreateReqRoomID.Category = category;
            CreateReqRoomID.Index = ansCreateAndJoinRoom.RoomID;

            LoadGame(CreateReqRoomID);
        }
        else
        {
            if (ErrorProcess(ansCreateAndJoinRoom.ContentsErrorCode) == false)
            {
                ReturnTo();
                return;
            }
        }

        Callback.RaiseCallback("OnCreateRoom", message);
    }
    #endregion

    #region JoinRoomologie

    /// <summary>
    /// Sends only the room index; SSN and other fields stay in JoinReqRoomID until OnJoinRoom
    /// completes them from the answer.
    /// </summary>
    public void JoinRoom(Lordedor.Protocol.RoomID roomID)
    {
        PopupTools.ShowLoading(true);
        JoinReqRoomID = roomID;

        Sequence.Instance.State = Sequence.ClientState.GameWait;

        DrareVo.Common.NmSingleton<KLP.JoinRoom>.Instance.Request(roomID.Index);
    }

    /// <summary>
    /// Same pattern as OnMatchedRoom, but fills in and loads JoinReqRoomID.
    /// </summary>
    void OnJoinRoom(object message)
    {
        if (Sequence.Instance.State != Sequence.ClientState.GameWait)
        {
            OnError(LP + "OnJoinRoom] Invalid STATE");
            return;
        }

        KLP.AnsJoinRoom ansJoinRoom = message as KLP.AnsJoinRoom;
        if (ansJoinRoom == null)
        {
            OnError(LP + "OnJoinRoom] Invalid message");
            return;
        }

        if (ansJoinRoom.Result.Code == KLP.ErrorCode.Success)
        {
            int category = KLP.KLPCategory.ConvertCategory(ansJoinRoom.CategoryID);

            JoinReqRoomID.Category = category;
            JoinReqRoomID.Index = ansJoinRoom.RoomID;

            LoadGame(JoinReqRoomID);
        }
        else
        {
            if (ErrorProcess(ansJoinRoom.ContentsErrorCode) == false)
            {
                ReturnTo();
                return;
            }
        }

        Callback.RaiseCallback("OnJoinRoom", message);
    }
    #endregion

    #region Reconnolege

    /// <summary>
    /// Rebuilds the room ID from the server's user location and loads the game straight away in
    /// reconnect mode, without sending any join request.
    /// </summary>
    public void ReconnectRoom(KLP.UserLocation userLocation)
    {
        PopupTools.ShowLoading(true);

        Sequence.Instance.State = Sequence.ClientState.GameWait;

        JoinReqRoomID = new Lordedor.Protocol.RoomID();
        JoinReqRoomID.SSN = KLP.KLPCategory.ConvertSSN(userLocation.CategoryID);
        JoinReqRoomID.Category = KLP.KLPCategory.ConvertCategory(userLocation.CategoryID);
        JoinReqRoomID.Index = userLocation.RoomID;

        LoadGame(JoinReqRoomID, true);
    }
    #endregion

    #region CreateAnotherRoomologie

    /// <summary>
    /// Allowed only in GameIn. The target is stored first because the leave answer handler reads
    /// CreateReqRoomID when it creates the new room.
    /// </summary>
    public void CreateAnotherRoom(Lordedor.Protocol.RoomID roomID)
    {
        if (Sequence.Instance.State != Sequence.ClientState.GameIn)
        {
            OnError(LP + "CreateAnotherRoom] Invalid STATE");
            return;
        }

        PopupTools.ShowLoading(true);
        CreateReqRoomID = roomID;

        LeaveRoom("OnLeaveRoomForCreateAnotherRoom");
    }
    #endregion

    #region ChangeRoom

    /// <summary>
    /// Allowed only in GameIn. The room being left is kept as the room to exclude, unless its SSN
    /// or category differs from the target's. For example, leaving SSN 3 category 2 for SSN 3
    /// category 5 zeroes the excluded room.
    /// </summary>
    public void ChangeRoom(Lordedor.Protocol.RoomID roomID)
    {
        if (Sequence.Instance.State != Sequence.ClientState.GameIn)
        {
            OnError(LP + "ChangeRoom] Invalid STATE");
            return;
        }

        PopupTools.ShowLoading(true);

        MatchReqRoomID		= roomID;
        MatchReqExceptRoomID	= DrareVo.Common.NmSingleton<GameDataMan>.Instance.GetRoomID(false);
        if (MatchReqRoomID.SSN != MatchReqExceptRoomID.SSN ||
            MatchReqRoomID.Category != MatchReqExceptRoomID.Category)
        {
            MatchReqExceptRoomID.SSN = 0;
            MatchReqExceptRoomID.Category = 0;
            MatchReqExceptRoomID.Index = 0L;
        }

        LeaveRoom("OnLeaveRoomForChangeRoom");
    }
    #endregion

    #region LeaveRoom - common

    /// <summary>
    /// Registers the given handler name on the LeaveRoom answer before sending the request; each
    /// handler removes its own registration when it runs.
    /// </summary>
    void LeaveRoom(string callback)
    {
        if (Sequence.Instance.State != Sequence.ClientState.GameIn)
        {
            OnError(LP + "LeaveRoom] Invalid STATE");
            return;
        }

        PopupTools.ShowLoading(true);

        DrareVo.Common.NmSingleton<KLP.LeaveRoom>.Instance.AddAnswerCallback(this, callback);
        DrareVo.Common.NmSingleton<KLP.LeaveRoom>.Instance.Request();
    }

    /// <summary>
    /// Sends a leave request with no answer handler, unloads the game and resets the last room SSN
    /// at once. It returns silently outside GameIn and does not change the client state.
    /// </summary>
    public void ForceLeaveRoom()
    {
        if (Sequence.Instance.State != Sequence.ClientState.GameIn)
            return;

        PopupTools.ShowLoading(true);

        DrareVo.Common.NmSingleton<KLP.LeaveRoom>.Instance.Request();
        GameModule.Instance.UnLoadGame();
        DrareVo.Common.NmSingleton<GameDataMan>.Instance.SetLastRoomSSN(0);
    }

    /// <summary>
    /// Handles a server notice that the player left the room. A state mismatch uses OnWarning,
    /// which only hides the loading indicator, instead of OnError, which closes the connection.
    /// </summary>
    void OnLeaveRoomNtf(object message)
    {
        if (Sequence.Instance.State != Sequence.ClientState.GameIn)
        {
            OnWarning(LP + "OnLeaveRoomNtf] Invalid STATE");
            return;
        }

        KLP.NtfLeaveRoom ntfLeaveRoom = message as KLP.NtfLeaveRoom;
        if (ntfLeaveRoom == null)
        {
            OnError(LP + "OnLeaveRoomForReturnTo] Invalid message");
            return;
        }

        // Still in GameIn here, so ReturnTo sends a LeaveRoom request before the restart.
        ReturnTo();
    }
    #endregion

    #region ReturnTo

    void OnLeaveRoomForReturnTo(object message)
    {
        // The one-shot registration is removed before any check, so it is gone even when this
        // handler exits early with an error.
        DrareVo.Common.NmSingleton<KLP.LeaveRoom>.Instance.RemoveAnswerCallback(this, "OnLeaveRoomForReturnTo");

        if (Sequence.Instance.State != Sequence.ClientState.GameIn)
        {
            OnError(LP + "OnLeaveRoomForReturnTo] Invalid STATE");
            return;
        }

        KLP.AnsLeaveRoom ansLeaveRoom = message as KLP.AnsLeaveRoom;
        if (ansLeaveRoom == null)
        {
            OnError(LP + "OnLeaveRoomForReturnTo] Invalid message");
            return;
        }

        GameModule.Instance.UnLoadGame();
        DrareVo.Common.NmSingleton<GameDataMan>.Instance.SetLastRoomSSN(0);
        // Leaving GameIn here lets the ReturnTo call below restart the sequence instead of sending
        // another leave request.
        Sequence.Instance.State = Sequence.ClientState.GameExit;

        // If the per-user "ShowNBUPopup" preference is stored as "false", it is reset to "true";
        // if the key is missing or has any other value, nothing changes.
        if (PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN("ShowNBUPopup")))
        {
            if (PlayerPrefs.GetString(CommonTools.GetStringConcatUSN("ShowNBUPopup")) == "false")
            {
                PlayerPrefs.SetString(CommonTools.GetStringConcatUSN("ShowNBUPopup"), "true");
            }
        }

        ReturnTo();
    }
    #endregion

    #region CreateAnotherRoom

    void OnLeaveRoomForCreateAnotherRoom(object message)
    {
        DrareVo.Common.NmSingleton<KLP.LeaveRoom>.Instance.RemoveAnswerCallback(this, "OnLeaveRoomForCreateAnotherRoom");

        if (Sequence.Instance.State != Sequence.ClientState.GameIn)
        {
            OnError(LP + "OnLeaveRoomForCreateAnotherRoom] Invalid STATE");
            return;
        }

        KLP.AnsLeaveRoom ansLeaveRoom = message as KLP.AnsLeaveRoom;
        if (ansLeaveRoom == null)
        {
            OnError(LP + "OnLeaveRoomForReturnTo] Invalid message");
            return;
        }

        // No state change is needed before this call, because CreateRoom sets GameWait itself.
        GameModule.Instance.UnLoadGame();
        CreateRoom(CreateReqRoomID);

        Callback.RaiseCallback("OnLeaveRoomForCreateAnotherRoom", message);
    }
    #endregion

    #region ChangeRoom

    void OnLeaveRoomForChangeRoom(object message)
    {
        DrareVo.Common.NmSingleton<KLP.LeaveRoom>.Instance.RemoveAnswerCallback(this, "OnLeaveRoomForChangeRoom");

        if (Sequence.Instance.State != Sequence.ClientState.GameIn)
        {
            OnError(LP + "OnLeaveRoomForChangeRoom] Invalid STATE");
            return;
        }

        KLP.AnsLeaveRoom ansLeaveRoom = message as KLP.AnsLeaveRoom;
        if (ansLeaveRoom == null)
        {
            OnError(LP + "OnLeaveRoomForReturnTo] Invalid message");
            return;
        }

        GameModule.Instance.UnLoadGame();

        // MatchedRoom only accepts LobbyIn or GameWait, so the state must leave GameIn before the
        // rematch; otherwise MatchedRoom would call OnError.
        Sequence.Instance.State = Sequence.ClientState.LobbyIn;

        MatchedRoom((uint)MatchReqRoomID.SSN, (uint)MatchReqRoomID.Category);

        Callback.RaiseCallback("OnLeaveRoomForChangeRoom", message);
    }
    #endregion

    #region JoinFriendRoom

    /// <summary>
    /// The target is stored before branching, so the leave answer handler can join it after leaving
    /// the current room.
    /// </summary>
    public void JoinFriendRoom(Lordedor.Protocol.RoomID roomID)
    {
        JoinReqRoomID = roomID;

        PopupTools.ShowLoading(true);
        if (Sequence.Instance.State == Sequence.ClientState.GameIn)
            LeaveRoom("OnLeaveRoomForJoinFriendRoom");
        else
            JoinRoom(roomID);

    }

    void OnLeaveRoomForJoinFriendRoom(object message)
    {
        DrareVo.Common.NmSingleton<KLP.LeaveRoom>.Instance.RemoveAnswerCallback(this, "OnLeaveRoomForJoinFriendRoom");

        if (Sequence.Instance.State != Sequence.ClientState.GameIn)
        {
            OnError(LP + "OnLeaveRoomForJoinFriendRoom] Invalid STATE");
            return;
        }

        KLP.AnsLeaveRoom ansLeaveRoom = message as KLP.AnsLeaveRoom;
        if (ansLeaveRoom == null)
        {
            OnError(LP + "OnLeaveRoomForReturnTo] Invalid message");
            return;
        }

        GameModule.Instance.UnLoadGame();
        JoinRoom(JoinReqRoomID);

        Callback.RaiseCallback("OnLeaveRoomForJoinFriendRoom", message);
    }
    #endregion

    #region JoinInvitedRoom

    /// <summary>
    /// From GameIn it leaves first and joins in the answer handler; from any other state it joins
    /// at once.
    /// </summary>
    public void JoinInvitedRoom(Lordedor.Protocol.RoomID roomID, int inviterUSN, Lordedor.Protocol.INVITEE_SEAT inviteeSeatType)
    {
        JoinReqRoomID = roomID;

        PopupTools.ShowLoading(true);
        if (Sequence.Instance.State == Sequence.ClientState.GameIn)
            LeaveRoom("OnLeaveRoomForJoinInvitedRoom");
        else
            JoinRoom(roomID);
    }

    void OnLeaveRoomForJoinInvitedRoom(object message)
    {
        DrareVo.Common.NmSingleton<KLP.LeaveRoom>.Instance.RemoveAnswerCallback(this, "OnLeaveRoomForJoinInvitedRoom");

        if (Sequence.Instance.State != Sequence.ClientState.GameIn)
        {
            OnError(LP + "OnLeaveRoomForJoinInvitedRoom] Invalid STATE");
            return;
        }

        KLP.AnsLeaveRoom ansLeaveRoom = message as KLP.AnsLeaveRoom;
        if (ansLeaveRoom == null)
        {
            OnError(LP + "OnLeaveRoomForReturnTo] Invalid message");
            return;
        }
        GameModule.Instance.UnLoadGame();
        JoinRoom(JoinReqRoomID);

        Callback.RaiseCallback("OnLeaveRoomForJoinInvitedRoom", message);
    }
    #endregion

#region LoadGame - common

    /// <summary>
    /// Always returns true. It clears any pending push invitation, so an invitation stored before a
    /// game loads is dropped.
    /// </summary>
    public bool LoadGame(Lordedor.Protocol.RoomID roomID, bool isReconnect = false)
    {
        GameModule.Instance.LoadGame(isReconnect);
        
        PushReqRoomID = null;
        return true;
    }

    #endregion

    #region ReturnTo

    /// <summary>
    /// From GameIn this sends a leave request, and OnLeaveRoomForReturnTo moves the state to
    /// GameExit and calls this method again, which then restarts. From any other state, such as
    /// after a failed request in GameWait, it restarts at once.
    /// </summary>
    public void ReturnTo()
    {
        if (Sequence.Instance.State == Sequence.ClientState.GameIn)
        {
            LeaveRoom("OnLeaveRoomForReturnTo");
        }
        else
        {
            Sequence.Instance.Restart();
        }
    }
    #endregion

    #region Error - common

    void OnWarning(string log)
    {
        PopupTools.ShowLoading(false);

        if (PopupAssetBundleDownloader.IsActive)
            PopupAssetBundleDownloader.Instance.Cancel();
    }

    /// <summary>
    /// Records the log as the reason for a game disconnection before closing the connection, then
    /// cancels any active asset bundle download.
    /// </summary>
    void OnError(string log)
    {
        PopupTools.ShowLoading(false);
        Sequence.Instance.disconnectionState = Sequence.DisconnectionState.Game;
        Sequence.Instance.disconnectionLog = log;
        Sequence.Instance.CloseConnection();

        if (PopupAssetBundleDownloader.IsActive)
            PopupAssetBundleDownloader.Instance.Cancel();
    }
    #endregion

}
