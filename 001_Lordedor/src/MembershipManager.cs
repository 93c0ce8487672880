/*
 * Handles account login for the game client. Most requests are built as a WWWForm, sent through
 * MembershipUtil coroutines, and answered by a handler that writes tokens and user data into
 * MembershipInfo and MyInfo, then raises named events on the shared NmCallback. Successful
 * registration ends in StartGame, which sets the client state to Authorized and listens once for
 * the lobby join. A second chain starts with DownloadAppConfigJson and runs the maintenance check,
 * promotion banner, permissions, IMEI terms, version check and SelleDor login. Each step in that
 * chain is started by the success handler of the step before it, and several failures quit the
 * application.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using DrareVo.Common;
using DataPool;
using HorizontalPopup = PopupCommonForm;
using MiniJSON;

/// <summary>
/// Singleton that owns the login state flags and the event hub. Other components subscribe by event
/// name to the NmCallback exposed by Callback.
/// </summary>
public class MembershipManager : KLP.KLPMessageMonoSingleton<MembershipManager>, INmCallback
{
	/// <summary>
	/// The friend list and profile are cleared by RequestLogout. The request and notification lists
	/// are not set in this class.
	/// </summary>
	[HideInInspector]
	public List<object> appfriends;
	[HideInInspector]
	public List<object> apprequests;
	[HideInInspector]
	public List<object> appnoti;

	[HideInInspector]
	public Dictionary<string, object> profile;

	/// <summary>
	/// Invoked after every successful config download, whether or not the maintenance chain runs
	/// first.
	/// </summary>
	public Action onGetConfigJson;
	/// <summary>
	/// Receives the raw JSON message from a successful SelleDor login, after MyInfo has already
	/// been filled from it.
	/// </summary>
	public Action<string> onSelleDorLoginSucceeded;

	[HideInInspector]
	private bool ShowStatusWindow = false;
	[HideInInspector]
	private bool ShowReportWindow = false;
	/// <summary>
	/// Set true by DoStartGame and false only by a successful logout.
	/// </summary>
	[HideInInspector]
	public bool authLoginned = false;
	/// <summary>
	/// While true, AddAppVersion leaves the app_version field out of login and registration forms.
	/// </summary>
	[HideInInspector]
	public bool isReviewAuth = false;
	/// <summary>
	/// True from the start of the SelleDor login call until its success handler runs. The failure
	/// path leaves it set.
	/// </summary>
	[HideInInspector]
	public bool isPPLogin = false;
	/// <summary>
	/// Event names raised here are OnAuthorize, OnTryLoginStart, OnTryLoginFail, OnRenewAuthKey and
	/// OnLogout. The last two carry a bool success argument.
	/// </summary>
	NmCallback callback = new NmCallback();
	public NmCallback Callback {
		get {
			return callback;
		}
	}
	[HideInInspector]
	public string pluginLog = string.Empty;
	[HideInInspector]
	public string reviewAuth = string.Empty;
	/// <summary>
	/// Looked up lazily by InitSelleDor and then reused.
	/// </summary>
	SelleDorUtils ppUtils;
	bool ppInitialized = false;
	/// <summary>
	/// Lets the first maintenance-banner success open the promotion banner. Later successes go
	/// straight to the permission check.
	/// </summary>
	bool ppPromotionBanner = false;

	protected override void Awake()
	{
		base.Awake();
	}

	[HideInInspector]
	private string StatusString = string.Empty;
	[HideInInspector]
	private string StatusStringFacebook = string.Empty;
	/// <summary>
	/// When IsFlood reports true, TryLoginByHistoryForRenewToken refuses the renewal and reports
	/// failure.
	/// </summary>
	[HideInInspector]
	private FloodChecker renewaTokenChecker = new FloodChecker (3, 30);
	private void SnapshotErrorStatus(string errorTitle)
	{
	}
	/// <summary>
	/// Builds a diagnostic text from membership, web and popup reports plus the accumulated
	/// Facebook status and plugin log. The show flag decides whether the status window should
	/// display it.
	/// </summary>
	private void SnapshotErrorStatus(string errorTitle, bool show)
	{
		ShowStatusWindow = show;
		StatusString = "ERR:" + errorTitle + "\r\n" +
		MembershipUtil.ReportMembership() +
		MembershipUtil.ReportWebStatus() +
		MembershipUtil.ReportWebpopup() +
		"[Facebook]\r\n" + StatusStringFacebook +
		"[PluginLog]\r\n" + pluginLog;
	}

	protected override void OnCreateInstance()
	{
		base.OnCreateInstance();
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}


	/// <summary>
	/// Removing the lobby handler before adding it keeps repeated authorizations from registering
	/// OnJoinLobby twice.
	/// </summary>
	public void OnAuthorize()
	{
		KLP.KLPMessageMonoSingleton<Sequence>.Instance.State = Sequence.ClientState.Authorized;
		KLP.KLPMessageMonoSingleton<SequenceLobby>.Instance.Callback.RemoveCallback("OnJoinLobby", OnJoinLobby);
		KLP.KLPMessageMonoSingleton<SequenceLobby>.Instance.Callback.AddCallback("OnJoinLobby", OnJoinLobby);
		Callback.RaiseCallback("OnAuthorize", null);
	}

	/// <summary>
	/// Unregisters itself first, so it handles only one lobby join per OnAuthorize, even when the
	/// answer is null. A Seastar user's ID is kept for GetDefaultEmail; any other user type clears
	/// it.
	/// </summary>
	public void OnJoinLobby(object ans)
	{
		KLP.KLPMessageMonoSingleton<SequenceLobby>.Instance.Callback.RemoveCallback("OnJoinLobby", OnJoinLobby);
		if (ans == null)
			return;

		if (DataPool.MyInfo.Instance.UserType == MembershipUtil.GetMembershipType(MembershipInfo.MemberType.Seastar))
		{
			MembershipInfo.HistorySeastarID = DataPool.MyInfo.Instance.UID;
			MembershipInfo.SeastarPlayed = true;
		}
		else
		{
			MembershipInfo.HistorySeastarID = string.Empty;
		}

		DrareVo.Common.NmSingletonMono<UserTracking>.Instance.LogEvent(Lordedor.Protocol.GALVELIOGameSSN.NGSSN_LOBBY);
	}

	public void StartGame(string accessToken, string usn, string usr_id, string nickname, string mem_type, string img_url)
	{
		DoStartGame(accessToken, usn, usr_id, nickname, mem_type, img_url);
	}

	/// <summary>
	/// MyInfo is filled before OnAuthorize so listeners of OnAuthorize see the new user.
	/// Convert.ToInt32 turns a null usn into 0 and throws FormatException on non-numeric text.
	/// </summary>
	private void DoStartGame(string accessToken, string usn, string usr_id, string nickname, string mem_type, string img_url)
	{
		MyInfo.Instance.AuthKey = accessToken;
		MyInfo.Instance.USN = Convert.ToInt32(usn);
		MyInfo.Instance.UID = usr_id;
		MyInfo.Instance.NickName = nickname;
		MyInfo.Instance.UserType = mem_type;
		MyInfo.Instance.ProfileImage = img_url;
		authLoginned = true;
		OnAuthorize();
	}

	/// <summary>
	/// A login history needs both a stored access token and a member type other than Invalid.
	/// </summary>
	public bool HaveLoginHistory( )
	{
		if( string.IsNullOrEmpty( MembershipInfo.AccessToken ) == false && MembershipInfo.AccessTokenUserType != MembershipInfo.MemberType.Invalid )
			return true;

		return false;
	}

	/// <summary>
	/// Guest tokens are sent with route G and Seastar tokens with route S. An Invalid type reports
	/// failure immediately without any request. OnTryLoginStart is raised before the member type is
	/// checked, so listeners see a start event even on that path.
	/// </summary>
	public void TryLoginByHistory()
	{
		Callback.RaiseCallback("OnTryLoginStart", null);

		WWWForm form = new WWWForm();
		MembershipInfo.MemberType memberType = MembershipInfo.AccessTokenUserType;
		switch (memberType)
		{
			case MembershipInfo.MemberType.Guest:
				form.AddField("route", "G");
				form.AddField("acc_token", WWW.EscapeURL(MembershipInfo.AccessToken));

				break;
			case MembershipInfo.MemberType.Seastar:
				form.AddField("route", "S");
				form.AddField("acc_token", WWW.EscapeURL(MembershipInfo.AccessToken));

				break;
			case MembershipInfo.MemberType.Invalid:
				OnLoginByHistory(false, "");
				return;
		}

		// Fields shared by the login requests come after the route-specific ones. AddFormData and
		// SetAuxAuthInfo then append the app, carrier, open-URL and stored aux-token fields.
		form.AddField("client_id", MembershipInfo.ClientID);
		form.AddField("s_key", MembershipUtil.GetSKey());
		form.AddField("loc_time", MembershipUtil.GetUtcOffsetSeconds());
		form.AddField("d_token", PushServiceInfo.DeviceToken);
		form.AddField("platform", AuthPlatform());
		form.AddField("device", WWW.EscapeURL(ClientInfo.Instance.DeviceInfo));

		AddFormData(ref form);
		SetAuxAuthInfo(ref form);
		StartCoroutine(MembershipUtil.WebRequestReceivingConfig("auth_mobile/login", form, OnLoginByHistory));
	}

	public void OnLoginByHistory(bool success, string text)
	{
	}

	/// <summary>
	/// Used to obtain a fresh auth key. Only a Guest token adds route and acc_token. An Invalid
	/// type returns without raising OnRenewAuthKey, so listeners get no answer in that case.
	/// </summary>
	public void TryLoginByHistoryForRenewToken()
	{
		if (renewaTokenChecker.IsFlood()) {
			Callback.RaiseCallback("OnRenewAuthKey", false);
			return;
		}

		WWWForm form = new WWWForm();
		MembershipInfo.MemberType memberType = MembershipInfo.AccessTokenUserType;
		switch (memberType)
		{
			case MembershipInfo.MemberType.Guest:
				form.AddField("route", "G");
				form.AddField("acc_token", WWW.EscapeURL(MembershipInfo.AccessToken));

				break;
			case MembershipInfo.MemberType.Invalid:
				return;
		}

		form.AddField("client_id", MembershipInfo.ClientID);
		form.AddField("s_key", MembershipUtil.GetSKey());
		form.AddField("loc_time", MembershipUtil.GetUtcOffsetSeconds());
		form.AddField("d_token", PushServiceInfo.DeviceToken);
		form.AddField("platform", AuthPlatform());
		form.AddField("device", WWW.EscapeURL(ClientInfo.Instance.DeviceInfo));

		AddFormData(ref form);
		SetAuxAuthInfo(ref form);
		StartCoroutine(MembershipUtil.WebRequestReceivingConfig("auth_mobile/login", form, OnLoginByHistoryForRenewToken));
	}

	/// <summary>
	/// On success the new token becomes both the stored access token and MyInfo.AuthKey. The push
	/// preference and aux token data are then synced before OnRenewAuthKey(true) is raised.
	/// </summary>
	public void OnLoginByHistoryForRenewToken(bool success, string text)
	{
		if (success)
		{
			MembershipInfo.AccessToken = MembershipUtil.GetJsonValue(text, "body", "acc_token");
			string usn = MembershipUtil.GetJsonValue(text, "body", "usn");
			MyInfo.Instance.USN = Convert.ToInt32(usn);

			MyInfo.Instance.AuthKey = MembershipInfo.AccessToken;

			HandlePush(MembershipUtil.GetJsonValue(text, "body", "push_receive"));
			StoreAuxAuthInfo(text);

			Callback.RaiseCallback("OnRenewAuthKey", true);
		}
		else
		{
			Callback.RaiseCallback("OnRenewAuthKey", false);
		}
	}

	/// <summary>
	/// Coroutine that registers a new guest account. The final yield finishes only after the join
	/// request and its handler have completed. The client state moves to AuthorizeWait before the
	/// request is sent.
	/// </summary>
	public IEnumerator RequestGuestRegistration()
	{
		Callback.RaiseCallback("OnTryLoginStart", null);

		WWWForm form = new WWWForm();
		form.AddField("route", "G");
		form.AddField("client_id", MembershipInfo.ClientID);
		form.AddField("d_token", PushServiceInfo.DeviceToken);
		// Sends Y or N depending on MembershipUtil.isrooting.
		form.AddField("root_yn", MembershipUtil.isrooting ? "Y" : "N");
		form.AddField("device", WWW.EscapeURL(ClientInfo.Instance.DeviceInfo));
		form.AddField("game_lang", MembershipInfo.GameLanguage);
		form.AddField("s_key", MembershipUtil.GetSKey());
		form.AddField("loc_time", MembershipUtil.GetUtcOffsetSeconds());
		form.AddField("platform", AuthPlatform());

		AddFormData(ref form);

		KLP.KLPMessageMonoSingleton<Sequence>.Instance.State = Sequence.ClientState.AuthorizeWait;


		yield return StartCoroutine(MembershipUtil.WebRequestReceivingConfig("account_mobile/join", form, OnGuestRegisration));
	}


	string AuthPlatform()
	{
		return ClientInfo.Instance.Platform;
	}

	/// <summary>
	/// Result handler passed to the guest join request.
	/// </summary>
	public void OnGuestRegisration(bool success, string text)
	{
	}

	/// <summary>
	/// The message is appended to StatusStringFacebook, which later error snapshots include.
	/// </summary>
	private void RaiseCallbackOnTryLoginFail(string errorMsg)
	{
		StatusStringFacebook = StatusStringFacebook + "RaiseCallbackOnTryLoginFail:" + errorMsg + "\r\n";
		Callback.RaiseCallback("OnTryLoginFail", null);
	}

	/// <summary>
	/// sEmail starts empty, so the first check always takes HistorySeastarID. Only on Android, if
	/// that is also empty, the market account email is used. For example, with no Seastar history
	/// on Android the result is the plugin's default market email. On other platforms it stays
	/// empty.
	/// </summary>
	public string GetDefaultEmail()
	{
		string sEmail = string.Empty;

		if (string.IsNullOrEmpty(sEmail))
		{
			sEmail = MembershipInfo.HistorySeastarID;
		}

		if (Application.platform == RuntimePlatform.Android)
		{
			if (string.IsNullOrEmpty(sEmail))
			{
				sEmail = GalvelioPlugin.GetDefaultMarketEmail();
			}
		}

		return sEmail;
	}

	/// <summary>
	/// The email is Base64-encoded by MembershipUtil, while the password is sent as given. The
	/// reply goes to OnSeastarRegisration.
	/// </summary>
	public void RequestSeastarRegistration(string email, string password)
	{
		WWWForm form = new WWWForm();
		form.AddField("route", "S");
		form.AddField("client_id", MembershipInfo.ClientID);
		form.AddField("d_token", PushServiceInfo.DeviceToken);
		form.AddField("root_yn", MembershipUtil.isrooting ? "Y" : "N");
		form.AddField("device", WWW.EscapeURL(ClientInfo.Instance.DeviceInfo));
		form.AddField("email", MembershipUtil.Base64Encode(email));
		form.AddField("passwd", password);
		form.AddField("game_lang", MembershipInfo.GameLanguage);
		form.AddField("s_key", MembershipUtil.GetSKey());
		form.AddField("loc_time", MembershipUtil.GetUtcOffsetSeconds());
		form.AddField("platform", AuthPlatform());

		AddFormData(ref form);

		KLP.KLPMessageMonoSingleton<Sequence>.Instance.State = Sequence.ClientState.AuthorizeWait;

		StartCoroutine(MembershipUtil.WebRequestReceivingConfig("account_mobile/join", form, OnSeastarRegisration));
	}

	/// <summary>
	/// A successful join stores the token as a Seastar token, decodes the URL-escaped ID, nickname
	/// and image URL, and syncs push and aux token data before StartGame. A failure hides the
	/// loading indicator and sets AuthorizeFail.
	/// </summary>
	private void OnSeastarRegisration(bool success, string text)
	{
		if (success)
		{
			MembershipInfo.AccessToken = MembershipUtil.GetJsonValue(text, "body", "acc_token");
			MembershipInfo.AccessTokenUserType = MembershipInfo.MemberType.Seastar;
			string usn = MembershipUtil.GetJsonValue(text, "body", "usn");
			string usr_id = WWW.UnEscapeURL(MembershipUtil.GetJsonValue(text, "body", "usr_id"));
			string nickname = WWW.UnEscapeURL(MembershipUtil.GetJsonValue(text, "body", "nickname"));
			string mem_type = MembershipUtil.GetJsonValue(text, "body", "mem_type");
			string img_url = WWW.UnEscapeURL(MembershipUtil.GetJsonValue(text, "body", "img_url"));

			HandlePush(MembershipUtil.GetJsonValue(text, "body", "push_receive"));
			StoreAuxAuthInfo(text);

			MembershipInfo.Nation_ENG = MembershipUtil.GetJsonValue(text, "body", "nation_eng");

			StartGame(MembershipInfo.AccessToken, usn, usr_id, nickname, mem_type, img_url);
		}
		else
		{
			SnapshotErrorStatus("Error on Seastar Regisration");
            var errorString = SettingSystem.Instance.Localize("Lobby.ErrorMsg.LoginFail");
            CreateMessagePopup(errorString);

            PopupTools.ShowLoading(false);
            Sequence.Instance.State = Sequence.ClientState.AuthorizeFail;
		}
	}

	/// <summary>
	/// Same valid/account request as RequestSeastarLogin, but the raw result goes to the caller's
	/// callback and no login state changes.
	/// </summary>
	public void IsValidAccount(string email, string password, Action<bool, string> callback)
	{
		WWWForm form = new WWWForm();
		form.AddField("email", MembershipUtil.Base64Encode(email));
		form.AddField("passwd", password);
		form.AddField("client_id", MembershipInfo.ClientID);
		form.AddField("s_key", MembershipUtil.GetSKey());

		StartCoroutine(MembershipUtil.WebRequest("valid/account", form, callback));
	}

	/// <summary>
	/// First step of the Seastar login. valid/account returns an access token, and
	/// OnRequestSeastarLogin then logs in with it through TryLoginByHistory.
	/// </summary>
	public void RequestSeastarLogin(string email, string password)
	{
		WWWForm form = new WWWForm();
		form.AddField("email", MembershipUtil.Base64Encode(email));
		form.AddField("passwd", password);
		form.AddField("client_id", MembershipInfo.ClientID);
		form.AddField("s_key", MembershipUtil.GetSKey());

		Sequence.Instance.MigrationStart();

		StartCoroutine(MembershipUtil.WebRequest("valid/account", form, OnRequestSeastarLogin));
	}

	/// <summary>
	/// On success the state is reset to None and the Seastar token is stored. The history login is
	/// then started, and AuthorizeWait is set after that call returns.
	/// </summary>
	private void OnRequestSeastarLogin(bool success, string text)
	{
		if (success)
		{
			Sequence.Instance.State = Sequence.ClientState.None;

			MembershipInfo.AccessToken = MembershipUtil.GetJsonValue(text, "body", "acc_token");
			MembershipInfo.AccessTokenUserType = MembershipInfo.MemberType.Seastar;
			StoreAuxAuthInfo(text);
			TryLoginByHistory();

			KLP.KLPMessageMonoSingleton<Sequence>.Instance.State = Sequence.ClientState.AuthorizeWait;
		}
		else
		{
            // The code is trimmed before matching, so " 204" becomes "204" and looks up
            // "Lobby.ErrorMsg.LoginFail.204". Codes not listed show the server's body.msg text
            // instead.
            var errorCode = MembershipUtil.GetJsonValue(text, "code").Trim();
            var errorStringId = "Lobby.ErrorMsg.LoginFail." + errorCode; //프로토콜별 에러메세지 지역화키 가져옴
            var msg = "";
            switch (errorCode)
            {
                case "201":
                case "203":
                case "204":
                case "205":
                case "206":
                case "207":
                    msg = SettingSystem.Instance.Localize(errorStringId);
                    break;
                default:
                    msg = MembershipUtil.GetJsonValue(text, "body", "msg");
                    break;
            }

            PopupTools.ShowLoading(false);
            CreateMessagePopup(msg);
		}
	}

	/// <summary>
	/// A null callback is replaced by OnRequestChangePassword, which shows a localized success
	/// message or the server's error text.
	/// </summary>
	public void RequestChangePassword(string password, Action<bool, string> callback)
	{
		WWWForm form = new WWWForm();
		form.AddField("acc_token", WWW.EscapeURL(MembershipInfo.AccessToken));
		form.AddField("passwd", password);
		form.AddField("client_id", MembershipInfo.ClientID);

		if (callback == null)
			callback = OnRequestChangePassword;

		StartCoroutine(MembershipUtil.WebRequest("passwd/change", form, callback));
	}

	private void OnRequestChangePassword(bool success, string text)
	{
		string msg;

		if (success)
		{
            msg = SettingSystem.Instance.Localize("Popup.ChangePassword.Success");
		}
		else
		{
			msg = MembershipUtil.GetJsonValue(text, "body", "msg");
		}

		CreateMessagePopup(msg);
	}

	public void RequestAccountExists(string email, Action<bool, string> callback)
	{
		WWWForm form = new WWWForm();
		form.AddField("email", MembershipUtil.Base64Encode(email));
		form.AddField("client_id", MembershipInfo.ClientID);
		form.AddField("s_key", MembershipUtil.GetSKey());

		if (callback == null)
			callback = OnRequestAccountExists;

		StartCoroutine(MembershipUtil.WebRequest("account/exists", form, callback));
	}

	/// <summary>
	/// Success shows nothing. Code 204 uses the localized login-fail key, and any other code shows
	/// the server's body.msg.
	/// </summary>
	private void OnRequestAccountExists(bool success, string text)
	{
		if (!success)
		{
            var errorCode = MembershipUtil.GetJsonValue(text, "code").Trim();
            var errorStringId = "Lobby.ErrorMsg.LoginFail." + errorCode; //프로토콜별 에러메세지 지역화키 가져옴
            var msg = "";
            switch (errorCode)
            {
                case "204":
                    msg = SettingSystem.Instance.Localize(errorStringId);
                    break;
                default:
                    msg = MembershipUtil.GetJsonValue(text, "body", "msg");
                    break;
            }
            CreateMessagePopup(msg);
		}
	}

	public void RequestTempPassword(string email, Action<bool, string> callback)
	{
		WWWForm form = new WWWForm();
		form.AddField("email", MembershipUtil.Base64Encode(email));
		form.AddField("client_id", MembershipInfo.ClientID);
		form.AddField("s_key", MembershipUtil.GetSKey());

		if (callback == null)
			callback = OnRequestTempPassword;

		StartCoroutine(MembershipUtil.WebRequest("passwd/mail", form, callback));
	}

	/// <summary>
	/// Only failures produce a popup, using the server's body.msg.
	/// </summary>
	private void OnRequestTempPassword(bool success, string text)
	{
		if (!success)
		{
			var msg = MembershipUtil.GetJsonValue(text, "body", "msg");
			CreateMessagePopup(msg);
		}
	}

	public void OnBackCloseSeastarLogin()
	{
		Callback.RaiseCallback("OnTryLoginFail", null);
	}

	/// <summary>
	/// The form reads the access token before MembershipInfo.Reset runs, so the logout request
	/// still carries the current token.
	/// </summary>
	public void RequestLogout()
	{
		appfriends = null;
		profile = null;
		WWWForm form = new WWWForm();
		form.AddField("acc_token", WWW.EscapeURL(MembershipInfo.AccessToken));
		form.AddField("client_id", MembershipInfo.ClientID);
		form.AddField("s_key", MembershipUtil.GetSKey());

		MembershipInfo.Reset();

		StartCoroutine(MembershipUtil.WebRequest("logout/user", form, OnLogout));
	}


	/// <summary>
	/// The token and login flag are cleared only on success. OnLogout is raised with the success
	/// value in both cases, after the loading indicator is hidden.
	/// </summary>
	public void OnLogout(bool success, string text)
	{
		PopupTools.ShowLoading(false);
		if (success)
		{
			MembershipInfo.AccessToken = string.Empty;
			MembershipInfo.AccessTokenUserType = MembershipInfo.MemberType.Invalid;
			authLoginned = false;
		}
		else
		{
			var msg = MembershipUtil.GetJsonValue(text, "body", "msg");
		}
		Callback.RaiseCallback("OnLogout", success);
	}


	/// <summary>
	/// Validates the current token against valid/token. Only a Guest token adds route and
	/// acc_token, and unlike the login requests no app or carrier fields are appended.
	/// </summary>
	public void ReAuth()
	{
		WWWForm form = new WWWForm();
		MembershipInfo.MemberType memberType = MembershipInfo.AccessTokenUserType;
		switch (memberType)
		{
			case MembershipInfo.MemberType.Guest:
				form.AddField("route", "G");
				form.AddField("acc_token", WWW.EscapeURL(MembershipInfo.AccessToken));
				break;
		}

		form.AddField("client_id", MembershipInfo.ClientID);
		form.AddField("s_key", MembershipUtil.GetSKey());
		form.AddField("loc_time", MembershipUtil.GetUtcOffsetSeconds());
		form.AddField("d_token", PushServiceInfo.DeviceToken);

		StartCoroutine(MembershipUtil.WebRequest("valid/token", form, OnReAuth));
	}

	/// <summary>
	/// Success replaces the stored token and refreshes aux token data. Failure sets AuthorizeFail
	/// and shows the raw response text in a popup.
	/// </summary>
	public void OnReAuth(bool success, string text)
	{
		if (success)
		{
			MembershipInfo.AccessToken = MembershipUtil.GetJsonValue(text, "body", "acc_token");
			StoreAuxAuthInfo(text);
		}
		else
		{
			SnapshotErrorStatus("Error on ReAuth");
			KLP.KLPMessageMonoSingleton<Sequence>.Instance.State = Sequence.ClientState.AuthorizeFail;
			CreateMessagePopup("Error on ReAuth:" + text);
		}
	}

	public void PluginLog(string msg)
	{
	}

	#region Review ( 리뷰팝업)
	/// <summary>
	/// 업그레이드 버튼 보여야하는지
	/// </summary>
	public bool CanShowUpgradeButton()
	{
		// Only a Guest access token allows the upgrade button.
		if (MembershipInfo.AccessTokenUserType == MembershipInfo.MemberType.Guest)
			return true;

		return false;
	}
	#endregion
	#region Report ( 신고하기 )
	public void Report(string msg)
	{
	}

	#endregion

	/// <summary>
	/// StopCoroutine by name only stops coroutines that were started by name. Starting by name here
	/// lets a second call restart OrientationReset instead of running two copies.
	/// </summary>
	public void StartOrientationReset()
	{
		StopCoroutine("OrientationReset");
		StartCoroutine("OrientationReset");
	}

	public void StopOrientationReset()
	{
		StopCoroutine("OrientationReset");
	}

	/// <summary>
	/// Waits one frame at a time while the screen is portrait. It then switches to auto-rotation
	/// limited to the two landscape orientations.
	/// </summary>
	public IEnumerator OrientationReset()
	{
		while (Screen.orientation == ScreenOrientation.Portrait)
			yield return null;

		Screen.orientation = ScreenOrientation.AutoRotation;

		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;

		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
	}

	void CreateMessagePopup(string msg)
    {
    }


	/// <summary>
	/// Appends the app version, the open-URL query fields and, when the plugin returns at least two
	/// entries, the carrier network type and ID.
	/// </summary>
	private void AddFormData(ref WWWForm form)
	{
		AddAppVersion(ref form);
		AddCustomField(ref form);
		string[] cid = GalvelioPlugin.GetCarrierIdentifier();
		if (cid != null && cid.Length >= 2)
		{
			form.AddField("network_type", cid[0]);
			form.AddField("network_id", cid[1]);
		}
	}

	private void AddAppVersion(ref WWWForm form)
	{
		if (isReviewAuth == false)
			form.AddField("app_version", GalvelioPlugin.GetAppVersion());
	}

	/// <summary>
	/// Copies the query part of the launch URL into form fields. For example,
	/// "x?a=1&amp;b&amp;c=2=3" adds a=1 and b with an empty value, and skips c because it splits
	/// into three parts. A URL ending in "?" adds nothing.
	/// </summary>
	private void AddCustomField(ref WWWForm form)
	{
		if (form == null)
			return;

		string openurl = GalvelioPlugin.GetOpenURL();

		if (string.IsNullOrEmpty(openurl))
			return ;

		int index = openurl.IndexOf("?");
		if (index < 0 || index + 1 >= openurl.Length)
			return ;

		string custom = openurl.Substring(index + 1);
		string[] keyvalues = custom.Split('&');
		for (int i = 0; i < keyvalues.Length; ++i)
		{
			string[] keyvalue = keyvalues[i].Split('=');
			if (keyvalue.Length == 1)
				form.AddField(keyvalue[0], string.Empty);
			else if (keyvalue.Length == 2)
				form.AddField(keyvalue[0], keyvalue[1]);
		}
	}

	/// <summary>
	/// The three aux token fields are sent only when all of them are non-empty, so a partial set is
	/// never sent.
	/// </summary>
	private void SetAuxAuthInfo(ref WWWForm form)
	{
		if (!string.IsNullOrEmpty(MembershipInfo.Acctoken_USN) &&
		    !string.IsNullOrEmpty(MembershipInfo.Acctoken_Random) &&
		    !string.IsNullOrEmpty(MembershipInfo.Acctoken_Now))
		{
			form.AddField("usn", MembershipInfo.Acctoken_USN);
			form.AddField("acctoken_random", MembershipInfo.Acctoken_Random);
			form.AddField("acctoken_now", MembershipInfo.Acctoken_Now);
		}
	}

	/// <summary>
	/// Aux token data is replaced only when the reply says acctoken_save is "yes". Otherwise the
	/// earlier values stay.
	/// </summary>
	private void StoreAuxAuthInfo(string text)
	{
		string auxInfoIsAvailable = MembershipUtil.GetJsonValue(text, "body", "acctoken_save");
		if( auxInfoIsAvailable == "yes" )
		{
			MembershipInfo.Acctoken_USN = MembershipUtil.GetJsonValue(text, "body", "usn");
			MembershipInfo.Acctoken_Random = MembershipUtil.GetJsonValue(text, "body", "acctoken_random");
			MembershipInfo.Acctoken_Now = MembershipUtil.GetJsonValue(text, "body", "acctoken_now");
		}
	}

	/// <summary>
	/// "y" in any case enables push, and any other non-empty value disables it. An empty value
	/// leaves push unchanged. The setting is written only when it differs from the current state.
	/// </summary>
	private void HandlePush(string push_receive)
	{
		if (string.IsNullOrEmpty(push_receive))
			return;

		bool acceptPush = push_receive.ToLower() == "y" ? true : false;

		if (PushServiceInfo.IsPushEnabled != acceptPush)
		{
			SettingSystem.Instance.SetProfile(SettingSystem.SettingTypes.Push, acceptPush.ToString());
			PushServiceInfo.EnablePush(acceptPush);
		}
	}

	/// <summary>
	/// Finds the SelleDorUtils object once, initializes its plugin and marks it initialized so the
	/// coroutines skip the setup and the one-second wait afterwards.
	/// </summary>
	private void InitSelleDor()
	{
		if(ppUtils == null)
			ppUtils = FindObjectOfType(typeof(SelleDorUtils)) as SelleDorUtils;
		ppUtils.InitPP();

		ppInitialized = true;
	}

	#region Config.json
	/// <summary>
	/// Incremented on each failure and not reset in this class. The first two failures (values 0
	/// and 1) retry, and the third shows the termination popup.
	/// </summary>
	[HideInInspector]
	private int retryDownloadConfigJson;
	bool isShowFailPopup;
	bool isLoading = false;
	float timeOut = 5f;
	/// <summary>
	/// The options are stored in fields so that OnFailConfigJson can retry with the same loading,
	/// timeout and popup settings.
	/// </summary>
	public void DownloadAppConfigJson(bool isloading = false, float timeout = 5f, bool showFailPopup = true)
	{
		isShowFailPopup = showFailPopup;
		isLoading = isloading;
		timeOut = timeout;

		PopupTools.ShowLoading(isLoading);

		var configJsonURL = GalvelioEnvironment.Instance.Value.ConfigURL;
		StartCoroutine(GalvelioConfig.Instance.ReadConfigFromConfigJsonCDN(configJsonURL, timeOut, OnGetConfigJson, OnFailConfigJson));
	}

	/// <summary>
	/// The maintenance and login chain starts only when the intro/login wait is not being bypassed.
	/// The external onGetConfigJson handler is called in either case.
	/// </summary>
	private void OnGetConfigJson()
	{
		if (DataPool.ClientInfo.Instance.pass_IntroBI_and_WaitLogin == false)
		{
			CheckMaintenance();
		}
		if (onGetConfigJson != null)
		{
			onGetConfigJson();
		}
	}

	/// <summary>
	/// After the retries are used up and the popup is allowed, the loading indicator is hidden and
	/// a top-layer termination popup is shown. Its close action stops time and quits the app. With
	/// the popup disabled, the failure ends silently.
	/// </summary>
	private void OnFailConfigJson(string _exception)
	{
		if (retryDownloadConfigJson++ < 2)
		{
			DownloadAppConfigJson(isLoading, timeOut, isShowFailPopup);
		}
		else if(isShowFailPopup)
		{
			PopupTools.ShowLoading(false);
			PopupTermination e = PopupTools.CreateTerminationPopup(_exception, () =>
            {
                Time.timeScale = 0.0f;
                CommonTools.ApplicationQuit();
            }, PopupLayer.Max);
        }
	}
	#endregion

	/// <summary>
	/// With the maintenance banner disabled in the environment, the chain skips straight to the
	/// permission check.
	/// </summary>
	public void CheckMaintenance()
	{
		if (GalvelioEnvironment.Instance.disablePPMaintenanceBanner)
		{
			CheckPPPermissions();
		}
		else
		{
			CheckSelleDorMaintenance();
		}
	}

	#region Selledor
	public void CheckSelleDorMaintenance()
	{
		StartCoroutine(CheckSelleDorMaintenanceImpl());
	}

	/// <summary>
	/// The first use initializes the plugin and waits one second before calling it. The banner
	/// check runs only on Android. Other platforms continue directly, and a banner-check error
	/// quits the app.
	/// </summary>
	IEnumerator CheckSelleDorMaintenanceImpl()
	{
		if (!ppInitialized)
		{
			InitSelleDor();
			yield return new WaitForSeconds(1.0f);
		}

		if (Application.platform == RuntimePlatform.Android)
		{
			SelleDor.Unity.PPPlugController.Instance.CheckMaintenanceBanner(new SelleDor.Unity.PPEventHandler((result) =>
            {
                if (!ppPromotionBanner)
                {
                    OpenPromotionBanner();
                    ppPromotionBanner = true;
                }
                else
                {
                    CheckPPPermissions();
                }
            },(error)=>
            {
                CommonTools.ApplicationQuit();
            }));
		}
		else
		{
			CheckPPPermissions();
		}
	}

	/// <summary>
	/// A successful certification marks the user as certified and opens the redirect URL if one was
	/// given. The failure handler does nothing.
	/// </summary>
	public void OpenPersonCert(string redirectUrl = null)
	{
		SelleDor.Unity.PPPlugController.Instance.OpenPersonCert(null, new SelleDor.Unity.PPEventHandler(
            (msg) =>
		{
			OnOpenPersonCert(msg, redirectUrl);
		},
		(msg) =>
		{

		}
		));
	}

	void OnOpenPersonCert(string msg, string redirectUrl = null)
	{
		MyInfo.Instance.isCertified = true;

		if (!string.IsNullOrEmpty(redirectUrl))
		{
		PopupTools.OpenEventPopup(redirectUrl);
		}
	}

	/// <summary>
	/// The chain continues to the permission check whether the banner succeeds or fails.
	/// </summary>
	public void OpenPromotionBanner()
	{
		SelleDor.Unity.PPPlugController.Instance.OpenPromotionBanner(null, new SelleDor.Unity.PPEventHandler((result) =>
        {
            CheckPPPermissions();
        },(error)=>
        {
            CheckPPPermissions();
        }));
	}

	/// <summary>
	/// Asks for storage, phone-state and account permissions. Granting continues to the IMEI terms
	/// check, and an error quits the app.
	/// </summary>
	public void CheckPPPermissions()
	{
		SelleDor.Unity.PPPlugController.Instance.CheckPPPermissions(
			new SelleDor.Unity.Constants.Android.Permission[]
			{
				SelleDor.Unity.Constants.Android.Permission.WRITE_EXTERNAL_STORAGE,
				SelleDor.Unity.Constants.Android.Permission.READ_PHONE_STATE,
				SelleDor.Unity.Constants.Android.Permission.GET_ACCOUNTS,
			},
			new SelleDor.Unity.PPEventHandler(
			(result) => { CheckImeiTerms(); }, 
			(error) => { CommonTools.ApplicationQuit(); } ));
	}

    /// <summary>
    /// Accepting the IMEI terms continues to the version check, and an error quits the app.
    /// </summary>
    public void CheckImeiTerms()
    {
        SelleDor.Unity.PPPlugController.Instance.CheckImeiTerms
            (new SelleDor.Unity.PPEventHandler(
                (result) => { CheckAppVersion(); },
                (error) => { CommonTools.ApplicationQuit(); }));
    }

    /// <summary>
    /// An outdated market version shows an update popup whose centre button opens the configured
    /// install URL and quits. SelleDor login starts only when the version check passes.
    /// </summary>
    public void CheckAppVersion()
    {
        if (!MarketAppInfo.Check()) {
			PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup("업데이트 알림", "게임이 최신 버전이 아닙니다.\n게임 업데이트 후 다시 이용해 주세요.", null, "확인", 0f, PopupLayer.Max);
			popup.SetCenterButton("업데이트 가기", ()=> {
				Application.OpenURL(NmSingleton<GalvelioConfig>.Instance.GetGameConfig("app_info.install_url"));
                GalvelioPlugin.QuitApp();
            }, PopupCommonForm.ButtonStyleFlag.EMPHASIS);
        } else {
            LoginSelleDor();
        }
    }

	#region selledor
	/// <summary>
	/// Resets the client state to None before the coroutine, which may wait one second for plugin
	/// setup, performs the login.
	/// </summary>
	public void LoginSelleDor()
	{
		KLP.KLPMessageMonoSingleton<Sequence>.Instance.State = Sequence.ClientState.None;

		StartCoroutine(StartSelleDorLoginImpl());
	}

	IEnumerator StartSelleDorLoginImpl()
	{
		if (!ppInitialized)
		{
			InitSelleDor();
			yield return new WaitForSeconds(1.0f);
		}

		isPPLogin = true;

		SelleDor.Unity.PPPlugController.Instance.Login(new SelleDor.Unity.PPEventHandler(OnSelleDorLoginSucceeded, OnSelleDorLoginFailed));
	}

	/// <summary>
	/// Parses the login JSON into MyInfo. A missing key makes the dictionary lookups throw, so the
	/// event and the ad setup below would not run. The user type is fixed to "P" for this login
	/// path.
	/// </summary>
	void OnSelleDorLoginSucceeded(string msg)
	{
		isPPLogin = false;
		Dictionary<string, object> dicParsed = Json.Deserialize(msg) as Dictionary<string, object>;
		Dictionary<string, object> dicUserInfo = dicParsed["value"] as Dictionary<string, object>;

		MyInfo.Instance.PpAccessToken = dicUserInfo["access_token"] as string;

		Dictionary<string, object> dicPerson_cert = dicUserInfo["person_cert"] as Dictionary<string, object>;
		MyInfo.Instance.isCertified = CommonTools.ConvertAPIBool(dicPerson_cert["ci_yn"] as string);

		Dictionary<string, object> dicMember = dicUserInfo["member"] as Dictionary<string, object>;
		MyInfo.Instance.NickName = dicMember["nickname"] as string;
		MyInfo.Instance.ProfileImage = dicMember["profile_img_url"] as string;
		MyInfo.Instance.UID = dicMember["email"] as string;
		MyInfo.Instance.UserType = "P";
		// MiniJSON returns JSON integers as long, so member_id must be numeric. bribevel_usn must be
		// a numeric string, for example "123".
		MyInfo.Instance.GSN = (long)dicMember["member_id"];
		MyInfo.Instance.USN = int.Parse(dicMember["bribevel_usn"] as string);
		// The newbie value must be a JSON boolean for this unboxing cast to work.
		MyInfo.Instance.isNRU = (bool)dicUserInfo["newbie"];

		// Subscribers run only after MyInfo holds the new user's data.
		if (onSelleDorLoginSucceeded != null) { onSelleDorLoginSucceeded(msg); }

		// zalnotro segmentation
		InAppBuy.Instance.SetZalnotroUserId();

		// rewarded ad load
		if(InAppBuy.Instance.IsPossibleLoadVideoAd())
			InAppBuy.Instance.RewardedVideoAdLoad();
	}

	/// <summary>
	/// Hides the loading indicator and shows a top-layer error popup. Confirming it quits the
	/// application.
	/// </summary>
	void OnSelleDorLoginFailed(string msg)
	{
		PopupTools.ShowLoading(false);
		PopupCommonForm popup = PopupTools.CreateCommonConfirmPopup("로그인 에러.", "피망 로그인에 실패 하였습니다.\n게임을 종료 합니다.", () =>
        {
            CommonTools.ApplicationQuit();
        }, "확인", 0f, PopupLayer.Max);
	}
	#endregion
	#endregion
}
