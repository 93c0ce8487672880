/*
 * Bridges the Unity client and the hosting web page. Every outgoing call goes through WebCall,
 * which passes a command name and its arguments to the page function named in sendWeb through
 * Application.ExternalCall. Client state changes from Sequence are reported as CHANGE_GAME and
 * IS_PLAY calls. In the other direction, the page calls Startup with a JSON string; Startup fills
 * MyInfo and ClientInfo, sets the language, marks the session valid and raises OnStartup. Logout
 * clears the session flag before telling the page.
 */
using System.Diagnostics;
using Opencoding.Console;
using WelvaDor.CommonModule;
using ServerData;

using DataPool;
using KLP;
using DrareVo.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Lordedor.Protocol;
using Procurios.Public;

public sealed class SequenceWeb : KLPMessageMonoSingleton<SequenceWeb>, INmCallback
{
	// Logging prefix
	const string LP = "[SequenceWeb.";
	/// <summary>
	/// Name of the page-side function that every WebCall invokes.
	/// </summary>
	const string sendWeb = "seastar.game.sendWeb";

	private bool validSession = false;
	/// <summary>
	/// Reading it while false also sends a warning to OnWarning. Startup sets it true and Logout
	/// sets it false.
	/// </summary>
	public bool ValidSession
	{
		get {
			if (!validSession)
				OnWarning(LP + "ValidSession] session does not created");
			return validSession;
		}
		set { validSession = value; }
	}

	public NmCallback Callback { get { return callback; } }
	private NmCallback callback = new NmCallback();

	protected override void Awake()
	{
		base.Awake();
        UIRoot tx = gameObject.AddComponent<UIRoot>();

		// From Awake on, state changes of Sequence are forwarded to the page.
		KLPMessageMonoSingleton<Sequence>.Instance.OnChangeState += OnChangeState;
	}

	public void OnChangeState(Sequence.ClientState state)
	{
		switch(state)
		{
			// The lobby reports game 0. Entering a game sends IS_PLAY 1 and then the current GSSN
			// as a string, and exiting sends IS_PLAY 2. Other states send nothing.
			case Sequence.ClientState.LobbyIn:
				WebCall("CHANGE_GAME", 0);
				break;
			case Sequence.ClientState.GameIn:
				WebCall("IS_PLAY", 1);
				WebCall("CHANGE_GAME", NmSingleton<GameDataMan>.Instance.GetGSSN().ToString());
				break;
			case Sequence.ClientState.GameExit:
				WebCall("IS_PLAY", 2);
				break;
		}
	}

	private void OnChangeProfileImage(string image)
	{
		WebCall("UPDATE_USER_INFO");
	}

	private void OnChangeNickName(string name)
	{
		WebCall("UPDATE_USER_INFO");
	}
	// ---- Client->Web Call -------------------------------------------
	public void Logout()
	{
		ValidSession = false;
		WebCall("LOGOUT");
	}

	public void Login()
	{
		WebCall("READY");
	}

	// ---- Web->Client Call execute in coroutine(main thread) ---------
	public void Startup(string data)
	{
		// data -> { "errorcode" : "0", "language" : "ko", "UID" : "", "usn" : 1, "country" : "", "acc_token" : "", "api_access_url" : "", "env" : "live", "reward_id" : "" }
		Hashtable sur = (Hashtable)JSON.JsonDecode(data);
		// A null decode result ends Startup here without raising OnStartup.
		if (sur == null)
		{
			OnError(LP + "Startup] Invalid message");
			return;
		}

		string errorcode = CommonTools.GetTableData(sur, "errorcode");
		// Only errorcode "0" continues. Any other value stops before the session is marked valid.
		if (errorcode != "0")
		{
			OnError(LP + "Startup] Login failed, ERRCODE:" + errorcode);
			return;
		}

		// The language code is lower-cased and mapped to a Unity language name, with "English"
		// passed as the fallback.
		string streamLanguage = CommonTools.GetTableData(sur, "language").ToLower();
		string unityLanguage = CommonTools.ISOLanguageCode2Unity(streamLanguage, "English");			
		Localization.instance.currentLanguage = unityLanguage;
		NmSingleton<ClientInfo>.Instance.Environment = CommonTools.GetTableData(sur, "env");

		// The session becomes valid here, before usn and type go through Convert.ToInt32, which
		// throws on non-numeric text and would stop Startup before OnStartup.
		ValidSession = true;

		NmSingleton<MyInfo>.Instance.UID = CommonTools.GetTableData(sur, "UID");
		NmSingleton<MyInfo>.Instance.USN = Convert.ToInt32(CommonTools.GetTableData(sur, "usn"));
		NmSingleton<MyInfo>.Instance.NickName = CommonTools.GetTableData(sur, "NickName");
		NmSingleton<MyInfo>.Instance.ProfileImage = CommonTools.GetTableData(sur, "ProfileImage");
		NmSingleton<MyInfo>.Instance.UserType = MembershipUtil.GetMembershipType((MembershipInfo.MemberType)Convert.ToInt32(CommonTools.GetTableData(sur, "type")));
		NmSingleton<MyInfo>.Instance.AuthKey = CommonTools.GetTableData(sur, "acc_token");
		NmSingleton<MyInfo>.Instance.FacebookID = CommonTools.GetTableData(sur, "fb_id");

		string newRewardID = CommonTools.GetTableData(sur, "reward_id");
		// reward_id is stored only when non-empty, so an empty value leaves any earlier stored id
		// in place.
		if (!string.IsNullOrEmpty(newRewardID))
			PlayerPrefs.SetString("reward_id", CommonTools.GetTableData(sur, "reward_id"));

		if (sur.ContainsKey("config"))
		{
			var config = NmSingleton<GalvelioConfig>.Instance;
			config.ParseJsonConfig(0, sur["config"]);
		}

		// The web startup event is reported only while PlayerPrefs has no SuccessCreateConnection
		// key.
		if (!PlayerPrefs.HasKey("SuccessCreateConnection"))
		{
			KLPMessageMonoSingleton<EventLog>.Instance.ReportToWeb(EventLog.EventStatus.WebStartUpSuccess, "Startup", 80, 0, string.Empty);
		}

		// Raised last, after all user data is set, with 0 as the payload.
		Callback.RaiseCallback("OnStartup", 0);
	}

	private void SetInit()
	{

	}

	public IEnumerator CaptureScreenshot(int dummy)
	{
		// ReadPixels needs the finished frame, so capture waits until the end of the frame.
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;
		Texture2D tempTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
		tempTexture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		tempTexture.Apply();
		// The PNG is sent as Base64 text, and the temporary texture is destroyed before the page
		// call.
		byte[] bytes = tempTexture.EncodeToPNG();
		UnityEngine.Object.Destroy(tempTexture);
		string base64txt = Convert.ToBase64String(bytes);
		this.WebCall("CAPTURE_IMAGE", base64txt);
	}

	public void UploadAvatar()
	{
		WebCall("UPLOAD_AVATAR");
	}

	public void OpenShop(int msn)
	{
		WebCall("OPEN_SHOP", msn);
	}

	public void ShowGameManual(uint ssn)
	{
		WebCall("SHOW_GAMEMANUAL", ssn, MembershipUtil.GetLanguageUrlPrefix());
	}

	public void ShowTerms()
	{
		WebCall("SHOW_TERMS");
	}

	public void ShowPrivacyPolicy()
	{
		WebCall("SHOW_PRIVACYPOLICY");
	}

	public void Refresh()
	{
		WebCall("REFRESH");
	}

	public void SendGlobalUserCnt(int userCount)
	{
		WebCall("CURRENTUSER", userCount);
	}
    
	public void PurchaseItem(int productSrl)
	{
		// Sends the product, then the current GSSN, the room category and a Y/N flag taken from
		// AllinState.
		UInt32 category = NmSingleton<GameDataMan>.Instance.GetRoomCategory();
		String strMultiTable = CommonTools.AllinState() ? "Y" : "N";		// 올인 사용유무 보고
		UInt32 ssn = NmSingleton<GameDataMan>.Instance.GetGSSN();
		WebCall("PURCHASE_ITEM", productSrl, ssn, category, strMultiTable);
	}

	private void Update()
	{
	}

	// bridge to js-func
	public void WebCall(params object[] args)
	{
		// The args array becomes the function's parameters, so the first element is always the
		// command name.
		Application.ExternalCall(sendWeb, args);
	}

	private void OnWarning(String log)
	{
	}

	private void OnError(String log)
	{
	}
}
