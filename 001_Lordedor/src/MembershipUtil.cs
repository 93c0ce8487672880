/*
 * Builds membership and web-service URLs from game config, runs timed WWW requests against the
 * auth API and reads their JSON replies. WebRequest and WebRequestReceivingConfig build their URL
 * from GetAPIUrl, which goes through GetBaseUrl. They poll the request once per frame for about
 * ten seconds and record the URL, form, response and error in the static last* fields. They report
 * success through the callback only when the reply's "code" is "1". WebRequestReceivingConfig also
 * checks each reply for the 307 and 303 signals found by IsMaintenanceError and IsReviewError,
 * which either put the client into service-down or switch to the reviewAuth host and restart
 * login.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DrareVo.Common;
using Galvelio.LockToucher;
using DataPool;
using KLP;

public class MembershipUtil
{
	/// <summary>
	/// lastUrl through lastWebError are overwritten by every WebRequest and
	/// WebRequestReceivingConfig call, so they describe only the most recent request;
	/// ReportWebStatus formats them as text.
	/// </summary>
	public static string lastUrl = string.Empty;
	public static string lastFormData = string.Empty;
	public static string lastWebResponse = string.Empty;
	public static string lastWebError = string.Empty;
	public static string lastClickLink = string.Empty;
	public static string lastWebpopupURL = string.Empty;

	public static bool isrooting {
		get {
			return GalvelioPlugin.IsRooting ();
		}
	}

	/// <summary>
	/// Falls back to "eng" when Localize returns an empty string or hands back the key itself,
	/// which is treated as a missing entry; any other code is lowercased, so "KOR" becomes "kor".
	/// </summary>
	public static string GetLanguageUrlPrefix()
	{
		string lang = SettingSystem.Instance.Localize ("Language.Code");
		if (lang == "Language.Code" || string.IsNullOrEmpty (lang)) {
			return "eng";
		}
		return lang.ToLower();
	}

	/// <summary>
	/// Precedence is the stored reviewAuth once isReviewAuth is set, then the "authhost" exec
	/// parameter, then the environment's APIHost; callers append paths directly, so the result is
	/// used as is.
	/// </summary>
	public static string GetBaseUrl()
	{
		if( MembershipManager.Instance.isReviewAuth)
		{
			return MembershipManager.Instance.reviewAuth;
		}
		string auth = GalvelioPlugin.GetExecParam ("authhost");
		if (!string.IsNullOrEmpty (auth)) {
			return auth;
		}
		auth = GalvelioEnvironment.Instance.Value.APIHost;
		return auth;
	}

	public static void SetPrefsPostfix( string postfix)
	{
		PlayerPrefs.Postfix = postfix;
	}
	
	/// <summary>
	/// The "/en/api" segment is fixed and does not follow GetLanguageUrlPrefix.
	/// </summary>
	public static string GetAPIUrl()
	{
		return string.Format("{0}/en/api",GetBaseUrl());
	}

	public static string GetGameManualUrl()
	{
		// The config value is a format string whose {0} receives the lowercase language prefix.
		string gameManualUrl = GalvelioConfig.Instance.GetGameConfig("url.guide_home_url");
		return string.Format (gameManualUrl, GetLanguageUrlPrefix().ToLower());
	}

	public static string GetGameTermsUrl()
	{
		return GalvelioConfig.Instance.GetGameConfig("membership.termsurl");
	}

	public static string GetProtectPrivacyUrl()
	{
		return GalvelioConfig.Instance.GetGameConfig("membership.privacyurl");
	}

	public static string GetFanPageUrl()
	{
		string fanPageurl = GalvelioConfig.Instance.GetGameConfig("membership.fanpageurl");
		return fanPageurl;
	}

	public static string GetGameHelpURL(uint ssn)
	{
		string gameHelpURL = GalvelioConfig.Instance.GetGameConfig ("membership.helpurl");
		// The config format string gets ssn as {0} and the language prefix as {1}.
		return string.Format (gameHelpURL, ssn, GetLanguageUrlPrefix().ToLower());
	}
	
	public static string GetProfileImageURL(string fileName)
	{
		if (string.IsNullOrEmpty(fileName))
			return string.Empty;

		string memPartThumbnailimageURL = GalvelioConfig.Instance.GetGameConfig ("membership.profileimageurl");
		// The folder is the last character of the first non-empty piece before a dot, so
		// "user123.png" gives '3' and the format receives ('3', "user123.png"); for ".abc.png" the
		// empty leading piece is dropped and 'c' is used.
		string[] defaultImageFolderSplit = fileName.Split(new char[] {'.'}, System.StringSplitOptions.RemoveEmptyEntries);
		char imageFolder = defaultImageFolderSplit[0][defaultImageFolderSplit[0].Length - 1];
		
		return string.Format(memPartThumbnailimageURL, imageFolder, fileName);
			}

	public static string GetFBGraphAPIURL()
	{
		return GalvelioConfig.Instance.GetGameConfig ("membership.fbgraphapiurl");
	}

	public static string GetFBAPIPicture()
	{
		return GalvelioConfig.Instance.GetGameConfig ("membership.fbapipicture");
	}
	
	public static string FormDataToString(WWWForm form)
	{
		// Decodes the body as UTF-8, turns each '&' into a line break and unescapes it, so
		// "a=1&b=2" becomes two lines; here it only feeds lastFormData.
		System.Byte[] data = form.data;
		string result = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
		return WWW.UnEscapeURL(result.Replace("&", "\r\n"));
	}
	
	public static string GetSHA1HashData(string data)
	{
		System.Security.Cryptography.SHA1 sha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
		// Encoding.Default supplies the input bytes, so the digest of non-ASCII text depends on
		// the platform's default encoding; each of the 20 hash bytes becomes two uppercase hex
		// digits, 40 characters in all.
		byte[] needEncodingData = System.Text.Encoding.Default.GetBytes(data);
		byte[] sha1data = sha.ComputeHash(needEncodingData);
		System.Text.StringBuilder result = new System.Text.StringBuilder();
		
		for(int i = 0; i < sha1data.Length; i++){
			byte sha1b = sha1data[i];
			result.Append(sha1b.ToString("X2"));
		}
		return result.ToString();
	}

	public static IEnumerator WebRequest (string path, WWWForm form, System.Action<bool, string> callAfterLoading)
	{	
		string url = string.Format("{0}/{1}",GetAPIUrl(),path);
		lastUrl = url;
		lastFormData = form == null ? "null" : FormDataToString(form);
		WWW www;
		if (form == null)
		{
			www = new WWW(url);
		}
		else
		{
			www = new WWW(url, form);
		}
		
		// Time.deltaTime counts frame time, so the limit is about ten seconds of frames; on
		// timeout the callback gets (false, "") and never sees a response.
		float timeOut = 10.0f;
		while(!www.isDone)
		{
			yield return 0;
			
			timeOut -= Time.deltaTime;
			if (timeOut <= 0.0f && !www.isDone) // because timeOut will be changed frequently
			{
				if( callAfterLoading != null)
					callAfterLoading( false, string.Empty);	
				yield break;
			}
		}

		lastWebResponse = www.text;
		lastWebError = www.error == null ? "null" : www.error.ToString();
		if (www.error == null)
		{
			// A body that is not a JSON object, or has no top-level "code", yields an empty code
			// and is reported as a failure together with the raw text.
			string errorCode = GetJsonValue(www.text, "code").Trim();
			if( callAfterLoading != null)
			{
				if (errorCode == "1")
				{
					callAfterLoading( true, www.text);	
				}
				else
				{
					callAfterLoading( false, www.text);	
				}
			}
		}
		else
		{
			if( callAfterLoading != null)
				callAfterLoading( false, www.text);	
		}
	}

	public static IEnumerator WebRequestReceivingConfig (string path, WWWForm form, System.Action<bool, string> callAfterLoading)
	{	
		string url = string.Format("{0}/{1}",GetAPIUrl(),path);
		lastUrl = url;
		lastFormData = form == null ? "null" : FormDataToString(form);
		WWW www;
		if (form == null)
		{
			www = new WWW(url);
		}
		else
		{
			www = new WWW(url, form);
		}
		
		float timeOut = 10.0f;
		while(!www.isDone)
		{
			yield return 0;
			
			timeOut -= Time.deltaTime;
			if (timeOut <= 0.0f && !www.isDone) // because timeOut will be changed frequently
			{
				if( callAfterLoading != null)
					callAfterLoading( false, string.Empty);	
				yield break;
			}
		}
		
		lastWebResponse = www.text;
		lastWebError = www.error == null ? "null" : www.error.ToString();

		//inspecting
		if (IsMaintenanceError(www) )  
		{
			string inspect = GetJsonValue(www.text, "inspect_url");
			if( string.IsNullOrEmpty( inspect))
			{
				inspect = GetJsonValue(www.text, "body", "inspect_url");
				if( string.IsNullOrEmpty (inspect))
				{
					inspect = "http://static.example/mobile/html/inspect_eng.html";
				}
			}
			Sequence.Instance.State = Sequence.ClientState.ServiceDown;
			Sequence.Instance.ForceDisconnect();
		}
		//review
		else if (IsReviewError(www))
		{
			// With isReviewAuth set, GetBaseUrl returns reviewAuth from now on, so the requests
			// issued by RestartLogin go to that host.
			MembershipManager.Instance.isReviewAuth = true;
			// Looks for a top-level "review_url", then one under "body", then uses a fixed
			// default.
			string review = GetJsonValue(www.text, "review_url");

			if( string.IsNullOrEmpty( review))
			{
				review = GetJsonValue(www.text, "body", "review_url");
				if( string.IsNullOrEmpty (review))
				{
					review = "https://review-auth.example";
				}
			}
			MembershipManager.Instance.reviewAuth = review;
			// Switches the PlayerPrefs postfix before login restarts.
			SetPrefsPostfix("Review");
			RestartLogin();
		}
		else
		{
			if( www.error == null)
			{
				// A "config" object is handed to ParseJsonConfig with index 0; if parsing fails,
				// the coroutine ends without calling the callback.
				Hashtable configTable = (Hashtable)Procurios.Public.JSON.JsonDecode (www.text);
				bool configParsed = false;
				if( configTable != null)
				{
					if( configTable.ContainsKey("config"))
					{
						var parseConfigOK = GalvelioConfig.Instance.ParseJsonConfig (0, configTable ["config"]);
						if( !parseConfigOK )
						{
							yield break;
						}
						configParsed = true;
					}
				}
				
				// "service_open" is read only when no config was parsed, and the cast needs a JSON
				// boolean; false leads to service-down with no callback.
				if (!configParsed && configTable != null && configTable.ContainsKey("service_open"))
				{
					if 	(!((bool)configTable["service_open"]))
					{
						string inspect = configTable.ContainsKey ("inspect_url") ? (string)configTable ["inspect_url"] : string.Empty;
						if( string.IsNullOrEmpty( inspect))
						{
							inspect = "http://static.example/mobile/html/inspect_eng.html";
						}
						Sequence.Instance.State = Sequence.ClientState.ServiceDown;
						Sequence.Instance.ForceDisconnect();
						yield break;
					}
				}

				// When the reply wraps the login result under "auth", that object is re-encoded
				// and becomes both the code source and the callback text, e.g.
				// {"config":{...},"auth":{"code":1}} yields {"code":1} and success.
				Hashtable root = (Hashtable)Procurios.Public.JSON.JsonDecode (www.text);
				string res = string.Empty;
				if( root != null && root.ContainsKey("auth"))
				{
					res = Procurios.Public.JSON.JsonEncode (root["auth"]);
				} else {
					res = www.text;
				}
				string errorCode = GetJsonValue(res, "code").Trim();
				if( callAfterLoading != null)
				{
					if (errorCode == "1")
					{
						callAfterLoading( true, res);	
					}
					else
					{
						callAfterLoading( false, res);	
					}
				}
			}
			else
			{
				if( callAfterLoading != null)
					callAfterLoading( false, www.text);	
			}
		}

	}

	/// <summary>
	/// Three tests: the error text contains "307", a header value contains " 307 " together with
	/// "HTTP/" (a status line), or body.service_open reads "false"; ToLower lets a decoded boolean,
	/// whose ToString is "False", match.
	/// </summary>
	static bool IsMaintenanceError(WWW www)
	{
		if(( www.error != null ) && !string.IsNullOrEmpty(www.error.ToString()) &&
		   ( www.error.ToString().IndexOf("307") >= 0))
		{
			return true;
		}

		foreach(KeyValuePair<string, string> pair in www.responseHeaders)
		{
			if (!string.IsNullOrEmpty(pair.Value))
			{
				if (pair.Value.IndexOf(" 307 ") >= 0)
				{
					if (pair.Value.IndexOf("HTTP/") >= 0)
						return true;
				}
			}
		}

		string text = GetJsonValue (www.text, "body","service_open").Trim().ToLower();
		if( text == "false") 
		    return true;
		
		return false;
	}

	/// <summary>
	/// Mirrors IsMaintenanceError with 303, but the body test passes for any non-empty
	/// body.review_url.
	/// </summary>
	static bool IsReviewError(WWW www)
	{
		if( www.error != null && !string.IsNullOrEmpty(www.error.ToString()) 
		   &&  www.error.ToString().IndexOf("303") >= 0)
		{
			return true;
		}
		
		foreach(KeyValuePair<string, string> pair in www.responseHeaders)
		{
			if (!string.IsNullOrEmpty(pair.Value))
			{
				if (pair.Value.IndexOf(" 303 ") >= 0)
				{
					if (pair.Value.IndexOf("HTTP/") >= 0)
						return true;
				}
			}
		}
		
		string text = GetJsonValue (www.text, "body","review_url").Trim().ToLower();
		if (!string.IsNullOrEmpty (text)) 
			return true;
		
		return false;
	}	
	
	/// <summary>
	/// Returns true only when the configured version is non-empty and equals the app's version code
	/// as text; authUrl is written only in that case.
	/// </summary>
	static bool IsReviewVersion(ref string authUrl)
	{
		string serverVersion = GalvelioConfig.Instance.GetGameConfig("appinfo.review-hostname.version");
		string curVersion = string.Empty;
		curVersion =  GalvelioPlugin.GetVersionCode().ToString();

		if (!string.IsNullOrEmpty(serverVersion)){
			if( curVersion == serverVersion)
			{
				authUrl = GalvelioConfig.Instance.GetGameConfig("appinfo.review-hostname.url");
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns "" when the text does not decode to an object or the key is missing; any other value
	/// is converted with ToString.
	/// </summary>
	public static string GetJsonValue(string text, string key)
	{
		Hashtable htin =(Hashtable)Procurios.Public.JSON.JsonDecode(text);
		if (htin != null){
			if (htin.ContainsKey(key)){
				string val = htin[key].ToString();
				return val;
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Returns "" when either level is missing or the inner value is null; the value under key1
	/// must be a JSON object for the cast.
	/// </summary>
	public static string GetJsonValue(string text, string key1, string key2)
	{
		Hashtable htin =(Hashtable)Procurios.Public.JSON.JsonDecode(text);
		if (htin != null){
			if (htin.ContainsKey(key1)){
				Hashtable valtb = (Hashtable)htin[key1];
				if (valtb != null && valtb.ContainsKey(key2)){
					if (valtb[key2] != null) {
						string val = valtb[key2].ToString();
						return val;
					}
					return string.Empty;
				}
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Walks three nested objects in the same way and returns "" at the first missing level.
	/// </summary>
	public static string GetJsonValue(string text, string key1, string key2, string key3)
	{
		Hashtable htin =(Hashtable)Procurios.Public.JSON.JsonDecode(text);
		if (htin != null){
			if (htin.ContainsKey(key1)){
				Hashtable valtb1 = (Hashtable)htin[key1];
				if (valtb1 != null) {
					if (valtb1.ContainsKey(key2)) {
						Hashtable valtb2 = (Hashtable)valtb1[key2];
						if (valtb2 != null){
							if (valtb2.ContainsKey(key3)){
								string val = valtb2[key3].ToString();
								return val;
							}
						}
					}
				}
			}
		}
		return string.Empty;
	}
	
	public static void GetCommandLinkInfo(string url, out string command, out Hashtable table)
	{
		lastClickLink = url;
		table = new Hashtable();
		// A URL without '?' becomes the whole command with an empty table. A non-empty command not
		// starting with '/' returns before any parameters are parsed. Otherwise "/shop?id=5&tab"
		// gives command "/shop" and {id:"5", tab:""}; a pair like "a=b=c" is skipped, and a
		// repeated key makes Hashtable.Add throw.
		string[] urlSplit = url.Split(new char[]{'?'});
		if (urlSplit.Length <= 1)
		{
			command = url;
			return;
		}
		command = urlSplit[0];
		//if http or https 
		if (command.Length > 0)
		{
			if (command[0] != '/') return;
		}
		string[] paramSplits = urlSplit[1].Split(new char[]{'&'});
		for (int i=0;i<paramSplits.Length;++i)
		{
			string[] param = paramSplits[i].Split(new char[]{'='});
			if (param.Length == 1)
			{
				table.Add(param[0], string.Empty);
			}
			else if (param.Length == 2)
			{
				table.Add(param[0], param[1]);
			}
		}
	}

	public static string GetSKey()
	{
		// Whole UTC seconds since the Unix epoch are truncated to int, joined to a fixed prefix
		// with '|', encrypted by Encrypt and URL-escaped so the Base64 text can travel in a query
		// or form.
		TimeSpan t = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0));
		int secondsSinceEpoch = (int)t.TotalSeconds;
		string encryptString = string.Format("AUTH_KEY_PLACEHOLDER|{0}", secondsSinceEpoch.ToString());
		return WWW.EscapeURL( Encrypt(encryptString));	
	}
	
	public static string Encrypt(string data)
	{
		string key = @"<RSAKeyValue><Modulus>ALOZbU0sjbN7pS3qUdd1bOpTID6bgd5pihGpZJmQPFGac5mxEI7XlPWbH/rimuIssUJmdG1lQjzURQKyVW1AJL3srwIF9iram1wYnuUYAnKLpsM9ff4c8OuHlHQYULIjc1SH2VigaYgoXu45NWZQR/8dYSpR7fUKtE6MS539NbYZ</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
		// Encrypts with the public key in XML form using PKCS#1 v1.5 padding (fOAEP false), so the
		// same input gives different output on each call and the input may be at most the key size
		// minus 11 bytes.
		System.Security.Cryptography.RSACryptoServiceProvider cryptoServiceProvider = new System.Security.Cryptography.RSACryptoServiceProvider();
		cryptoServiceProvider.FromXmlString(key);
		byte[] plainBytes = System.Text.Encoding.UTF8.GetBytes(data);
		byte[] encryptBytes = cryptoServiceProvider.Encrypt(plainBytes, false);
		return System.Convert.ToBase64String(encryptBytes);
	}
	
	public static string Base64Encode(string data)
	{
		// Plain Base64 of the UTF-8 bytes with no key, e.g. "abc" gives "YWJj".
		byte[] bytes = System.Text.Encoding.UTF8.GetBytes(data);
		string encrypted = System.Convert.ToBase64String(bytes);
		return encrypted;
	}
	
	public static string GetMembershipType(MembershipInfo.MemberType memberType)
	{
		// Any member type not listed keeps the "G" default.
		string membershipType = "G";
		switch (memberType)
		{
		case MembershipInfo.MemberType.Guest:
			membershipType = "G";
			break;
		case MembershipInfo.MemberType.Facebook:
			membershipType = "F";
			break;
		case MembershipInfo.MemberType.Seastar:
			membershipType = "S";
			break;
		}
		return membershipType;
	}

	public static string ReportWebStatus()
	{
		string status = string.Format("\r\n[url]: {0}\r\n\r\n [form]: \r\n{1}\r\n\r\n [error]:{2}\r\n [text]:{3}\r\n", lastUrl, lastFormData,lastWebError, lastWebResponse );
		return status;
	}

	public static string ReportMembership()
	{
		// The fifth and sixth slots always receive an empty string and 0.
		string status = string.Format("\r\naccess_token: {0}\r\n access_token UserType : {1}\r\n usn: {2}\r\n LastLoginWasFB : {3}\r\n FB.IsLoggined:{4}\r\n FB.AccessToken:{5}\r\n",
		            MembershipInfo.AccessToken, MembershipInfo.AccessTokenUserType.ToString(), 
		            MyInfo.Instance.USN.ToString(), MembershipInfo.LastLogoutWasFacebook.ToString(),
		          string.Empty,0);
		return status;
	}

	public static string ReportWebpopup()
	{
		string log = string.Format("\r\nRecent web url {0}\r\n click link : {1}\r\n", lastWebpopupURL, lastClickLink );
		return log;
	}

	/// <summary>
	/// Waits on the WWW with no time limit, and callback must be non-null because it is called
	/// unchecked.
	/// </summary>
	public static IEnumerator Test( Action<string> callback)
	{
		WWW www = new WWW("https://google.com");
		yield return www;
		
		if( www.error == null)
		{
			callback( www.text);
		}
		else
		{
			callback (www.error.ToString());
		}
	}

	/// <summary>
	/// Uses the same ten-second frame-time limit as WebRequest but does no JSON check: any reply
	/// without a WWW error counts as success, and a timeout reports "error:timeout".
	/// </summary>
	public static IEnumerator LoadURL(string url, System.Action<bool, string, string> callback)
	{
		WWW www = new WWW(url);
		float timeOut = 10.0f;
		while (!www.isDone)
		{
			yield return 0;	
			timeOut -= Time.deltaTime;
			if ( timeOut <= 0.0f && !www.isDone)
			{
				if( callback != null)
				{
					callback( false, url, "error:timeout");
				}
				yield break;
			}
		}

		if( www.error == null)
		{
			if(callback != null)
			{
				callback( true, url, www.text);
			}
		}
		else
		{
			if (callback != null)
			{
				callback( false, url, www.error.ToString());
			}
		}
	}

	public static bool HaveCustomAuth ()
	{
		return !string.IsNullOrEmpty (GalvelioPlugin.GetExecParam("authhost"));
	}

	/// <summary>
	/// Appends "/seastar.json" when ssn is 0, or "/seastar_7.json" for ssn 7, to the authhost
	/// parameter or else to the environment's ConfigURL.
	/// </summary>
	public static string GetConfigURL (int ssn)
	{
		string url = string.Empty;
		if (MembershipUtil.HaveCustomAuth()) {
			url = GalvelioPlugin.GetExecParam ("authhost");
		} else {
			url = GalvelioEnvironment.Instance.Value.ConfigURL;
		}

		string config_file = "/seastar{0}.json";

		return url + string.Format(config_file, ssn == 0 ? string.Empty : "_" + ssn.ToString());
	}	

	public static string GetUtcOffsetSeconds()
	{
		TimeZone current = TimeZone.CurrentTimeZone;
		// The offset is taken at the current local time, so a zone at UTC+9 gives "32400".
		TimeSpan gmt = current.GetUtcOffset (DateTime.Now);
		return gmt.TotalSeconds.ToString ();
	}

	public static string GetCommandParam ()
	{
		// Returns the text after the last '&' of the open URL, so "a=1&b=2" gives "b=2"; with no
		// '&' it returns "", and a trailing '&' also gives "" because Substring at the string's
		// length is allowed.
		string url = GalvelioPlugin.GetOpenURL();
		int lastCommandParam = url.LastIndexOf("&");
		if( lastCommandParam >= 0)
		{
			if( lastCommandParam + 1 <= url.Length)
			{
				return url.Substring(lastCommandParam + 1);
			}
		}
		return string.Empty;
	}

	public static void RestartLogin ()
	{
		// With login history, Authorize is called without a member type; without it, login
		// restarts as a guest.
		if (MembershipManager.Instance.HaveLoginHistory ()) {
			Sequence.Instance.Authorize ();
		} else {
			Sequence.Instance.Authorize (MembershipInfo.MemberType.Guest);
		}
	}
}
