/*
 * Runs the client's connection lifecycle as a singleton: it authorizes the account, connects to
 * the gateway, logs in over KLP, sends the player to the lobby or back into a game, and tears
 * everything down on logout, duplicate sessions or network loss. Control enters through Authorize
 * or the SelleDor login event and passes through TryConnect and CreateConnection. OnKLPEvent's
 * connect success then calls TryKLPLogin, and the server's answers arrive in OnLogin and
 * OnLoginCompleteNtf, which Awake registers by name. The State property is the shared switch: its
 * setter raises OnChangeState, and most handlers, popup choices and Escape-key behaviour branch on
 * it. Closing the connection ends in OnCloseConnection, which picks a popup from State and from
 * flags in ClientInfo.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using KLP;
using DrareVo.Common;
using DrareVo.PPLib;
using MiniJSON;
using DataPool;
using System;
using System.Text;

/// <summary>
/// Other objects hear about connection events through names raised on the NmCallback exposed by
/// Callback: OnCreateConnection, OnCreateSession, OnDisconnect, OnCloseConnection, OnChangeNetwork
/// and OnDisconnectedNetwork. These are plain strings, so renaming one silently cuts its listeners
/// off.
/// </summary>
public sealed class Sequence : KLPMessageMonoSingleton<Sequence>, INmCallback
{
    private const string LP = "[Sequence.";
    /// <summary>
    /// The number of seconds between polls in CheckNetwork. A lost connection or a changed IP can
    /// go unnoticed for up to this long.
    /// </summary>
    private const float secCheckNetworkWaitTime = 5f;

    // 클라이언트 네트워크 상태
    public enum ClientState
    {
        UNKNOWN = -1,

        /// <summary>
        /// None is 0, which is also the default value of the clientState field, so a fresh instance
        /// already reads None before Awake assigns it.
        /// </summary>
        None                = 0,
        AuthorizeWait       = 1,  // 계정 인증 대기
        Authorized          = 2,  // 계정 인증 완료
        AuthorizeFail       = 3,  // 계정 인증 실패

        ConnectWait         = 4,  // 게이트웨이 연결 대기
        Connected           = 5,  // 게이트웨이와 연결 완료
        ConnectFail         = 6,  // 게이트웨이와 연결 실패

        SessionOk           = 7,  // 게이트웨이 세션 정상
        SessionDuplicate    = 8,  // 계정 중복 접속으로 세션 실패
        SessionDuplicateClose = 9,// 계정 중복 접속으로 종료
        SessionFail         = 10, // 계정의 세션삽입 실패 (DB 문제)
        SessionAuthorizeFail= 11, // 계정의 인가 문제(인증 실패)

        LobbyWait           = 12, // 로비 대기
        LobbyIn             = 13, // 로비 입장, 공개 게임방 리스팅
        LobbyFail           = 14,


        GameWait            = 15, // 게임 대기
        GameIn              = 16, // 게임 입장, 공개 게임방 리스팅
        GameExit            = 17, //게임 퇴장시, Logout, Close 하기전에 서버와의 관련 Request 를 막기위해 사용
        /// <summary>
        /// The code treats Login as waiting for the user. OnKeyUpEscape ignores the key, and
        /// OnApplicationPause and Resume skip their resume work while State holds it.
        /// </summary>
        Login               = 18, //LogoutNtf(Reason:User, ErrorCode:Ok, Attempt:Ok) 에 의한 State
        MigrationSeastar        = 19, //LogoutNtf(Reason:P2pBegin, ErrorCode:Ok, Attempt:Ok) 에 의한 State
        Exit                = 20, // 종료 State        
        InviteeSeatPushed   = 21, // 게임방에서 게임 도중 초대받은 Seat 에게 멱등성 Fail Error 가 왔을 때의 State
        ServiceDown         = 22, 
        PolicePunished      = 23,
        /// <summary>
        /// PPLogOut marks a logout the client started itself. ShowDisconnectedPopup returns early
        /// in this state, so the close that follows shows no disconnected popup.
        /// </summary>
        PPLogOut            = 24,
        MAX                 = 25
    }

    /// <summary>
    /// Within this class, only PolicePunished is ever assigned (in OnLogin), and only Game changes
    /// behaviour, by giving ShowDisconnectedPopup a fixed server-error message.
    /// </summary>
    public enum DisconnectionState
    {
        None     = 0,
        Lobby    = 1,
        Game     = 2,
        Contents = 3,
        Web      = 4,
        PolicePunished = 5,
    }
#region ENUM
    // 세션에 대한 거절 코드
    private enum KLP_LOGIN_ERROR
    {
        /// <summary>
        /// OnLogin and OnLoginCompleteNtf cast the error_code from the login ContentResult JSON
        /// straight to this enum, so each value must equal the server's number.
        /// </summary>
        SUCCESS         = 0,
        DUPLICATED      = 1,        // 로그인 중복 / PP 접속 로그 종료 후 재접속
        EXCEED          = 2,        // 로그인 갯수초과 / PP 접속 로그 종료 후 재접속
        POLICE_PUNISHED = 3,        // 경찰청 정지
        POLICE_CAUTION  = 4,        // 경찰청 경고
		SECURITY_PASSWORD = 5,		// 보안 처리
		SECURITY_SMS      = 6,		// SMS 인증 요구

		WRONG_SECURITY_PASSWORD = 7,       //보안 비밀번호 적으시오
		/// <summary>
		/// Members without an explicit value count up from the one before.
		/// WRONG_SECURITY_PASSWORD_LIMIT is therefore 8, and the run ends with SECURITY_SMS_TIMEOUT
		/// at 13. Inserting a member inside this run shifts every later code.
		/// </summary>
		WRONG_SECURITY_PASSWORD_LIMIT,     //보안 비밀번호 횟수 초과
		SECURITY_SMS_RESEND_FAILED,        //SMS 재요청 실패, AuthSMS랑 SMS_NUM 다시 받아서 요청하시오.
		SECURITY_SMS_RESENT,               //SMS 재발송 되었습니다.
		WRONG_SECURITY_SMS,                //SMS 인증번호 다시 입력하시오.
		WRONG_SECURITY_SMS_LIMIT,          //SMS 횟수초과
		SECURITY_SMS_TIMEOUT,              //SMS 유효시간 초과

        /// <summary>
        /// Of the codes from 100 up, OnLogin's switch handles only the three PP_ codes. The rest
        /// fall to its default case and end in SessionFail.
        /// </summary>
        INTERNAL        = 100,      // 게이트웨이 내부 오류
        INVALID_FORMAT  = 101,      // 패킷 프로토콜 오류(프로토콜 버전 낮음)
        PP_CALL_HTTP    = 102,      // SelleDor 인증 요청 오류
        PP_PARSING      = 103,      // SelleDor 인증 파싱 오류
        PP_ANSWER       = 104,      // SelleDor 인증 실패(http 요청 실패, error code != 0000)
        INVALID_SSN     = 105,      // 유효한 SSN 값 아님
        DB              = 106,      // DB 오류
        ASSET_LOGIN_FAILED  = 107,  // Asset 서버 로그인 실패
        LOGIN_QUERY         = 108,  // DB 오류 로그인 쿼리문에서 GSN, Security_Bits, MBackup 등의 값을 못가지고 오는 경우
        FAILED_SESSION      = 109,  // 기존접속유지중 신규 접속 시도 함
    }

	//보안 처리 강화
	private enum eKLP_LOGIN_2ND_STATE
	{
		NONE = 0,
		WITH_PW = 1,
		WITH_SMS = 2
	}

    private enum KLPMembershipType
    {
        kDefault = 1,
        kSelleDor = 2,
        kAsset = 3,
    }
#endregion

    /// <summary>
    /// Written only through the State setter, so every change goes through OnChangeState.
    /// </summary>
    private ClientState clientState     ;
    public System.Action<ClientState> OnChangeState = null;
    public System.Action OnPause;
    public System.Action OnResume;

    private NmCallback callback         = new NmCallback();
    private DisconnectionState disconnectionState_;
    [HideInInspector]
    public string                   disconnectionLog = string.Empty;
    [HideInInspector]
    public int                      reconnectionCount;
          
    private string                  localIP = string.Empty;
    /// <summary>
    /// Set when State becomes GameExit and never cleared by this class, so WasProceedGame stays
    /// true for the rest of this instance's life.
    /// </summary>
    private bool                    wasProceedGame = false;
    /// <summary>
    /// Start and SetLastUserActionDuration keep this value at 10 seconds or more.
    /// PrevLastUserActionDuration holds exactly one earlier value, for
    /// SetLastUserActionDurationFromPrev.
    /// </summary>
    private float                   LastUserActionDuration = 180f; //3분 고정
    private float                   PrevLastUserActionDuration = 180f;  //이전 대기시간개념을 type 에 대한 구분 없이 180초 고정
    public bool                     RunIntro { get; set; }
    public bool                     ShowDailyBonus { get; set; }
    public bool                     IsPlayVideoAds { get; set; }
    /// <summary>
    /// The condition of CheckNetwork's inner loop. StopCheckNetwork clears it at the same time as
    /// it stops the coroutine.
    /// </summary>
    private bool                    startCheckNetwork = false;
    
    /// <summary>
    /// Re-entry guard. It makes a second LoadLobby return at once while an earlier run is still
    /// waiting for the lobby scene to come up.
    /// </summary>
    private bool callLoadLobby = false;
    //보안 처리 강화
    private string loginContentResult = string.Empty;



    public string PolicePunishedCode 
    { 
        get; 
        set; 
    }
    public NmCallback Callback
    {
        get { return this.callback; }
    }
    /// <summary>
    /// Assigning the value State already holds does nothing, so OnChangeState fires only on real
    /// transitions. A move to GameExit also latches wasProceedGame before listeners run, so they
    /// can already read WasProceedGame as true.
    /// </summary>
    public ClientState State
    {
        get
        {
            return this.clientState;
        }
        set
        {
            if (this.clientState != value)
            {
                if (value == ClientState.GameExit)
                {
                    this.wasProceedGame = true;
                }

                this.clientState = value;

                if (this.OnChangeState != null)
                {
                    this.OnChangeState(this.clientState);
                }
            }
        }
    }

    public DisconnectionState disconnectionState
    {
        get
        {
            return this.disconnectionState_;
        }
        set
        {
            this.disconnectionState_ = value;
        }
    }

    public bool WasProceedGame
    {
        get { return wasProceedGame; }
    }

    /// <summary>
    /// Registers the KLP answer callbacks by method-name strings. OnVersion, OnLogin,
    /// OnLoginCompleteNtf, OnLogoutNtf and OnNoticeNtf must keep these exact names, and OnDestroy
    /// removes them with the same strings.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // SelleDor
        KLPMessageMonoSingleton<MembershipManager>.Instance.onSelleDorLoginSucceeded += OnSelleDorLoginSucceeded;

        // GcoApi
        NmSingleton<KLPConnector>.Instance.SetKLPEventHandler(this.OnKLPEvent);

        // KLP
        NmSingleton<KLP.Version>.Instance.AddAnswerCallback(this, "OnVersion");
        NmSingleton<KLP.Login>.Instance.AddAnswerCallback(this, "OnLogin");
        NmSingleton<KLP.LoginCompleteNtf>.Instance.AddAnswerCallback(this, "OnLoginCompleteNtf");
        NmSingleton<KLP.LogoutNtf>.Instance.AddAnswerCallback(this, "OnLogoutNtf");
        NmSingleton<KLP.NoticeNtf>.Instance.AddAnswerCallback(this, "OnNoticeNtf");

        // ServerInfo
        NmSingleton<DataPool.ClientInfo>.Instance.onPreventADLRequest += OnPreventADLRequest;

        //GoogleMarket 리뷰 가이드에 의해 Intro 가 표시되기 전에 FB 가 로딩되는 버그 방지를 위해, State 를 반드시 None 상태로 초기화 해줄 필요가 있다.
        State = ClientState.None;

    }

    /// <summary>
    /// Undoes each hook Awake made, checking IsActive on every singleton before touching it, and
    /// also closes a connection that is still open.
    /// </summary>
    protected override void OnDestroy()
    {
        OnWarning("[Sequence.OnDestroy]" + State.ToString());

        // SelleDor
        if (KLPMessageMonoSingleton<MembershipManager>.IsActive)
        {
            KLPMessageMonoSingleton<MembershipManager>.Instance.onSelleDorLoginSucceeded -= OnSelleDorLoginSucceeded;
        }
        
        // GcoApi
        if (NmSingleton<KLPConnector>.IsActive)
        {
            NmSingleton<KLPConnector>.Instance.SetKLPEventHandler(null);
            if (NmSingleton<KLPConnector>.Instance.IsConnected)
            {
                NmSingleton<KLPConnector>.Instance.Close();
            }
        }

        // KLP
        if (NmSingleton<KLP.Version>.IsActive)
        {
            NmSingleton<KLP.Version>.Instance.RemoveAnswerCallback(this, "OnVersion");
        }
        if (NmSingleton<KLP.Login>.IsActive)
        {
            NmSingleton<KLP.Login>.Instance.RemoveAnswerCallback(this, "OnLogin");
        }
        if (NmSingleton<KLP.LoginCompleteNtf>.IsActive)
        {
            NmSingleton<KLP.LoginCompleteNtf>.Instance.RemoveAnswerCallback(this, "OnLoginCompleteNtf");
        }
        if (NmSingleton<KLP.LogoutNtf>.IsActive)
        {
            NmSingleton<KLP.LogoutNtf>.Instance.RemoveAnswerCallback(this, "OnLogoutNtf");
        }
        if (NmSingleton<KLP.NoticeNtf>.IsActive)
        {
            NmSingleton<KLP.NoticeNtf>.Instance.RemoveAnswerCallback(this, "OnNoticeNtf");
        }
        
        // ServerInfo
        if(NmSingleton<DataPool.ClientInfo>.IsActive)
        {
            NmSingleton<DataPool.ClientInfo>.Instance.onPreventADLRequest -= OnPreventADLRequest;
        }

        base.OnDestroy();
    }

    void Start()
    {
        // Applies the same 10-second floor that SetLastUserActionDuration uses. The initial 180
        // passes through unchanged; an initial value of 4 would become 10.
        this.LastUserActionDuration = Math.Max(this.LastUserActionDuration, 10f);
    }

    /// <summary>
    /// A completed SelleDor login goes straight to TryConnect, the same step OnPostAuthorize takes
    /// after authorization. The message argument is not read.
    /// </summary>
    private void OnSelleDorLoginSucceeded(string msg)
    {
        TryConnect();
    }

    private void TryConnect()
    {
        // The online check applies only outside the intro scene. When offline there, the method
        // marks ConnectFail and shows the disconnected popup without trying to connect. In the
        // intro scene, or when online, it reloads the SAP list and app info and then connects.
        if( SceneManager.GetActiveScene().name.Equals("intro") == false )
        {
            if( GalvelioPlugin.IsOnline() == false )
            {
                OnError("[Sequence.CreateConnection] Connection has failed");
                State = ClientState.ConnectFail;
                ShowDisconnectedPopup("CreateConnection");
                return;
            }
        }

        //NSAP  Not SAP
        NmSingleton<DataPool.ClientInfo>.Instance.ReadConnectionNSAP();
        NmSingleton<DataPool.ClientInfo>.Instance.SetAppInfoNSAP();
        CreateConnection();
    }

    private void CreateConnection()
    {
        int nSAPCount = NmSingleton<DataPool.ClientInfo>.Instance.ConnectionNSAPCount();

        State = ClientState.ConnectWait;
        // The count is raised before each Connect so that the CONNECT_FAILED branch of OnKLPEvent
        // can compare it with its retry limit. CONNECT_SUCCESS and the final failure both reset it
        // to 0.
        NmSingleton<DataPool.ClientInfo>.Instance.connectTryCount++;
        NmSingleton<KLPConnector>.Instance.Connect();
    }

    private void OnKLPEvent(KLPEventType type, KLP.IKLPEvent klpEvent)
    {
        switch (type)
        {
            case KLPEventType.CONNECT_SUCCESS:
                State = ClientState.Connected;
                NmSingleton<DataPool.ClientInfo>.Instance.connectTryCount = 0;
                NmSingleton<DataPool.ClientInfo>.Instance.HideReconnect = false;
                SetLocalIP();
                // Connect Success -> Close를 대비하여 CloseConnection Handler를 미리 추가해둠
                NmSingleton<KLPConnector>.Instance.DisconnectHandler(this, "OnCloseConnection");
                Callback.RaiseCallback("OnCreateConnection", null);
                // Login starts right after connecting, while State is Connected, which is one of
                // the two states TryKLPLogin accepts. The server's answer comes back in OnLogin.
                TryKLPLogin(false, string.Empty);
                break;

            case KLPEventType.CONNECT_FAILED:
                {
                    int nSAPCount = NmSingleton<DataPool.ClientInfo>.Instance.ConnectionNSAPCount();
                    // The retry limit is three times the number of SAP entries. With 2 entries the
                    // limit is 6: after the first failure connectTryCount is 1, which is below 6,
                    // so the client reconnects. After the sixth attempt fails, the count is 6,
                    // which is not below 6, so State becomes ConnectFail. With 0 entries the limit
                    // is 0, so the first failure is final.
                    nSAPCount = nSAPCount * 3;

                    if (NmSingleton<DataPool.ClientInfo>.Instance.connectTryCount < nSAPCount)
                    {
                        //다시 Connect
                        //현재 바뀐 SAP목록을 가져오기 때문에, Connect 만 다시 하면됨. 
                        NmSingleton<DataPool.ClientInfo>.Instance.SetAppInfoNSAP();
                        // While retries continue, HideReconnect stays true so that
                        // OnCloseConnection's default branch shows no disconnected popup between
                        // attempts. Both the success path and the final-failure path set it back
                        // to false.
                        NmSingleton<DataPool.ClientInfo>.Instance.HideReconnect = true;
                        CreateConnection();
                    }
                    else
                    {
                        NmSingleton<DataPool.ClientInfo>.Instance.HideReconnect = false;
                        OnError("[Sequence.CreateConnection] Connection has failed");
                        State = ClientState.ConnectFail;
                        NmSingleton<DataPool.ClientInfo>.Instance.connectTryCount = 0;
                    }
                }
                break;

            default:
                break;
        }
    }

    private void OnVersion(object param)
    {
        AnsVersion ans = param as AnsVersion;
        // On a version answer that is not OK, the method only logs through OnError, which closes
        // the connection, and no login is attempted.
        if (ans.Result.Code != KLP.ErrorCode.ERR_OK)
        {
            OnError("OnVersion : ErrorCode(" + ans.Result.Code.ToString() + "), KLPProtocolVersion(" + ans.KLPProtocolVersion + "), KLPServerVersion(" + ans.KLPServerVersion + ")");
            return;
        }

        TryKLPLogin(false, string.Empty);
    }

    public void TryKLPLogin( bool reqKickOut = true, string password = "" )
    {
        // Login is allowed only right after connecting or after a duplicate-session answer. In any
        // other state, OnError closes the connection and no request is sent.
        if (State != ClientState.Connected && State != ClientState.SessionDuplicate)
        {
            OnError("[Sequence.TryKLPLogin] Invalid STATE");
            return;
        }
       
        string message = string.Empty;

        KLPMembershipType type = KLPMembershipType.kAsset;
        // An empty PpAccessToken selects the default membership, which sends just the GSN as text.
        // Any token selects kAsset and the ver2 JSON message, so this method never picks
        // kSelleDor.
        if( string.IsNullOrEmpty( NmSingleton<MyInfo>.Instance.PpAccessToken ) )
        {
            type = KLPMembershipType.kDefault;
        }

        switch (type)
        {
            case KLPMembershipType.kDefault:
                message = NmSingleton<DataPool.MyInfo>.Instance.GSN.ToString();
                break;

            default:
                // reqKickOut is carried into asset_req_kick. Calls made inside this class after
                // connecting pass false, while OnRenewAuthKey calls with the defaults, so it sends
                // yes.
                message = ver2MemberInfo( reqKickOut, MakeCommand(password) );
                break;
        }

        // The local type is cast by number, so kDefault (1), kSelleDor (2) and kAsset (3) must
        // keep matching MembershipType's values.
        NmSingleton<KLP.Login>.Instance.Request(message, (MembershipType)(int)type);
        PushServiceInfo.CheckPushInfo();
        PushServiceInfo.ClearPushData();
    }
    /// <summary>
    /// Builds the text "ver2|" followed by a MiniJSON object. The object holds store plus app
    /// version as param_1, the access token, the kick flag as yes or no, the app id, the device
    /// udid and, when given, the nested command object.
    /// </summary>
    string ver2MemberInfo( bool reqKick, Dictionary<string, object> command)
    {
        Dictionary<string, object> msgJson = new Dictionary<string, object>();
        msgJson.Add("param_1", string.Format("{0}{1}", NmSingleton<ClientInfo>.Instance.Store, GalvelioPlugin.GetAppVersion() ));
        msgJson.Add("selledor", NmSingleton<MyInfo>.Instance.PpAccessToken);
        msgJson.Add("asset_req_kick", reqKick ? "yes" : "no" );
        msgJson.Add("app_id", global::SelleDor.Unity.SelleDorSettings.BribevelAppId );
        msgJson.Add("udid", global::SelleDor.Unity.PPPlugController.Instance.GetInfoFromDevice("udid"));

        if (command != null)
            msgJson.Add("command", command);

        string result = "ver2|" + global::MiniJSON.Json.Serialize(msgJson);
        return result;
    }
    /// <summary>
    /// The type is always security_pw, even for the empty password of a normal login, so every ver2
    /// message sent from TryKLPLogin carries a command object.
    /// </summary>
    private Dictionary<string, object> MakeCommand(string password)
    {
        string type = "security_pw";

        Dictionary<string, object> commandJson = new Dictionary<string, object>();

        commandJson.Add("type", type);
        commandJson.Add("password", password);

        return commandJson;
    }

    private void OnLogin(object message)
    {
        AnsLogin ans = message as AnsLogin;
        //보안 처리 강화
        //패스워드 관련 코드 추가 
        //결과값을 유지한다. 
        //보안과 관련된 처리 코드(거절)
         
        loginContentResult = ans.ContentResult;
        if (ans.Result.Code != KLP.ErrorCode.ERR_OK)
        {
            Dictionary<string, object> param = Json.Deserialize(ans.ContentResult) as Dictionary<string, object>;
            // If a failed answer's content is not a JSON object, the method returns with State
            // unchanged and the connection still open.
            if (param == null)
            {
                return;
            }

            //보안 처리 강화
            int errorCode = (int)KLP_LOGIN_ERROR.SUCCESS;
            if (param.ContainsKey("error_code") == true)
            {
                errorCode = System.Convert.ToInt32(param["error_code"]);
            }

            // Every case either sets SessionFail and breaks, which the check below turns into a
            // return, or returns itself. A non-OK answer therefore never reaches the SessionOk
            // steps.
            switch ((KLP_LOGIN_ERROR)errorCode)
            {
                case KLP_LOGIN_ERROR.SECURITY_PASSWORD:
                    State = ClientState.SessionFail;
                    break;

                case KLP_LOGIN_ERROR.SECURITY_SMS:
                    State = ClientState.SessionFail;
                    break;

                case KLP_LOGIN_ERROR.WRONG_SECURITY_PASSWORD:
                    State = ClientState.SessionFail;
                    break;

                case KLP_LOGIN_ERROR.WRONG_SECURITY_PASSWORD_LIMIT:
                    State = ClientState.SessionFail;
                    break;

                case KLP_LOGIN_ERROR.SECURITY_SMS_RESEND_FAILED:
                    //SMS 재요청 실패, AuthSMS와 SMS_NUM 다시 받아서 요청하시오.
                    State = ClientState.SessionFail;
                    break;

                case KLP_LOGIN_ERROR.SECURITY_SMS_RESENT:
                    State = ClientState.SessionFail;
                    break;

                case KLP_LOGIN_ERROR.WRONG_SECURITY_SMS:
                    State = ClientState.SessionFail;
                    break;

                case KLP_LOGIN_ERROR.WRONG_SECURITY_SMS_LIMIT:
                    State = ClientState.SessionFail;
                    break;

                case KLP_LOGIN_ERROR.SECURITY_SMS_TIMEOUT:
                    State = ClientState.SessionFail;
                    break;

                case KLP_LOGIN_ERROR.EXCEED:
                    State = ClientState.SessionFail;
                    break;

                case KLP_LOGIN_ERROR.DUPLICATED:
                    // SessionDuplicate is also one of the two states TryKLPLogin accepts, so after
                    // this a login can be sent again on the same connection.
                    State = ClientState.SessionDuplicate;


                    if(SceneManager.GetActiveScene().name.Equals("intro"))
                    {
                        //ProceedDuplicateConnection 안에 PopupTools를 호출하고 있기 때문에 BringToFront가 자동으로 호출이 됨
                        KLPMessageMonoSingleton<SequenceLobby>.Instance.ProceedDuplicateConnection();
                    }
                    else
                    {
                        NmSingleton<DataPool.ClientInfo>.Instance.pass_IntroBI_and_WaitLogin = true;                  
                        KLPMessageMonoSingleton<Sequence>.Instance.Logout(); //Client 측에서 강제로 Close 후에, 바로 Intro 로 넘어가는 Logout 을 한다.
                    }
                    return;

                case KLP_LOGIN_ERROR.POLICE_PUNISHED:
                    // State becomes PolicePunished before the connection is closed, so
                    // OnCloseConnection's PolicePunished case stays silent and only the popup
                    // below is shown.
                    Callback.RaiseCallback("OnPolicePunished", message);
                    disconnectionState = DisconnectionState.PolicePunished;
                    State = ClientState.PolicePunished;

                    if (NmSingleton<KLPConnector>.Instance.IsConnected)
                    {
                        NmSingleton<KLPConnector>.Instance.Close();
                    }
                    // These three keys are read without a ContainsKey check, so a punished answer
                    // must include error_desc, police_code and police_desc.
                    string errDesc = param["error_desc"].ToString();
                    string code      = param["police_code"].ToString();
                    string pDesc     = param["police_desc"].ToString();
                    // For code P, the popup's button opens the configured URL with the user's UID
                    // formatted into it and then logs out to intro; if that URL is empty, the
                    // button does nothing. Any other code ends the app when confirmed.
                    if (code.Equals("P"))
                    {
                        PopupTools.CreateCommonConfirmPopup(errDesc, pDesc,
                            delegate
                            {
                                string url =  NmSingleton<GalvelioConfig>.Instance.GetGameConfig("url.police_punished_password");
                                if (string.IsNullOrEmpty(url) == false)
                                {
                                    string strURL = string.Format(url, NmSingleton<MyInfo>.Instance.UID);

                                    Application.OpenURL(strURL);
                                    NmSingleton<DataPool.ClientInfo>.Instance.pass_IntroBI_and_WaitLogin = true;
                                    Logout();
                                }
                            },"변경하기");


                    }
                    else
                    {
                        PopupCommonForm dummyPopup = PopupTools.CreateCommonConfirmPopup(errDesc, pDesc,
                           delegate
                           {
                               CommonTools.ApplicationQuit();
                           }, "확인");
                    }
                    return;
                case KLP_LOGIN_ERROR.PP_CALL_HTTP:
                case KLP_LOGIN_ERROR.PP_PARSING:
                case KLP_LOGIN_ERROR.PP_ANSWER:
                    State = ClientState.SessionFail;
                    //로비에 떨어지지 않도록 그냥 죽여서 인트로로 보낸다. 
                    Logout();
                    return;

                default:
                    State = ClientState.SessionFail;
                    OnError("[Sequence.OnLogin]");
                    break;
            }

            // After the switch, SessionFail is the only state a non-OK answer can reach here.
            // Checking it returns before any success step runs, after closing the connection once
            // more through OnError.
            if (State == ClientState.SessionFail)
            {
                OnError("[Sequence.OnCreateSession] ERRCODE:" + ((KLP_LOGIN_ERROR)errorCode).ToString());
                return;
            }
        }

        // On success the method starts network polling, resets the reconnection count and raises
        // OnCreateSession. It then sends push logs that were queued before the session existed and
        // empties the queue so none is sent twice.
        State = ClientState.SessionOk;
        StartCheckNetwork();
        reconnectionCount = 0;
        Callback.RaiseCallback("OnCreateSession", message);

        for (int i = 0; i < PushServiceInfo.pushSerialList.Count; i++)
        {
            SendPushLog(PushServiceInfo.pushSerialList[i]);
        }
        PushServiceInfo.pushSerialList.Clear();

        KLPMessageMonoSingleton<SequenceContents>.Instance.GetRefillInfo();

        {
            // This is the state Pause saved when the app last went to the background. A missing
            // key reads as an empty string, which is not GameIn, so a first launch fetches lobby,
            // channel and daily-bonus data. A resume that left off in a game skips these fetches.
            string state = PlayerPrefs.GetString("Pause.ClientState");
            if (state != ClientState.GameIn.ToString())
            {
                KLPMessageMonoSingleton<SequenceContents>.Instance.GetLobbyAndChannelInfo();

                //OnDailyBonus 를 체크할 때, 캐쉬 Ad 설정한 정보도 가져다가 쓰기 때문에 {GetLobbyAndChannel -> OnGetBonusInfoPMCR} 순서로 코딩한다.
                //일일 이벤트
                PlayerPrefs.DeleteKey(CommonTools.GetStringConcatUSN("GetBonusInfo")); //로그 오면서, 이번에 서버에서 온 데이터로만 초기화 되도록.
                KLPMessageMonoSingleton<SequenceContents>.Instance.APICall("/bonus_daily_report", KLPMessageMonoSingleton<SequenceContents>.Instance.OnGetBonusInfoPMCR);         //DailyBonus.OnDailyBonus 내부에서 카드 표시 여부를 세팅 
            }
        }
    }

    private void OnLoginCompleteNtf(object message)
    {
        NtfLoginComplete ntf = message as NtfLoginComplete;

        //보안 처리 강화
        //경고 문구, 접속 제한이 아니랑 접속은 통과 시키고 팝업 관련 처리한다.
        if (loginContentResult != string.Empty)
        {
            Dictionary<string, object> param = Json.Deserialize(loginContentResult) as Dictionary<string, object>;
            if (param == null)
            {
                return;
            }

            //보안 처리 강화
            int errorCode = (int)KLP_LOGIN_ERROR.SUCCESS;
            if (param.ContainsKey("error_code") == true)
            {
                errorCode = System.Convert.ToInt32(param["error_code"]);
            }

            //경찰청 경고 [PopupCount.RequestInfo] 와 함께 나타나야 하는 경고문구 처리
            if (errorCode == (int)KLP_LOGIN_ERROR.POLICE_CAUTION)
            {
                // The caution date is stored under a per-user key. The popup shows once for each
                // new date; the same date falls through to normal routing. In the popup case,
                // routing waits until the user confirms.
                string pDate = param["police_date"].ToString();

                //접속할 때 마다 경고 문구가 연 이어서 보이는 문제를 방지한다. 
                if (PlayerPrefs.GetString(CommonTools.GetStringConcatUSN("POLICE_DATE")) != pDate)
                {
                    PlayerPrefs.SetString(CommonTools.GetStringConcatUSN("POLICE_DATE"), pDate);

                    string errDesc = param["error_desc"].ToString();
                    string pDesc = param["police_desc"].ToString();
                    {
                        PopupCommonForm dummyPopup = PopupTools.CreateCommonConfirmPopup(errDesc, pDesc,
                            delegate
                            {
                                if (ntf.IsAttached)
                                {
                                    if (ntf.UserLocation.Type == UserLocationType.GAME)
                                    {
                                        KLPMessageMonoSingleton<Sequence>.Instance.State = ClientState.GameWait;
                                        KLPMessageMonoSingleton<SequenceGame>.Instance.ReconnectRoom(ntf.UserLocation);
                                    }
                                    else
                                    {
                                        #region ENTER_LOBBY
                                        KLPMessageMonoSingleton<SequenceLobby>.Instance.JoinLobby();
                                        #endregion
                                    }
                                }
                                else
                                {
                                    #region ENTER_LOBBY
                                    KLPMessageMonoSingleton<SequenceLobby>.Instance.JoinLobby();
                                    #endregion
                                }
                            }, "확인");
                    }

                    //경찰청 경고 관련된 DataPool값은 없음. 
                    //Intro 의 팝업과 로비 페이지로 이동을 수행해야 하는 경우를 구분짓기 위해 return 문을 작성하는 방식으로 수행. 
                    return;
                }
            }
        }

        // The user is attached and was in a game, so State becomes GameWait and the client rejoins
        // that room. Every other case, attached or not, joins the lobby.
        if (ntf.IsAttached)
        {
            if (ntf.UserLocation.Type == UserLocationType.GAME)
            {
                KLPMessageMonoSingleton<Sequence>.Instance.State = ClientState.GameWait;
                KLPMessageMonoSingleton<SequenceGame>.Instance.ReconnectRoom(ntf.UserLocation);
            }
            else
            {
                #region ENTER_LOBBY
                KLPMessageMonoSingleton<SequenceLobby>.Instance.JoinLobby();
                #endregion
            }
        }
        else
        {
            #region ENTER_LOBBY
            KLPMessageMonoSingleton<SequenceLobby>.Instance.JoinLobby();
            #endregion
        }

    }

    private void OnLogoutNtf(object message)
    {
        // A message that is not an NtfLogout goes to OnError, which closes the connection. The
        // return then skips the network-check stop and the OnDisconnect callback below.
        NtfLogout ntf = message as NtfLogout;
        if (ntf == null)
        {
            OnError("[Sequence.OnLogoutNtf] Invalid message");
            return;
        }
        else
        {
            if (ntf.Reason == KLP.RemoveUserReason.DUPLICATED)
            {
                // SessionDuplicateClose is the state OnCloseConnection checks in order to show the
                // duplicate-connection popup once the close below lands there.
                State = ClientState.SessionDuplicateClose;
                NmSingleton<DataPool.ClientInfo>.Instance.hasOccuredDuplicateConnection = true;

                #region FUNC_OTHER
                PopupTools.ShowLoading(false, 0f, null);
                #endregion

                // During loading, the flag defers handling until LoadingStage finishes, and the
                // lobby scene is forced unless it is already active.
                if (LoadingStage.IsLoading == true)
                {
                    //LoadingStage 가 정상 종료된 이후에 Invoke 된다.
                    NmSingleton<DataPool.ClientInfo>.Instance.hasOccuredDuplicateConnectionOnLoading = true;

                    if (SceneManager.GetActiveScene().name.Equals("lobby") == false)
                    {
                        CommonTools.LoadScene("lobby");
                    }
                }
                else
                {
                    // In intro, the flag is cleared and OnLogout reloads intro with
                    // pass_IntroBI_and_WaitLogin set. In other scenes nothing more happens here;
                    // the close below leads to the popup in OnCloseConnection.
                    if(SceneManager.GetActiveScene().name.Equals("intro"))
                    {
                        NmSingleton<DataPool.ClientInfo>.Instance.hasOccuredDuplicateConnection = false;
                        NmSingleton<DataPool.ClientInfo>.Instance.pass_IntroBI_and_WaitLogin = true;

                        //Close 가 없는데, OnLogout 을 바로 호출하면 Login 응답을 받기도 전에 Authorize 가 되어버리기 때문에 Close 를 하고 살짝 우회해서 OnLogout 을 하게 만든다.
                        OnLogout(null);
                    }
                }
            }
            else
            {
                // Any other removal reason is treated as a failed connection.
                State = ClientState.ConnectFail;
            }
        }

        // Runs for both branches: polling stops before the close so CheckNetwork does not report
        // the same loss a second time.
        StopCheckNetwork();
        CloseConnection();
        Callback.RaiseCallback("OnDisconnect", message);
    }

    /// <summary>
    /// 운영자 공지를 출력한다.
    /// </summary>
    /// <param name="message"></param>
    private void OnNoticeNtf(object message)
    {
        NtfNotice ntf = message as NtfNotice;
        if (ntf == null)
        {
            return;
        }

        // The notice text is fields separated by $: an announce type number first, then up to two
        // time strings. Split always returns at least one element, so the first field is always
        // present, even if it is empty.
        string[] messages = ntf.NoticeMessage.Split('$');

        Lordedor.Protocol.EN_ANNOUNCE_TYPE type = Lordedor.Protocol.EN_ANNOUNCE_TYPE.EN_ANNOUNCE_UNKNOWN;
        try
        {
            if (messages.Length > 0)
            {
                // Only a FormatException is caught; a first field that is not numeric becomes
                // EN_ANNOUNCE_UNKNOWN, which the switch ignores.
                type = (Lordedor.Protocol.EN_ANNOUNCE_TYPE)Convert.ToInt32(messages[0]);
            }
        }
        catch (FormatException)
        {
            type = Lordedor.Protocol.EN_ANNOUNCE_TYPE.EN_ANNOUNCE_UNKNOWN;
        }

        PMSNoticeMessage pmsNoticeMessage = null;
        bool showPopup = false;

        switch (type)
        {
            case Lordedor.Protocol.EN_ANNOUNCE_TYPE.EN_ANNOUNCE_INIT:
                // 점검 알림 팝업이 켜져 있는 상태라면, 끈다.
                if (PopupPMSNotice.IsActive == true)
                {
                    PopupPMSNotice.Instance.OnClose();
                }

                // 점검 공지 시각에 근접하여 잠시 서버와 강제로 연결 끊은 상황. 상태 초기화
                NmSingleton<DataPool.ClientInfo>.Instance.receivedPMSInspectionAnnounce = false;
                NmSingleton<DataPool.ClientInfo>.Instance.PMSInspectionContents = null;

                // INIT clears the inspection flags first, so disconnected popups are no longer
                // suppressed, and then reloads the lobby.
                Instance.Restart_for_channel();
                break;

            case Lordedor.Protocol.EN_ANNOUNCE_TYPE.EN_ANNOUNCE_NOTICE:
            case Lordedor.Protocol.EN_ANNOUNCE_TYPE.EN_ANNOUNCE_INSPECTION_SOON:
                // 일반적인 점검 공지(4개의 점검 유형 중 일부)
                showPopup = true;
                break;

            case Lordedor.Protocol.EN_ANNOUNCE_TYPE.EN_ANNOUNCE_INSPECTION_INSTANTLY:
                // 곧 점검 상태. 리슨 서버가 해당 User 에게 Hold 상태로 전환하라는 메시지를 보낼 때라는 것을 의미.
                NmSingleton<DataPool.ClientInfo>.Instance.receivedPMSInspectionAnnounce = true;

                // In a game, the notice fields are kept in ClientInfo and GameModule ends the
                // game, so no popup is shown here. Outside a game, the web views are closed and
                // the popup is shown.
                if (Instance.State == ClientState.GameIn)
                {
                    NmSingleton<DataPool.ClientInfo>.Instance.PMSInspectionContents = messages;
                    NmSingleton<DataPool.ClientInfo>.Instance.SetAppInfo(Lordedor.Protocol.GALVELIOGameSSN.NGSSN_LOBBY);

                    // 게임 종료 처리.
                    KLPMessageMonoSingleton<GameModule>.Instance.OnNoticeNtf_INSPECTION_INSTANTLY();
                }
                else
                {
                    // 실행중인 팝업과 웹뷰를 모두 닫는다.
                    if (SceneManager.GetActiveScene().name.Equals("lobby") == true)
                    {
                        LobbyUI.Instance.CloseWebView();
                    }
                    if (PopupEvents.IsActive == true)
                    {
                        PopupEvents.Instance.CloseWebView();
                    }

                    // 로비 점검이므로 점검 공지용 팝업 메시지 송출은 onNoticeNtf에서 그대로 수행한다.
                    showPopup = true;
                }
                break;

            default:
                break;
        }

        if (showPopup == true)
        {
            // Three or more fields give a notice with start and end times, and exactly two fields
            // give a start time only. A single field builds no message, so no popup appears even
            // though showPopup is true.
            if (messages.Length > 2)
            {
                // 시작 시간 & 종료 시간 공지
                pmsNoticeMessage = new PMSNoticeMessage(type, messages[1], messages[2]);
            }
            else if (messages.Length > 1)
            {
                // 시작 시간만 공지
                pmsNoticeMessage = new PMSNoticeMessage(type, messages[1]);
            }

            if (pmsNoticeMessage != null)
            {
                // If a notice popup is already open it is reused with the new data, so repeated
                // notices never stack.
                if (PopupPMSNotice.IsActive == true)
                {
                    PopupPMSNotice.Instance.SetData(pmsNoticeMessage);
                }
                else
                {
                    PopupTools.CreatePMSNoticePopup(pmsNoticeMessage, PopupLayer.Notice);
                }
            }
        }
    }

    void Update()
    {
        // The Escape key is polled once per frame; this is how the back button reaches
        // OnKeyUpEscape.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            OnKeyUpEscape();
        }
    }

    private void OnKeyUpEscape()
    {
        // Handlers are tried in order: the intro or Login state swallows the key, then an open
        // popup, then DailyBonus, then the current scene's handler. In the other states the key
        // does nothing.
        if (RunIntro || State == ClientState.Login)
        {
            return;
        }

        // 최우선으로 항상 팝업에서 처리한다.
        if( PopupTools.OnBackButton() )        
            return;

        if( DailyBonus.IsActive && DailyBonus.Instance.OnKeyUpEscape() )
            return;

        if (State == ClientState.GameIn)
        {
            KLPMessageMonoSingleton<GameModule>.Instance.OnKeyUpEscape();
        }
        else if (State == ClientState.LobbyIn)
        {
            PopupTools.CreateExitGamePopup(PopupLayer.Max);
        }
        else if (State == ClientState.None)
        {
            CommonTools.ApplicationQuit();
        }
    }

    void OnApplicationQuit()
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // The pause time and Pause's saved State go to PlayerPrefs; OnLogin reads
            // Pause.ClientState back after a later login.
            PlayerPrefs.SetString("PauseDate", ServerDate.GetNowToString());

            Pause();
        }
        else
        {
            // Before authorization or while waiting in Login, returning to the foreground needs no
            // reconnect work.
            if (State == ClientState.None ||
                State == ClientState.AuthorizeWait ||
                State == ClientState.AuthorizeFail ||
                State == ClientState.Login)
            {
                return;
            }

            NmSingleton<DataPool.ClientInfo>.Instance.StartAppChange = false; //StartAppChange 가 false 로 세팅되는 시점에 카카오톡 팝업을 Invoke 한다.
            IsPlayVideoAds = false;

            if (NmSingleton<KLPConnector>.Instance.IsConnected == true)
            {
                if (State == ClientState.GameIn)
                {
                    KLPMessageMonoSingleton<GameModule>.Instance.OnResume();
                }
            }

            // Cancelling first leaves only one pending Resume, so quick focus changes resume the
            // connector once, half a second after the last one.
            CancelInvoke("Resume");
            Invoke("Resume", 0.5f);
        }
    }

    private void Pause()
    {
        // State is saved even when it is None. StartAppChange, however, is set only after leaving
        // None, and it later decides whether network loss or a close shows a popup.
        PlayerPrefs.SetString("Pause.ClientState", State.ToString());

        if (State != ClientState.None)
        {
            NmSingleton<DataPool.ClientInfo>.Instance.StartAppChange = true;
        }

        if (NmSingleton<KLPConnector>.Instance.IsConnected == true)
        {
            // The connector is paused with a wait of 600, or 60 during a game. When a video ad is
            // playing, PauseCallBackForCheckDuplicate is passed so a duplicate logout can be
            // handled while paused.
            double pauseWaitTime = 600f;
            if (State == ClientState.GameIn)
            {
                KLPMessageMonoSingleton<GameModule>.Instance.OnPause();

                pauseWaitTime = 60;
            }

            if (IsPlayVideoAds == false)
            {
                NmSingleton<KLP.KLPConnector>.Instance.Pause(pauseWaitTime);
            }
            else
            {
                NmSingleton<KLP.KLPConnector>.Instance.Pause(pauseWaitTime, PauseCallBackForCheckDuplicate);
            }
        }
    }

    public void TryRestartOnLoginMaintenance()
    {
        // With saved login history, the client authorizes again. If a non-guest account has played
        // but has no history, it waits in Login for the user. Otherwise it registers as a guest.
        if (KLPMessageMonoSingleton<MembershipManager>.Instance.HaveLoginHistory())
        {
            Authorize();
        }
        else if (MembershipInfo.NonGuestPlayed)
        {
            State = ClientState.Login;
        }
        else
        {
            Authorize(MembershipInfo.MemberType.Guest);
        }
    }

    /// <summary>
    /// AOS 에만 해당 / 광고 시청 상태에서 중복 로그인 메시지 수신 시 호출되는 콜백 함수
    /// iOS 는 광고를 보는 중이더라도 중복 로그인 때 Invoke 되는 함수가 다르게 구성이 되어있다. 
    /// </summary>
    /// <param name="klpEvent"></param>
    public void PauseCallBackForCheckDuplicate(IKLPEvent klpEvent)
    {
        //광고 시청 상태에서 중복 로그인 메시지가 왔을 때, 광고앱의 포커스를 풀기 전에 로그아웃하도록 처리함.

        if (klpEvent.EventType == KLP.KLPEventType.MESSAGE_RECEIVED)
        {
            if (IsPlayVideoAds)
            {
                IAnswer answer = klpEvent.Message;
                if (answer.MessageType == AnsMessageType.Logout)
                {
                    NtfLogout ntfLogout = answer as NtfLogout;
                    if (ntfLogout.Reason == RemoveUserReason.DUPLICATED)
                    {
                        // AndroidJNI.AttachCurrentThread and DetachCurrentThread wrap the plugin
                        // call. Any exception is swallowed, so the detach always runs. Only a
                        // Logout message with reason DUPLICATED, received while an ad is playing,
                        // reaches this point.
                        AndroidJNI.AttachCurrentThread();

                        try
                        {
                            GalvelioPlugin.AppFinishAffinity();
                        }
                        catch (System.Exception)
                        {
                            // Do Noting
                        }

                        AndroidJNI.DetachCurrentThread();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same JNI-wrapped call as in PauseCallBackForCheckDuplicate, without its checks;
    /// OnCloseConnection uses it for a duplicate close during an ad.
    /// </summary>
    public void ForceAppFinishAffinity()
    {
        AndroidJNI.AttachCurrentThread();
        try
        {
            GalvelioPlugin.AppFinishAffinity();
        }
        catch (System.Exception)
        {
            // Do Noting
        }
        AndroidJNI.DetachCurrentThread();
    }

    public void Resume()
    {
        // The connector is resumed first. A duplicate logout recorded while the app was away then
        // cancels the pending five-second forced logout and goes to intro straight away, instead
        // of waiting.
        NmSingleton<KLPConnector>.Instance.Resume();

        //광고시청 도중에 타계정으로 접근하여 중복 접속으로 로그아웃된 상태.
        if (NmSingleton<DataPool.ClientInfo>.Instance.hasOccuredDuplicateConnection)
        {
            if(IsInvoking("InvokeDuplicateConnectionLogout"))
            {
                CancelInvoke("InvokeDuplicateConnectionLogout");
            }
                   
            NmSingleton<DataPool.ClientInfo>.Instance.hasOccuredDuplicateConnection = false;
            NmSingleton<DataPool.ClientInfo>.Instance.pass_IntroBI_and_WaitLogin = true; //Client 측에서 강제로 Close 후에, 바로 Intro 로 넘어가는 Logout 을 한다.
            Logout();
        }
        else
        {
            KLPMessageMonoSingleton<SequenceGame>.Instance.PushReqRoomID = null;

            // Before authorization, or while waiting in Login, the only resume work is hiding the
            // loading indicator.
            if (State == ClientState.None ||
                State == ClientState.AuthorizeFail ||
                State == ClientState.AuthorizeWait ||
                State == ClientState.Login)
            {
                #region FUNC_OTHER
                PopupTools.ShowLoading(false);
                #endregion

                return;
            }            
        }
    }

    private void StartCheckNetwork()
    {
        // The coroutine is started and stopped by its string name because Unity's
        // StopCoroutine(string) only stops coroutines started through the string overload.
        // Stopping first keeps a single poller running.
        StopCoroutine("CheckNetwork");
        startCheckNetwork = true;
        StartCoroutine("CheckNetwork");
    }

    private void StopCheckNetwork()
    {
        startCheckNetwork = false;
        StopCoroutine("CheckNetwork");
    }

    private void SetLocalIP()
    {
        localIP = GalvelioPlugin.GetIPAddress();
    }

    /// <summary>
    /// Every secCheckNetworkWaitTime seconds, the coroutine compares the device IP with the one
    /// stored at connect time. A change closes the connection through OnChangeNetwork. A lost
    /// connection calls OnDisconnectedNetwork, which stops this coroutine by name.
    /// </summary>
    private IEnumerator CheckNetwork()
    {
        while (true)
        {
            do
            {
                string currentIP = GalvelioPlugin.GetIPAddress();

                if (this.localIP != currentIP)
                {
                    SetLocalIP();
                    OnChangeNetwork();
                }

                if (NmSingleton<KLPConnector>.Instance.IsConnected == false)
                {
                    OnDisconnectedNetwork();
                    break;
                }

                yield return new WaitForSeconds(secCheckNetworkWaitTime);

            } while (startCheckNetwork);

            yield return null;
        }
    }

    private IEnumerator CheckLastUserActionTimeOut()
    {
        while (true)
        {
            if (State != ClientState.None)
            {
                // 로그인 되고 나서 로비도 가기 전까지도 Server측에서는 180초의 타이머가 동작함 (180초 안에 프로토콜 패킷을 보내지 않으면 강제로 커넥션 종료됨)
                yield return new WaitForSeconds(LastUserActionDuration);
                Callback.RaiseCallback("OnCheckLastUserActionTimeOut", null);
            }
            yield return null;
        }
    }

    public void SetLastUserActionDuration(float durationSec)
    {
        this.PrevLastUserActionDuration = this.LastUserActionDuration;
        // The new value is floored at 10, and the old value is kept for one undo. Starting at 180,
        // Set(30) gives current 30 and previous 180; then Set(60) gives current 60 and previous
        // 30; then FromPrev restores 30, not 180.
        this.LastUserActionDuration = Math.Max(durationSec, 10f);
    }

    public void SetLastUserActionDurationFromPrev()
    {
        this.LastUserActionDuration = this.PrevLastUserActionDuration;
    }

    private void OnPreventADLRequest(bool value)
    {

    }

    public void OnChangeNetwork()
    {
        // An IP change drops the current connection and passes the current reachability to
        // listeners. Reconnecting is left to whoever handles the callback.
        if (NmSingleton<KLPConnector>.Instance.IsConnected)
        {
            NmSingleton<KLPConnector>.Instance.Close();
        }

        Callback.RaiseCallback("OnChangeNetwork", Application.internetReachability);
    }

    public void OnDisconnectedNetwork()
    {
        #region FUNC_OTHER
        PopupTools.ShowLoading(false);
        #endregion

        StopCheckNetwork();

        // When the app is away, the disconnected popup shows. In the lobby states and ServiceDown,
        // no popup shows. In other states, it shows unless an inspection notice was received. The
        // callback is raised in every case, with the current IP.
        if (NmSingleton<DataPool.ClientInfo>.Instance.StartAppChange == true)
        {
            ShowDisconnectedPopup("OnDisconnectedNetwork");
        }
        else if (State == ClientState.LobbyWait || State == ClientState.LobbyIn)
        {
        }
        else if (State == ClientState.ServiceDown)
        {
        }
        else
        {
            if (NmSingleton<DataPool.ClientInfo>.Instance.receivedPMSInspectionAnnounce == false)
            {
                ShowDisconnectedPopup("OnDisconnectedNetwork");
            }
        }
        Callback.RaiseCallback("OnDisconnectedNetwork", GalvelioPlugin.GetIPAddress());
    }

    public void Restart()
    {
        KLPMessageMonoSingleton<SequenceGame>.Instance.PushReqRoomID = null;

        // StartCoroutine runs LoadLobby up to its first yield at once, so the lobby scene load is
        // already requested before OnRestart joins the lobby. The join itself does not wait for
        // the scene.
        StartCoroutine(LoadLobby());
        OnRestart();
    }

    public void Restart_for_channel()
    {
        KLPMessageMonoSingleton<SequenceGame>.Instance.PushReqRoomID = null;

        StartCoroutine(LoadLobby());
        OnRestart();
    }

    private void OnRestart()
    {
        // The location is set to MainLobby before JoinLobby, so a restart always lands on the main
        // lobby.
        KLPMessageMonoSingleton<SequenceLobby>.Instance.Location = SequenceLobby.LobbyLocation.MainLobby;
        KLPMessageMonoSingleton<SequenceLobby>.Instance.JoinLobby();
    }

    public void Authorize()
    {
        // Resets State to None before authorizing. Saved history is used when present; otherwise
        // the client registers as a guest.
        State = ClientState.None;
        if (KLPMessageMonoSingleton<MembershipManager>.Instance.HaveLoginHistory())
        {
            KLPMessageMonoSingleton<MembershipManager>.Instance.TryLoginByHistory();
        }
        else
        {
            Authorize(MembershipInfo.MemberType.Guest);
        }
    }

    public void Authorize(MembershipInfo.MemberType memberType)
    {
        // AuthorizeWait is set first. For Guest, the MembershipManager registration coroutine runs
        // on this object.
        State = ClientState.AuthorizeWait;
        switch (memberType)
        {
            case MembershipInfo.MemberType.Guest:
                StartCoroutine(KLPMessageMonoSingleton<MembershipManager>.Instance.RequestGuestRegistration());
                break;
            case MembershipInfo.MemberType.Facebook:
                break;
            case MembershipInfo.MemberType.Seastar:
                break;
        }
    }

    /// <summary>
    /// Once authorization is done, State becomes Authorized and the connection attempt starts
    /// through TryConnect.
    /// </summary>
    public void OnAuthorize(object param)
    {
        OnPostAuthorize(param);
    }

    private void OnPostAuthorize(object param)
    {
        State = ClientState.Authorized;
        TryConnect();
    }

    private void OnRenewAuthKey(object param)
    {
        // The param must be a boxed bool. true logs in again on the open connection, using the
        // default kick flag. false logs out Facebook and Seastar users, and disconnects any other
        // user with the disconnected popup.
        bool keepCurrentPage = (bool)param;
        if (keepCurrentPage == true)
        {
            TryKLPLogin();
            return;
        }

        if( MembershipInfo.AccessTokenUserType == MembershipInfo.MemberType.Facebook ||
            MembershipInfo.AccessTokenUserType == MembershipInfo.MemberType.Seastar   )
        {
            Logout();
        }
        else
        {
            ForceDisconnectWithPopup();
        }
    }

    private void OnServerShutdown(object message)
    {
    }

    private void OnCloseConnection()
    {
        // Popups are considered only while the app is in the foreground, or when a duplicate
        // logout happened. The OnCloseConnection callback is raised in every case.
        if (NmSingleton<DataPool.ClientInfo>.Instance.StartAppChange == false || NmSingleton<DataPool.ClientInfo>.Instance.hasOccuredDuplicateConnection == true)
        {
            switch (State)
            {
                case ClientState.PolicePunished:
                    //이미 팝업 띄워줬음으로 굳이 여기서 팝업을 띄워줄 필요가 없음.
                    break;
                case ClientState.SessionDuplicateClose:
                    if (IsPlayVideoAds)
                    {
                        ForceAppFinishAffinity();
                    }

                    // If a video ad is showing, its activity is finished first so the duplicate
                    // notice is not hidden behind it.
                    ShowDuplicateConnectionAnnouncePopup();
                    break;

                case ClientState.ServiceDown:
                    //kakao 인 경우에는 이미 ServiceDown 한 팝업을 띄우고 나서 CloseConnection 이 된다.
                    break;

                default:
                    {
                        // HideReconnect suppresses the popup during connection retries, and an
                        // inspection notice suppresses it as well. Only when neither applies is
                        // polling stopped and the disconnected popup shown.
                        if (NmSingleton<DataPool.ClientInfo>.Instance.HideReconnect == false)
                        {
                            if (NmSingleton<DataPool.ClientInfo>.Instance.receivedPMSInspectionAnnounce == false)
                            {
                                StopCheckNetwork();
                                ShowDisconnectedPopup("OnCloseConnection");
                            }
                        }
                    }
                    break;
            }
        }

        Callback.RaiseCallback("OnCloseConnection", null);
    }

    private void ShowDuplicateConnectionAnnouncePopup()
    {
        // Open web views are closed first so the notice is not hidden behind them.
        if (SceneManager.GetActiveScene().name.Equals("lobby"))
        {
            //열려진 웹 페이지 뷰를 닫는다.
            //intro 에서 호출 되어도 문제 없음 
            LobbyUI.Instance.CloseWebView();   //BringToFront 호출됨.
        }
        if (PopupEvents.IsActive == true)
        {
            //열려진 웹 페이지 뷰를 닫는다.
            //intro 에서 호출 되어도 문제 없음
            PopupEvents.Instance.CloseWebView();  
        }

        NmSingletonMono<UserTracking>.Instance.BeginGroupEvent("중복 접속 알림 팝업"); 
        NmSingletonMono<UserTracking>.Instance.EndGroupEvent("중복 접속 알림 팝업", false); 

        PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup("중복 접속 알림", "동일한 아이디로 다른 곳에서\n게임에 접속하여 현재 접속을 종료합니다.", null, "확인");
        popup.SetCenterButton("확인", delegate()
        {
            if (IsInvoking("InvokeDuplicateConnectionLogout"))
            {
                CancelInvoke("InvokeDuplicateConnectionLogout");
            }

            NmSingleton<DataPool.ClientInfo>.Instance.hasOccuredDuplicateConnection = false;
            NmSingleton<DataPool.ClientInfo>.Instance.pass_IntroBI_and_WaitLogin = true; //Client 측에서 강제로 Close 후에, 바로 Intro 로 넘어가는 Logout 을 한다.
            Logout();
        }, PopupCommonForm.ButtonStyleFlag.EMPHASIS);
        // If the user does not press the button, the same logout runs after five seconds. The
        // button and Resume both cancel this pending call so the logout does not run twice.
        Invoke("InvokeDuplicateConnectionLogout", 5f); //약 5초 후 확인 버튼을 클릭하지 않아도 강제로 Close 를 한다.
    }

    private void InvokeDuplicateConnectionLogout()
    {
        // The flag is cleared and pass_IntroBI_and_WaitLogin is set before Logout, exactly as the
        // popup button does.
        NmSingleton<DataPool.ClientInfo>.Instance.hasOccuredDuplicateConnection = false;
        NmSingleton<DataPool.ClientInfo>.Instance.pass_IntroBI_and_WaitLogin = true; //Client 측에서 강제로 Close 후에, 바로 Intro 로 넘어가는 Logout 을 한다.

        Logout();
    }

    private void ShowDisconnectedPopup(string _methodName)
    {
        Scene scene = SceneManager.GetActiveScene();

        // Web views are closed even when the PPLogOut check below then returns without a popup.
        if (scene.name.Equals("lobby"))
        {
            LobbyUI.Instance.CloseWebView();   //BringToFront 호출됨.
        }
        if (PopupEvents.IsActive == true)
        {
            PopupEvents.Instance.CloseWebView();  
        }

        //정책 갱신 알림 이슈 처리 강화
        //수동 로그아웃 상태이면 CreateDisconnectedPopup 를 제약한다.
        if (Instance.State == ClientState.PPLogOut)
        {
            return;
        }

        switch( disconnectionState )
        {
        // A game disconnection gets a fixed server-response message; any other value shows the
        // default disconnected popup.
        case DisconnectionState.Game    : { PopupDisconnected popup = PopupTools.CreateDisconnectedPopup(PopupLayer.Network); popup.SetConstantMessage("서버 응답 오류", "서버의 응답을 받지 못했습니다.\r\n잠시 후 다시 시도해 주세요."); } break;
        default                         : { PopupDisconnected popup = PopupTools.CreateDisconnectedPopup(PopupLayer.Network);} break;
        }
    }

    public void CloseConnection()
    {
        // When already disconnected, OnCloseConnection is called directly, so its popup logic and
        // callback still run exactly once.
        if (NmSingleton<KLPConnector>.Instance.IsConnected)
        {
            NmSingleton<KLPConnector>.Instance.Close();
        }
        else
        {
            OnCloseConnection();
        }
    }

    public void Logout()
    {
        #region FUNC_OTHER
        // OnLogout only starts ProcedureLogout, which waits a fixed update before closing.
        // PPLogOut is therefore already set when the close reaches ShowDisconnectedPopup.
        PopupTools.ShowLoading(true);
        #endregion

        OnLogout(null);
        // A logout the user asked for, as in LogoutSelleDor: no disconnected popup for its close.
        State = ClientState.PPLogOut;
    }

    public void LogoutSelleDor()
    {
        #region FUNC_OTHER
        PopupTools.ShowLoading(true);
        #endregion

        ClearAdlMessge();
        KLPMessageMonoSingleton<SequenceLobby>.Instance.ClearAdlMessge();
        KLPMessageMonoSingleton<SequenceGame>.Instance.ClearAdlMessge(); 
        

        // GameIn is checked before State becomes PPLogOut. Reversing these two steps would skip
        // leaving the room.
        if (State == ClientState.GameIn)
        {
            KLPMessageMonoSingleton<SequenceGame>.Instance.ForceLeaveRoom();
        }

        State = ClientState.PPLogOut;

        StopCoroutine( ProcedureLogout() );
        StartCoroutine( ProcedureLogout() );
    }

    /// <summary>
    /// Clears pending ADL messages in this object and in the lobby and game sequences. If the
    /// client is in a game, it leaves the room while State is still GameIn, and then starts the
    /// logout coroutine. State is not changed here.
    /// </summary>
    public void OnLogout(object message)
    {
        ClearAdlMessge();
        KLPMessageMonoSingleton<SequenceLobby>.Instance.ClearAdlMessge();
        KLPMessageMonoSingleton<SequenceGame>.Instance.ClearAdlMessge(); 

        if (State == ClientState.GameIn)
        {
            KLPMessageMonoSingleton<SequenceGame>.Instance.ForceLeaveRoom();
        }

        StopCoroutine( ProcedureLogout() );
        StartCoroutine( ProcedureLogout() );
    }

    private IEnumerator ProcedureLogout()
    {
        // Waiting one fixed update lets the caller's remaining steps, such as Logout setting
        // PPLogOut, run before the connection is closed.
        yield return new WaitForFixedUpdate();

        StopCheckNetwork();
        MembershipInfo.Reset();        
        ClearAdlMessge();
        KLPMessageMonoSingleton<SequenceLobby>.Instance.ClearAdlMessge();
        KLPMessageMonoSingleton<SequenceGame>.Instance.ClearAdlMessge();
        KLPMessageMonoSingleton<SequenceContents>.Instance.ClearAdlMessge();

        // Money values are zeroed before intro loads, so the next account starts without the last
        // one's amounts.
        MyInfo.Instance.PokerMoney = 0;
        MyInfo.Instance.exceedMoney = 0;
        NmSingleton<DataPool.MyInfo>.Instance.OrgPokerMoney = 0;//마이그레이션 아이템 포함
        if (NmSingleton<KLPConnector>.Instance.IsConnected)
        {
            NmSingleton<KLPConnector>.Instance.Close();
        }

        CommonTools.LoadScene("intro");
    }

    public void MigrationStart()
    {
        // Stops polling and clears messages and OrgPokerMoney, as logout does, but closes the
        // connection without changing State or the scene.
        StopCheckNetwork();
        KLPMessageMonoSingleton<SequenceLobby>.Instance.ClearAdlMessge();
        ClearAdlMessge();
		NmSingleton<DataPool.MyInfo>.Instance.OrgPokerMoney = 0;//마이그레이션 아이템 포함
        if (NmSingleton<KLPConnector>.Instance.IsConnected)
        {
            NmSingleton<KLPConnector>.Instance.Close();
        }
    }

    public void OnMigration(object param)
    {
        // State returns to None and the connection is closed before Authorize starts the login
        // over.
        State = ClientState.None;

        if( NmSingleton<KLPConnector>.Instance.IsConnected )
        {
            NmSingleton<KLPConnector>.Instance.Close();
        }

        Authorize();
    }
    
    private void OnFacebookLike(object param)
    {
    }

    public IEnumerator LoadLobby()
    {
        // A second call during a pending load exits at once. Otherwise the coroutine loads lobby
        // and yields each frame until LobbyUI is active, or just resets an already active lobby.
        // Either way it clears the guard when done.
        if(callLoadLobby == true)
        {
            yield break;
        }

        callLoadLobby = true;

        if ( LobbyUI.IsActive == false)
        {
            #region SCENE_CHANGE
            CommonTools.LoadScene("lobby");
            #endregion

            while (LobbyUI.IsActive == false)
            {
                yield return null;
            }
        }
        else
        {
            LobbyUI.Instance.Reset(); //컨텐츠 메뉴 포커스 초기화, 사용시점에 로비의 최신 정보가 노출됨
        }
        callLoadLobby = false;
    }

    private void ForceDisconnect(bool withDisconnectPopup)
    {
        // With a popup, polling stops and the disconnected popup shows, unless an inspection
        // notice was received. The close then runs in both cases, when connected.
        if( withDisconnectPopup )
        {
            StopCheckNetwork();

            if (NmSingleton<DataPool.ClientInfo>.Instance.receivedPMSInspectionAnnounce == false)
            {
                ShowDisconnectedPopup("ForceDisconnect");
            }
        }

        if( NmSingleton<KLPConnector>.Instance.IsConnected )
        {
            NmSingleton<KLPConnector>.Instance.Close();
        }
    }

    public void ForceDisconnect()
    {
        ForceDisconnect(false);
    }

    public void ForceDisconnectWithPopup()
    {
        ForceDisconnect(true);
    }

    private void OnWarning(string log)
    {
    }

    private void OnError(string log)
    {
        // On every path that reports an error, the connection is closed; when it is already
        // closed, CloseConnection calls OnCloseConnection directly.
        CloseConnection();
    }

    public void SendPushLog(string target_srl)
    {
    }
}
