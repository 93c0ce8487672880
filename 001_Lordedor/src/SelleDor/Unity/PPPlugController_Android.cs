/*
 * Bridges Unity game code on Android to a Java facade object, called through AndroidJavaObject.
 * Each public method logs and forwards to a private static wrapper, and some also store the
 * callback in a per-kind field on the singleton. Most wrappers register the callback in handlerMap
 * under a new GUID and pass that key to Java. Java replies with pipe-separated strings sent to
 * OnEvent, or to OnEvent2 for messages split into numbered parts; both reduce a reply to key,
 * method and param for parseEvent. parseEvent runs the one-shot handler stored under the key, or,
 * for the key "main", falls back to the stored per-kind fields and public events. ppFacade is
 * created only inside the Instance getter, so that getter must run before any wrapper touches the
 * Java side.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace SelleDor.Unity
{
	sealed partial class PPPlugController : MonoBehaviour
	{
		#region IPlugController Interface
		/// <summary>
		/// Raised only from parseEvent's "main" fallback, and only when a subscriber exists; each
		/// receives the reply's param string unchanged, except onPushClicked, which takes no
		/// argument.
		/// </summary>
		public event Action<string> OnViewClose;
		public event Action<string> OnProfileChange;
		public event Action<string> OnRetryPurchase;
		public event Action<string> OnRetryUnfinishedPurchaseStart;
		public event Action<string> OnRetryUnfinishedPurchaseEnd;
		/// <summary>
		/// Raised for a "main" logout reply only when no OnLogout handler is stored and the method
		/// name does not contain "Fail".
		/// </summary>
		public event Action<string> OnLogoutFromDashboard;
		public event Action<string> OnPushReceived;
		public event Action onPushClicked;
		public event Action<string> OnNewbie;

		/// <summary>
		/// Reading this does not create the singleton; it is true only after the Instance getter
		/// has found or added the component.
		/// </summary>
		public static bool IsActive
		{
			get { return _instance != null; }
		}
		#endregion

		/// <summary>
		/// Set lazily by the Instance getter; Unity reports a destroyed component as equal to null,
		/// so the getter can set it again later.
		/// </summary>
		private static PPPlugController _instance;

		private bool _initialized = false;

		/// <summary>
		/// Java facade shared by all instances; stays null until _initialize, and every wrapper
		/// dereferences it directly.
		/// </summary>
		private static AndroidJavaObject ppFacade;

		/// <summary>
		/// Java class whose static currentActivity is handed to the facade's initialize call.
		/// </summary>
		private const string MAIN_CLASS = "com.unity3d.player.UnityPlayer";
		private const string PPFACADE = "com.selledor.unity3d.PPFacadeDirect";
		/// <summary>
		/// Prepended to Permission enum names to build full Android permission strings, e.g.
		/// GET_ACCOUNTS becomes "android.permission.GET_ACCOUNTS".
		/// </summary>
		private const string PERMISSION_PREFIX = "android.permission.";

		/// <summary>
		/// Per-kind fallback handlers, overwritten by the matching public method on each call and
		/// never cleared here; parseEvent uses them only for "main"-key replies with no registered
		/// GUID.
		/// </summary>
		private PPEventHandler OnLogin;
		private PPEventHandler OnLogout;
		private PPEventHandler OnPurchase;
		private PPEventHandler OnRestoreCompletedPurchases;
		private PPEventHandler OnRequest;
		private PPEventHandler OnExportContacts;
		private PPEventHandler OnCheckUseServerSMS;
		private PPEventHandler OnShareInvitation;
		private PPEventHandler OnProfile;
		private PPEventHandler OnProfileAll;
		private PPEventHandler OnUnregisterAnonymousUser;
		private PPEventHandler OnCheckPublisherPolicy;
		/// <summary>
		/// Maps a GUID key, sent to Java with a request, to the handler that should receive the
		/// reply; parseEvent removes an entry after dispatching it.
		/// </summary>
		private static IDictionary<string, PPEventHandler> handlerMap = new Dictionary<string, PPEventHandler>();
		/// <summary>
		/// Buffers for split replies, keyed by key+method; the inner map goes from zero-based part
		/// index to the text of that part.
		/// </summary>
		private static IDictionary<string, IDictionary<int, string>> splitMsgsMap = new Dictionary<string, IDictionary<int, string>>();

		/// <summary>
		/// Upper bound on each side of the texture made by ScaleTexture.
		/// </summary>
		private static readonly int TEXTURE_LIMIT = 300;

		#region Private methods
		/// <summary>
		/// Reassembles a reply that Java sent in numbered parts, which may arrive in any order.
		/// Example: "k|onLogin|2|2|def" stores "def" at index 1 and waits; "k|onLogin|1|2|abc"
		/// stores "abc" at index 0, the count reaches 2, and parseEvent receives ("k", "onLogin",
		/// "abcdef").
		/// </summary>
		public void OnEvent2(string msg)
		{
			PPUtils.Log("OnEvent2 Msg : " + msg);
			try
			{
				// Split Message Format: key + '|' + method + '|' + currentSeq + '|' + totalSeq + '|' + msg
				int first = msg.IndexOf('|');
				int second = msg.IndexOf('|', first + 1);
				int third = msg.IndexOf('|', second + 1);
				int fourth = msg.IndexOf('|', third + 1);

				string key = msg.Substring(0, first);
				string method = msg.Substring(first + 1, second-first-1);
				// A missing separator makes a Substring call throw, and a non-numeric sequence
				// makes int.Parse throw; the catch below logs the error and drops that part, and
				// parts already stored stay buffered.
				int currentSeq = int.Parse(msg.Substring(second + 1, third-second-1));
				int totalSeq = int.Parse(msg.Substring(third + 1, fourth-third-1));
				string splittedMessage = msg.Substring(fourth + 1);
				
				IDictionary<int, string> splitted;
				// Parts are grouped by key and method together, so two replies can reassemble side
				// by side only if they differ in at least one of the two.
				bool exist = splitMsgsMap.TryGetValue(key+method, out splitted);
				if (!exist)
				{
					splitted = new Dictionary<int, string>();
					splitMsgsMap.Add(key+method, splitted);
				}
				
				// Sequence numbers are one-based on the wire; a duplicate number makes Add throw,
				// which the catch below logs.
				splitted.Add((currentSeq-1), splittedMessage);
	            
				// Completion is judged only by the count of stored parts matching totalSeq.
				if(totalSeq != splitted.Count){
					return;
				}
				
				StringBuilder sb = new StringBuilder();
				for(int i=0; i < totalSeq; i++){
					String message;
					// An index with no stored part yields null, and appending null adds nothing.
					splitted.TryGetValue(i,out message);
					sb.Append(message);
				}
	            
				// The buffer is removed before dispatch, so a later reply with the same key and
				// method starts a new set of parts.
				splitMsgsMap.Remove(key+method);
				
				// This call sits inside the try, so an exception thrown by a handler is also
				// logged here as a parse error.
				parseEvent(key, method, sb.ToString());
			}
			catch (Exception ex)
			{
				PPUtils.LogError("PPListener parse error. source:" + msg + ",e:" + ex);
				return;
			}
		}

		/// <summary>
		/// Handles a reply that arrived whole. Example: "abc|onLogin|{...}" gives key "abc", method
		/// "onLogin" and param "{...}"; any '|' after the second separator stays in param.
		/// </summary>
		public void OnEvent(string msg)
		{
			PPUtils.Log (string.Format("OnEvent msg : {0}", msg));
			string key = String.Empty;
			string method = String.Empty;
			string param = String.Empty;
			
			try
			{
				// Message Format: key + '|' + method + '|' + param
				int first = msg.IndexOf('|');
				// With fewer than two separators an index is -1, Substring below throws, and the
				// message is logged and dropped.
				int second = msg.IndexOf('|', first + 1);
				key = msg.Substring(0, first);
				method = msg.Substring(first + 1, second - first - 1);
				param = msg.Substring(second + 1);
			}
			catch (Exception ex)
			{
				PPUtils.LogError("PPListener parse error. source:" + msg + ",e:" + ex);
				return;
			}
			
			// Unlike OnEvent2, dispatch runs outside the try, so a handler's exception reaches the
			// caller.
			parseEvent(key, method, param);
		}

	    /// <summary>
	    /// Routes one complete reply. A key found in handlerMap gets its handler through
	    /// invokeCallback; any other key is logged, and only the key "main" continues to the
	    /// switch, which reads the singleton's fallback fields and events. Replies with other
	    /// unregistered keys are dropped after the warning.
	    /// </summary>
	    public void parseEvent(string key, string method, string param)
	    {
	        PPEventHandler handler;
			if (handlerMap.TryGetValue(key, out handler)) 
	        {
				invokeCallback(method, param, handler);
				// Removal happens after the handler runs, so a handler that throws leaves its
				// entry in the map.
				handlerMap.Remove(key);
	        }
	        else
	        {
	            PPUtils.LogWarning("Unregistered callback handler: " + method); // not registered callback
	            
	            // for unity handlers
	            if ("main".Equals(key))
	            {
	                switch (method)
	                {
	                    case "onLogin":
	                    case "onLoginFail":
	                        // Going through Instance may create the singleton and initialize the
	                        // facade if none exists yet.
	                        invokeCallback(method, param, Instance.OnLogin);
	                        break;
	                    case "onLogout":
	                    case "onLogoutFail":
	                        // A stored logout handler takes precedence; otherwise a successful
	                        // logout is reported through OnLogoutFromDashboard.
	                        if (Instance.OnLogout != null)
	                            invokeCallback(method, param, Instance.OnLogout);
	                        else if (Instance.OnLogoutFromDashboard != null && !method.Contains("Fail"))
								Instance.OnLogoutFromDashboard(param);
	                        break;
	                    case "onPurchase":
						case "onPurchaseFail":
	                        // With no stored purchase handler, both success and failure replies go
	                        // to OnRetryPurchase with the raw param.
	                        if (Instance.OnPurchase == null) 
	                        {
								if (Instance.OnRetryPurchase != null) 
								{
									PPUtils.LogWarning("call OnRetryPurchase for iOS. param:" + param);
									Instance.OnRetryPurchase(param); 
								}
	                        }
	                        else
	                            invokeCallback(method, param, Instance.OnPurchase);
	                        break;
	                    case "onRestoreCompletedPurchases":
	                    case "onRestoreCompletedPurchasesFail":
	                        invokeCallback(method, param, Instance.OnRestoreCompletedPurchases);
	                        break;
	                    case "onRequest":
						case "onRequestFail":
	                        invokeCallback(method, param, Instance.OnRequest);
	                        break;
	                    case "onExportContacts":
						case "onExportContactsFail":
	                        invokeCallback(method, param, Instance.OnExportContacts);
	                        break;
	                    case "onCheckPublisherPolicy":
						case "onCheckPublisherPolicyFail":
							invokeCallback(method, param, Instance.OnCheckPublisherPolicy);
	                        break;		
	                    case "onShareInvitation":
						case "onShareInvitationFail":
	                        invokeCallback(method, param, Instance.OnShareInvitation);
	                        break;
	                    case "onCheckUseServerSMS":
						case "onCheckUseServerSMSFail":
	                        invokeCallback(method, param, Instance.OnCheckUseServerSMS);
	                        break;
	                    case "onUnregisterAnonymousUser":
						case "onUnregisterAnonymousUserFail":
	                        invokeCallback(method, param, Instance.OnUnregisterAnonymousUser);
	                        break;
	                    // The cases from here on raise public events with the param as is, without
	                    // the success/failure split, except onProfile, which goes through
	                    // invokeCallback.
	                    case "onPushReceived":
	                        if (Instance.OnPushReceived != null)
	                            Instance.OnPushReceived(param);
	                        break;
	                    case "onPushClicked":
	                        if (Instance.onPushClicked != null)
	                            Instance.onPushClicked();
	                        break;
	                    case "onNewbie":
	                        if (Instance.OnNewbie != null)
	                            Instance.OnNewbie(param);
	                        break;
	                    case "onProfile":
	                        if (Instance.OnProfile != null)
	                            invokeCallback(method, param, Instance.OnProfile);
	                        break;			
	                    case "onProfileChange":
	                        if (Instance.OnProfileChange != null)
	                            Instance.OnProfileChange(param);
	                        break;
	                    case "onViewClose":
	                        if (Instance.OnViewClose != null)
	                            Instance.OnViewClose(param);
	                        break;
	                    case "onRetryPurchase":
	                        if (Instance.OnRetryPurchase != null)
	                            Instance.OnRetryPurchase(param);
	                        break;
						case "onRetryUnfinishedPurchaseStart":
							if (Instance.OnRetryUnfinishedPurchaseStart != null)
								Instance.OnRetryUnfinishedPurchaseStart(param);
							break;
						case "onRetryUnfinishedPurchaseEnd":
							if (Instance.OnRetryUnfinishedPurchaseEnd != null)
								Instance.OnRetryUnfinishedPurchaseEnd(param);
							break;
	                    default:
	                        // Unknown "main" methods are only logged.
	                        PPUtils.Log("Callback handler method : " + method);
	                        break;
	                }
	            }
	        }
	    }

		/// <summary>
		/// Chooses the handler branch by searching the method name: "onLoginFail" contains "Fail"
		/// and calls Fail, "onLogin" calls Success; a null handler is ignored.
		/// </summary>
		private void invokeCallback(string method, string param, PPEventHandler callback)
		{
			if (callback == null)
				return;
			
			if (method.Contains("Fail"))
				callback.Fail(param);
			else
				callback.Success(param);
		}

		/// <summary>
		/// Stores the handler under a new GUID string and returns that key for the Java call. A
		/// null handler stores nothing and returns an empty string, so the reply to it ends up on
		/// parseEvent's unregistered path.
		/// </summary>
		static string registerCallback(PPEventHandler callback)
		{
			if (callback == null)
				return String.Empty;

			string key = Guid.NewGuid().ToString();
			handlerMap.Add(key, callback);
			return key;
		}

		#endregion

		#region Private static methods

		static PPPlugController()
		{
		}

		#endregion

		#region Unity3D methods

		/// <summary>
		/// Reuses a GameObject named "SelleDor" if one exists, otherwise creates it. The getter
		/// adds this component if it is absent and keeps the object across scene loads. The native
		/// facade is set up on the first access.
		/// </summary>
		public static PPPlugController Instance
		{
			get
			{
				if (_instance == null)
				{
					// Reuses an existing object of that name, so a scene that already contains one
					// keeps it.
					GameObject go = GameObject.Find("SelleDor");
					if (go == null)
					{
						go = new GameObject("SelleDor");
					}

					_instance = go.GetComponent<PPPlugController>();
					if (_instance == null)
					{
						_instance = go.AddComponent<PPPlugController>();
					}
					
					PPUtils.Assert(_instance, "Can not found PPPlugController.");
					
					DontDestroyOnLoad(go.gameObject);

					// Runs after the component exists; _initialize returns at once if ppFacade is
					// already set, so recreating the singleton does not recreate the Java facade.
					_initialize();
				}
				
				return _instance;
			}
		}

		void OnDestroy()
		{
			_finalize();
		}

		#region Callback-related
		#endregion

		#endregion

		#region Public methods

		/// <summary>
		/// Initialize and SetProperties differ only in their log text; both send the JSON string to
		/// the facade's setProperties.
		/// </summary>
		public void Initialize(string jsonString)
		{
			PPUtils.Log("PP::Initialize - jsonString:", jsonString);
			setProperties(jsonString);
		}

		public void SetProperties(string jsonString)
		{
			PPUtils.Log("PP::SetProperties", jsonString);
			setProperties(jsonString);
		}

		public void OpenPromotionBanner(string payload, PPEventHandler callback)
		{
			PPUtils.Log("PP::OpenPromotionBanner with callback: payload:" + payload);
			openPromotionBannerV2(payload, callback);
		}

		public void CheckMaintenanceBanner(PPEventHandler callback)
		{
			PPUtils.Log("PP::CheckMaintenanceBanner");
			checkMaintenanceBanner(callback);
		}

		public void OpenCustomerCenter(string category = "", PPEventHandler callback = null)
		{
			PPUtils.Log("PP::OpenCustomerCenter");
			openCustomerCenter(category, callback);
		}

		public void OpenTermsAndPolicy(PPEventHandler callback = null)
		{
			PPUtils.Log("PP::OpenTermsAndPolicy");
			openTermsAndPolicy(callback);
		}


		/// <summary>
		/// Storing the handler in OnPurchase as well as under a GUID lets a "main" purchase reply
		/// reach it. Each overload returns true once the Java call returns without throwing.
		/// </summary>
		public bool Purchase(string storeInAppId, PPEventHandler callback = null)
		{
			PPUtils.Log("PP::Purchase - storeInAppId:" + storeInAppId);
			Instance.OnPurchase = callback;
			return purchase(storeInAppId, callback);
		}
		
		public bool Purchase(string storeInAppId, bool isFirstPay, PPEventHandler callback = null)
		{
			PPUtils.Log("PP::Purchase - storeInAppId:" + storeInAppId + ", isFirstPay: " + isFirstPay);
			Instance.OnPurchase = callback;
			return purchase(storeInAppId, isFirstPay, callback);
		}

		public bool Purchase(string storeInAppId, string userPayload, PPEventHandler callback = null)
		{
			PPUtils.Log("PP::Purchase - storeInAppId:" + storeInAppId + ", userPayload:" + userPayload);
			Instance.OnPurchase = callback;
			return purchase(storeInAppId, userPayload, callback);
		}

		public bool Purchase(string storeInAppId, bool isFirstPay, string userPayload, string ci, string ciIssueDate, PPEventHandler callback = null)
		{
			PPUtils.Log("PP::Purchase - storeInAppId:" + storeInAppId + ", isFirstPay: " + isFirstPay + ", userPayload: " + userPayload + ", ci:" + ci + ", ciIssueDate:" + ciIssueDate);
			Instance.OnPurchase = callback;
			return purchase(storeInAppId, isFirstPay, userPayload, ci, ciIssueDate, callback);
		}

		public void RetryUnfinishedPurchase(PPEventHandler callback)
		{
			PPUtils.Log("PP::RetryUnfinishedPurchase");
			retryUnfinishedPurchase(callback);
		}

		[Obsolete("deprecated, don't use it.")]
		public void SetPurchaseProperties(string purchaseId, string properties)
		{
			setPurchaseProperties(purchaseId, properties);
		}

		/// <summary>
		/// A null handler is replaced by a no-op pair so that a GUID is still registered and the
		/// reply is consumed by key rather than falling to the "main" path.
		/// </summary>
		public void FinishPurchase(string purchaseId, PPEventHandler callback = null)
		{
			PPUtils.Log("PP::FinishPurchase - purchaseId:" + purchaseId);
			if (callback == null)
				callback = new PPEventHandler((string msg) => {}, (string msg) => {});

			finishPurchase(purchaseId, callback);
		}

		/// <summary>
		/// Only payId reaches the Java call; purchaseId appears only in the log.
		/// </summary>
		public void FinishPurchase(string purchaseId, string payId, PPEventHandler callback = null)
		{
			PPUtils.Log("PP::FinishPurchase - purchaseId:" + purchaseId + ", payId:" + payId);
			if (callback == null)
				callback = new PPEventHandler((string msg) => {}, (string msg) => {});

			finishPurchase(purchaseId, payId, callback);
		}

		[Obsolete("deprecated, don't use it.")]
		public void RestoreCompletedPurchases()
		{
			restoreCompletedPurchases();
		}

		/// <summary>
		/// The callback key is passed last, after the request fields, matching the order in
		/// request.
		/// </summary>
		public void Request(string path, string jsonParam, string method, bool requireAccessToken, string extraInfo, PPEventHandler callback)
		{
			PPUtils.Log("PP::Request - path:" + path + ", jsonParam: " + jsonParam + ", method:" + method + ", requireAccessToken:" + requireAccessToken + ", extraInfo: " + extraInfo);
			request(path, jsonParam, method, requireAccessToken, extraInfo, callback);
		}

		public void SetAdvertisePolicy(bool adTermsAgree, bool adNightAgree)
		{
			PPUtils.Log("PP::SetAdvertisePolicy - adTermsAgree:" + adTermsAgree + ", adNightAgree:" + adNightAgree);
			setAdvertisePolicy(adTermsAgree, adNightAgree);
		}

		public bool IsAdvertiseTerm()
		{
			PPUtils.Log("PP::IsAdvertiseTerm");
			return isAdvertiseTerm();
		}

		public bool IsAdvertiseNightTerm()
		{
			PPUtils.Log("PP::IsAdvertiseNightTerm");
			return isAdvertiseNightTerm();
		}

		/// <summary>
		/// Stores the handler so that a "main" onCheckPublisherPolicy reply can reach it as well.
		/// </summary>
		public void CheckPublisherPolicy (PPEventHandler callback)
		{
			PPUtils.Log ("PP::CheckPublisherPolicy");
			Instance.OnCheckPublisherPolicy = callback;
			checkPublisherPolicy (callback);
		}

		public void SetPublisherPolicy (bool agree)
		{
			PPUtils.Log ("PP::SetPublisherPolicy");
			setPublisherPolicy (agree);
		}

		public void SetAgreeAllPolicy (bool agree)
		{
			PPUtils.Log ("PP::SetAgreeAllPolicy");
			setAgreeAllPolicy (agree);
		}

		/// <summary>
		/// Sets all policies to agreed, then sets the advertising-terms flag to the current
		/// push-allowed state and the night flag to false.
		/// </summary>
		public void SetAllPolicyWithPush ()
		{
			PPUtils.Log ("PP::SetAllPolicyWithPush");
			setAllPolicyWithPush ();
		}

		public void CheckImeiTerms (PPEventHandler callback)
		{
			PPUtils.Log("PP::CheckMaintenanceBanner");
			checkImeiTerms(callback);
		}

		public bool IsPushAllow()
		{
			PPUtils.Log("PP::IsPushAllow");
			return isPushAllow();
		}

		public void SetPushAllow(bool allow)
		{
			PPUtils.Log("PP::SetPushAllow - allow:" + allow);
			setPushAllow(allow);
		}

		public void PushPublish(string[] memberIds, string message, PPEventHandler callback)
		{
			PPUtils.Log("PP::PushSetAllow - memberIds:" + memberIds + ", message:" + message);
			pushPublish(memberIds, message, callback);
		}

		public bool IsLocalPushAllow()
		{
			PPUtils.Log("PP::IsLocalPushAllow");
			return isLocalPushAllow();
		}

		public void SetLocalPushAllow(bool allow)
		{
			PPUtils.Log("PP::SetLocalPushAllow - allow:" + allow);
			setLocalPushAllow(allow);
		}

		/// <summary>
		/// Alarm id, interval and JSON message are passed to Java unchanged; the same id is what
		/// CancelAlarm takes.
		/// </summary>
		public void RegisterAlarm(int alarmId, long intervalTime, string jsonMessage)
		{
			PPUtils.Log("PP::RegisterAlarm");
			registerAlarm(alarmId, intervalTime, jsonMessage);
		}

		public void CancelAlarm(int alarmId)
		{
			PPUtils.Log("PP::CancelAlarm");
			cancelAlarm(alarmId);
		}

		public string GetPushClickInfo ()
		{
			PPUtils.Log("PP::GetPushClickInfo");
			return getPushClickInfo();
		}

		public void CancelNotification(string pushType)
		{
			PPUtils.Log ("PP::CancelNotification");
			cancelNotification (pushType);
		}

		public void GetSubscribedToTopicPush(PPEventHandler callback)
		{
			PPUtils.Log("PP::GetPushSubscriptions");
			getSubscribedToTopicPush(callback);
		}

		public void SubscribeToTopicPush(string topic)
		{
			PPUtils.Log("PP::SubscribeToTopicPush");
			subscribeToTopicPush(topic);
		}

		public void UnsubscribeFromTopicPush(string topic)
		{
			PPUtils.Log("PP::UnsubscribeFromTopicPush");
			unsubscribeFromTopicPush(topic);
		}

		/// <summary>
		/// Count and interval go to Java unchanged; GetBadgeCount returns the integer Java reports.
		/// </summary>
		public void SetBadgeCount(int count, long intervalTime)
		{
			setBadgeCount (count, intervalTime);
		}
		public int GetBadgeCount()
		{
			return getBadgeCount();
		}

		/// <summary>
		/// Permission enums are turned into prefixed Android names and sent as one ':'-joined
		/// string; the result comes back through the callback.
		/// </summary>
		public void CheckPPPermissions(Constants.Android.Permission[] permissions, PPEventHandler callback)
		{
			checkPPPermissions(permissions, callback);
		}

		/// <summary>
		/// Returns the permissions that are not granted, in input order. Example: given [A, B]
		/// where only A is granted, the result is [B]; an empty input gives an empty array.
		/// </summary>
		public Constants.Android.Permission[] HasPermissions(Constants.Android.Permission[] permissions)
		{
			return hasPermissions(permissions);
		}

		public void GrantPermissions(Constants.Android.Permission[] permissions, bool required, string popupMessage, PPEventHandler callback)
		{
			grantPermissions(permissions, required, popupMessage, callback);
		}
		
		#endregion
		
		/// <summary>
		/// Reports the key as not handled on this platform by returning false.
		/// </summary>
		public bool NotifyKeyUpEvent(KeyCode keyCode)
		{
			return false;
		}

		/// <summary>
		/// Each login entry point stores its handler in OnLogin before the wrapper registers it, so
		/// the same handler can be reached by GUID or by a "main" login reply.
		/// </summary>
		public void Login(PPEventHandler callback)
		{
			PPUtils.Log ("PP:Login");
			Instance.OnLogin = callback;
			login(callback);
		}

		public void LoginById(string id, string password, PPEventHandler callback)
		{
			PPUtils.Log ("PP::LoginById - id:" + id);
			Instance.OnLogin = callback;
			loginById(id, password, callback);
		}

		/// <summary>
		/// Logout entry points store their handler in OnLogout, which parseEvent prefers over
		/// OnLogoutFromDashboard.
		/// </summary>
		public void Logout(PPEventHandler callback)
		{
			PPUtils.Log("PP::Logout");
			Instance.OnLogout = callback;
			logout(callback);
		}

		/// <summary>
		/// The provider is sent to Java as the enum member's name.
		/// </summary>
		public void LoginByExternProvider(Constants.ServiceProvider serviceProvider, string providerUserSrl, string providerAccessToken, string ci, string ciIssueDate, PPEventHandler callback)
		{
			PPUtils.Log("PP::LoginByExternProvider - serviceProvider:" + serviceProvider + ", providerUserSrl: " + providerUserSrl + ", ci:" + ci + ", ciIssueDate: " + ciIssueDate);
			Instance.OnLogin = callback;
			loginByExternProvider(serviceProvider.ToString(), providerUserSrl, providerAccessToken, ci, ciIssueDate, callback);
		}
		
		public void LogoutByExternProvider(Constants.ServiceProvider serviceProvider, PPEventHandler callback)
		{
			PPUtils.Log("PP::LogoutByExternProvider - serviceProvider:" + serviceProvider);
			Instance.OnLogout = callback;
			logoutByExternProvider(serviceProvider.ToString(), callback);
		}

		public void UnregisterMemberByExternProvider(Constants.ServiceProvider serviceProvider, PPEventHandler callback)
		{
			PPUtils.Log("PP::UnregisterMemberByExternProvider - serviceProvider:" + serviceProvider);
			unregisterMemberByExternProvider(serviceProvider.ToString(), callback);
		}

		public void RevokeMemberByExternProvider(Constants.ServiceProvider serviceProvider, PPEventHandler callback) {
			PPUtils.Log("PP::RevokeMemberByExternProvider - serviceProvider:" + serviceProvider);
			revokeMemberByExternProvider(serviceProvider.ToString(), callback);
		}

		public void OpenDashboard(PPEventHandler callback = null)
		{
			PPUtils.Log("PP::OpenDashboard");
			openDashboard(callback);
		}

		/// <summary>
		/// Stored so a "main" onExportContacts reply can reach the handler.
		/// </summary>
		public void ExportContacts(PPEventHandler callback)
		{
			PPUtils.Log("PP::ExportContacts");
			Instance.OnExportContacts = callback;
			exportContacts(callback);
		}

		public void ResetDevice()
		{
			PPUtils.Log("PP::ResetDevice");
			resetDevice();
		}

		/// <summary>
		/// Stored so a "main" onShareInvitation reply can reach the handler.
		/// </summary>
		public void ShareInvitation(bool isReview, PPEventHandler callback)
		{
			PPUtils.Log("PP::ShareInvitation - isReview:" + isReview);
			Instance.OnShareInvitation = callback;
			shareInvitation(isReview, callback);
		}
		
		public void OpenFriendBlock(PPEventHandler callback)
		{
			PPUtils.Log("PP::OpenFriendBlock");
			openFriendBlock(callback);
		}

		public void OpenProfile(Constants.ProfileType profileType, PPEventHandler callback)
		{
			PPUtils.Log("PP::OpenProfile - profileType:" + profileType);
			openProfile(profileType, callback);
		}

		public void OpenProfileImage(bool isPermission, string noPermissionMessage, PPEventHandler callback)
		{
			PPUtils.Log("PP::OpenProfileImage - isPermission:" + isPermission + ", noPermissionMessage: " + noPermissionMessage);
			openProfileImage(isPermission, noPermissionMessage, callback);		
		}

		public void GetProfile(Constants.ProfileType profileType, PPEventHandler callback)
		{
			PPUtils.Log("PP::GetProfile - profileType:" + profileType);
			getProfile(profileType, callback);
		}

		public void SetProfile(Constants.ProfileType profileType, string value, PPEventHandler callback)
		{
			PPUtils.Log("PP::SetProfile - profileType:" + profileType);
			setProfile(profileType, value, callback);
		}

		public void GetProfileAll(PPEventHandler callback)
		{
			PPUtils.Log("PP::GetProfileAll");
			getProfileAll(callback);
		}

		public void CheckDeviceContacts(PPEventHandler callback)
		{
			PPUtils.Log("PP::CheckDeviceContacts");
			checkDeviceContacts(callback);
		}

		public void OpenMergeToBribevelID(PPEventHandler callback)
		{
			PPUtils.Log("PP::OpenMergeToBribevelID");
			openMergeToBribevelID(callback);
		}

		public bool CheckSMSEnable()
		{
			PPUtils.Log("PP::CheckSMSEnable");
			return checkSMSEnable();
		}

		public void OpenPersonCert(string eventCode, PPEventHandler callback)
		{
			PPUtils.Log("PP::OpenPersonCert");
			openPersonCert(eventCode, callback);
		}

		public void OpenMemberApprovePurchase(PPEventHandler callback)
		{
			PPUtils.Log("PP::OpenMemberApprovePurchase");
			openMemberApprovePurchase(callback);
		}

		public string GetInfoFromDevice(string itemKey)
		{
			PPUtils.Log("PP::GetInfoFromDevice - itemKey:" + itemKey);
			return getInfoFromDevice(itemKey);
		}

		public void SetExternReferrer()
		{
			PPUtils.Log("PP::SetExternReferrer");
			setExternReferrer();
		}

		/// <summary>
		/// Stored so a "main" onUnregisterAnonymousUser reply can reach the handler.
		/// </summary>
		public void UnregisterAnonymousUser(PPEventHandler callback)
		{
			PPUtils.Log("PP::UnregisterAnonymousUser");
			Instance.OnUnregisterAnonymousUser = callback;
			unregisterAnonymousUser(callback);
		}

		public void AutoLogin(PPEventHandler callback)
		{
			PPUtils.Log("PP::AutoLogin");
			Instance.OnLogin = callback;
			autoLogin(callback);
		}

		public void LogTrackingEvent(string category, string action)
		{
			PPUtils.Log("PP::LogTrackingEvent - Category: " + category + ", Action: " + action);
			logTrackingEvent(category, action);
		}
		public void OpenWebView(string url, PPEventHandler callback)
		{
			PPUtils.Log("PP::openWebView");
		}

		public void AutologinWithSNS(PPEventHandler callback)
		{
			PPUtils.Log ("PP::AutologinWithSNS");
			Instance.OnLogin = callback;
			autologinWithSNS(callback);
		}

		public void LoginByGuest(PPEventHandler callback)
		{
			PPUtils.Log ("PP::LoginByGuest");
			Instance.OnLogin = callback;
			loginByGuest(callback);
		}
		
		public void LoginByMemberChoice(long targetMemberId, PPEventHandler callback)
		{
			PPUtils.Log ("PP::LoginByMemberChoice - targetMemberId:" + targetMemberId);
			Instance.OnLogin = callback;
			loginByMemberChoice(targetMemberId, callback);
		}

		/// <summary>
		/// The provider enum's name becomes the Java provider string; the private wrapper checks
		/// that string against "google".
		/// </summary>
		public void LoginBySNS(Constants.ServiceProvider serviceProvider, PPEventHandler callback)
		{
			PPUtils.Log ("PP::LoginBySNS - serviceProvider:" + serviceProvider);
			Instance.OnLogin = callback;
			loginBySNS(serviceProvider.ToString(), callback);
		}
		
		public void LoginBySNS(Constants.ServiceProvider serviceProvider, string accessToken, PPEventHandler callback)
		{
			PPUtils.Log ("PP::LoginBySNS - serviceProvider: " + serviceProvider);
			Instance.OnLogin = callback;
			loginBySNS(serviceProvider.ToString(), accessToken, callback);
		}

		public void LoginByAccessToken(string accessToken, PPEventHandler callback)
		{
			PPUtils.Log("PP::LoginByAccessToken");
			Instance.OnLogin = callback;
			loginByAccessToken(accessToken, callback);
		}

		public void LogoutWithSNS(PPEventHandler callback)
		{
			PPUtils.Log ("PP::LogoutWithSNS");
			Instance.OnLogout = callback;
			logoutWithSNS(callback);
		}

		public void UnregisterBySNS(PPEventHandler callback)
		{
			PPUtils.Log ("PP::UnregisterBySNS");
			unregisterBySNS(callback);
		}

		public void RevokeBySNS(PPEventHandler callback)
		{
			PPUtils.Log ("PP::RevokeBySNS");
			revokeBySNS(callback);
		}

		public bool IsAvailableGuestLogin()
		{
			PPUtils.Log ("PP::IsAvailableGuestLogin");
			return isAvailableGuestLogin();
		}

		public void CertifyValidAccount(string eventCode, PPEventHandler callback)
		{
			PPUtils.Log ("PP::CertifyValidAccount");
			certifyValidAccount(eventCode, callback);
		}

		public void GetPushToken(PPEventHandler callback)
		{
			PPUtils.Log ("PP::getPushToken");
			getPushToken(callback);
		}

		#region AndroidCallbackAPI
		public UnityEngine.Texture2D UpdateProfileImage(int width, int height, PPEventHandler callback)
		{
			PPUtils.Log("PP::UpdateProfileImage - width: " + width + ", height: " + height);
			return null;
		}

		public void UpdateProfileImage(Action<UnityEngine.Texture2D> profileImgCallback, PPEventHandler callback)
		{
			PPUtils.Log ("PP::UpdateProfileImage");
		}
		#endregion

		#region Texture Static Methods
		/// <summary>
		/// Resamples a texture by bilinear lookup. Each target side is capped at TEXTURE_LIMIT, so
		/// a request of 500x120 produces 300x120. The source must be readable for GetPixelBilinear.
		/// </summary>
		public static UnityEngine.Texture2D ScaleTexture(UnityEngine.Texture2D source, int targetWidth, int targetHeight)
		{
			targetWidth = targetWidth < TEXTURE_LIMIT ? targetWidth : TEXTURE_LIMIT;
			targetHeight = targetHeight < TEXTURE_LIMIT ? targetHeight : TEXTURE_LIMIT;

			// Same format as the source and no mipmaps, so only level 0 is read and written.
			UnityEngine.Texture2D result = new UnityEngine.Texture2D(targetWidth, targetHeight, source.format, false);
			UnityEngine.Color[] rpixels = result.GetPixels(0);
			float incX = 1f / targetWidth;
			float incY = 1f / targetHeight;
			
			for (int px = 0; px < rpixels.Length; px++)
			{
				// A flat index px maps to column px % width and row px / width, then to normalized
				// coordinates. Example: width 4, height 2, px 5 gives column 1, row 1, and samples
				// (0.25, 0.5). Integer division already floors the row.
				rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * UnityEngine.Mathf.Floor(px / targetWidth));
			}
			
			result.SetPixels(rpixels, 0);
			// Apply uploads the new pixels; without it the returned texture would not show them on
			// the GPU.
			result.Apply();
			return result;
		}
		#endregion

		#region Android Interop
		/// <summary>
		/// Creates the Java facade once, passing it the current activity read from the Unity player
		/// class; later calls return early because ppFacade is set.
		/// </summary>
		private static void _initialize()
		{
			if (ppFacade != null)
				return;
			
			AndroidJavaClass unityPlayer = new AndroidJavaClass(MAIN_CLASS); 
			ppFacade = new AndroidJavaObject(PPFACADE);
			ppFacade.Call("initialize", unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"));
		}
		private static void _finalize()
		{
		}

		private static void setProperties(string jsonString)
		{
			ppFacade.Call("setProperties", jsonString);
		}

		/// <summary>
		/// Each wrapper evaluates registerCallback before the Java call, so the handler is in
		/// handlerMap before Java can reply with its key.
		/// </summary>
		private static void login(PPEventHandler callback)
		{
			ppFacade.Call("login", registerCallback(callback));
		}

		private static void logout(PPEventHandler callback)
		{
			ppFacade.Call("logout", registerCallback(callback));
		}

		private static void loginById(string id, string password, PPEventHandler callback)
		{
		}
		
		private static void loginByExternProvider(string provider, string providerUserSrl, string providerAccessToken, string ci, string ciIssueDate, PPEventHandler callback)
		{
			// AndroidJavaObject.Call picks the Java method by name and argument types, so the
			// order here (key first, then provider fields) must match the Java signature; other
			// wrappers put the key last.
			ppFacade.Call("loginByExternProvider", registerCallback(callback), provider, providerUserSrl, providerAccessToken, ci, ciIssueDate);
		}

		private static void logoutByExternProvider(string provider, PPEventHandler callback)
		{
			ppFacade.Call("logoutByExternProvider", registerCallback(callback), provider);
		}

		private static void unregisterMemberByExternProvider(string provider, PPEventHandler callback)
		{
			ppFacade.Call("unregisterMemberByExternProvider", registerCallback(callback), provider);
		}

		private static void revokeMemberByExternProvider (string provider, PPEventHandler callback)
		{
			ppFacade.Call("revokeMemberByExternProvider", registerCallback(callback), provider);
		}

		private static void memberInfo(PPEventHandler callback)
		{
		}

		private static void appInfo(PPEventHandler callback)
		{
		}

		private static void friends(PPEventHandler callback)
		{
		}

		private static void openDashboard(PPEventHandler callback)
		{
			ppFacade.Call("openDashboard", registerCallback(callback));
		}

		private static void openPromotionBannerV2(string payload, PPEventHandler callback)
		{
			ppFacade.Call("openPromotionBanner", registerCallback(callback), payload);
		}

		private static void checkMaintenanceBanner(PPEventHandler callback)
		{
			ppFacade.Call("checkMaintenanceBanner", registerCallback(callback));
		}
		

		private static void openCustomerCenter(string category, PPEventHandler callback)
		{
			// Here the category precedes the callback key.
			ppFacade.Call("openCustomerCenter", category, registerCallback(callback));
		}

		private static void openTermsAndPolicy(PPEventHandler callback)
		{
			ppFacade.Call("openTermsAndPolicy", registerCallback(callback));
		}


		/// <summary>
		/// The four purchase wrappers call the same Java name and rely on differing argument lists,
		/// such as a bool isFirstPay versus a string userPayload, to select the Java overload.
		/// </summary>
		private static bool purchase(string storeInAppId, PPEventHandler callback)
		{
			ppFacade.Call("purchase", storeInAppId, registerCallback(callback));
			return true;
		}

		private static bool purchase(string storeInAppId, bool isFirstPay, PPEventHandler callback)
		{
			ppFacade.Call("purchase", storeInAppId, isFirstPay, registerCallback(callback));
			return true;
		}

		private static bool purchase(string storeInAppId, string userPayload, PPEventHandler callback)
		{
			ppFacade.Call("purchase", storeInAppId, userPayload, registerCallback(callback));
			return true;
		}

		private static bool purchase(string storeInAppId, bool isFirstPay, string userPayload, string ci, string ciIssueDate, PPEventHandler callback)
		{
			ppFacade.Call("purchase", storeInAppId, isFirstPay, userPayload, ci, ciIssueDate, registerCallback(callback));
			return true;
		}

		private static void setPurchaseProperties(string purchaseId, string properties)
		{
			/* not use on Android */
		}

		private static void finishPurchase(string payId, PPEventHandler callback)
		{
			ppFacade.Call("finishPurchase", payId, registerCallback(callback));
		}

		private static void finishPurchase(string purchaseId, string payId, PPEventHandler callback)
		{
			ppFacade.Call("finishPurchase", payId, registerCallback(callback));
		}

		private static void retryUnfinishedPurchase(PPEventHandler callback)
		{
			ppFacade.Call("retryUnfinishedPurchase", registerCallback(callback));
		}

		private static void restoreCompletedPurchases()
		{
			/* not use on Android */
		}

		private static void exportContacts(PPEventHandler callback)
		{
			ppFacade.Call("exportContacts", registerCallback(callback));
		}
		
		private static void request(string path, string jsonParam, string method, bool requireAccessToken, string extraInfo, PPEventHandler callback)
		{
			ppFacade.Call("request", path, jsonParam, method, requireAccessToken, extraInfo, registerCallback(callback));
		}

		private static void resetDevice()
		{
			ppFacade.Call("resetDevice");
		}

		private static void shareInvitation(bool isReview, PPEventHandler callback) 
		{
			ppFacade.Call("shareInvitation", isReview, registerCallback(callback));
		}

		private static void openFriendBlock(PPEventHandler callback)
		{
			ppFacade.Call("openFriendBlock", registerCallback(callback));
		}

		/// <summary>
		/// The profile type is sent as the enum member's name.
		/// </summary>
		private static void openProfile(Constants.ProfileType profileType, PPEventHandler callback)
		{
			ppFacade.Call("openProfile", profileType.ToString(), registerCallback(callback));
		}
		public void openProfileImage(bool isPermission, string noPermissionMessage, PPEventHandler callback)
		{
			ppFacade.Call("openProfileImage", isPermission, noPermissionMessage, registerCallback(callback));
		}

		private static void getProfile(Constants.ProfileType profileType, PPEventHandler callback)
		{
			ppFacade.Call("getProfile", profileType.ToString(), registerCallback(callback));
		}

		private static void setProfile(Constants.ProfileType profileType, string value, PPEventHandler callback)
		{
			/* not use on Android */
		}

		private static void getProfileAll(PPEventHandler callback)
		{
			ppFacade.Call("getProfileAll", registerCallback(callback));
		}

		private static void vibrateCancel()
		{
			ppFacade.Call("vibrateCancel");
		}

		private static void checkDeviceContacts(PPEventHandler callback)
		{
			ppFacade.Call("checkDeviceContacts", registerCallback(callback));
		}

		private static void openMergeToBribevelID(PPEventHandler callback)
		{
			ppFacade.Call("openMergeToBribevelID", registerCallback(callback));
		}

		/// <summary>
		/// Returns whatever bool the Java method reports; an exception in the Java call propagates
		/// to the caller.
		/// </summary>
		private static bool checkSMSEnable()
		{
			return ppFacade.Call<bool>("checkSMSEnable");
		}

		private static void openPersonCert(string eventCode, PPEventHandler callback)
		{
			ppFacade.Call("openPersonCert", registerCallback(callback), eventCode);
		}

		private static void openMemberApprovePurchase(PPEventHandler callback)
		{
			/* not use on Android */
		}

		/// <summary>
		/// Returns the Java string for the given key as received.
		/// </summary>
		private static string getInfoFromDevice(string itemKey)
		{
			return ppFacade.Call<string>("getInfoFromDevice", itemKey);
		}

		private static void setExternReferrer()
		{
			ppFacade.Call("setExternReferrer");
		}
		
		private static void setAdvertisePolicy(bool adTermsAgree, bool adNightAgree)
		{
			ppFacade.Call("setAdvertisePolicy", adTermsAgree, adNightAgree);
		}
		
		private static bool isAdvertiseTerm()
		{
			return ppFacade.Call<bool>("isAdvertiseTerm");
		}

		private static bool isAdvertiseNightTerm()
		{
			return ppFacade.Call<bool>("isAdvertiseNightTerm");
		}

		private static void unregisterAnonymousUser(PPEventHandler callback)
		{
			ppFacade.Call("unregisterAnonymousUser", registerCallback(callback));
		}

		private static void checkPublisherPolicy (PPEventHandler callback)
		{
			ppFacade.Call ("checkPublisherPolicy", registerCallback (callback));
		}

		private static void setPublisherPolicy (bool agree)
		{
			ppFacade.Call ("setPublisherPolicy", agree);
		}

		private static void setAgreeAllPolicy (bool agree)
		{
			ppFacade.Call ("setAgreeAllPolicy", agree);
		}

		/// <summary>
		/// Reads the push setting from Java before applying the advertising policy, so the terms
		/// flag follows whatever push state Java reports at that moment.
		/// </summary>
		private static void setAllPolicyWithPush ()
		{
			setAgreeAllPolicy (true);
			setAdvertisePolicy (isPushAllow(), false);
		}

		private static void checkImeiTerms(PPEventHandler callback)
		{
			ppFacade.Call("checkImeiTerms", registerCallback(callback));
		}

		private static void autoLogin(PPEventHandler callback)
		{
			ppFacade.Call("autoLogin", registerCallback(callback));
		}

		private static void autologinWithSNS(PPEventHandler callback)
		{
			ppFacade.Call("autologinWithSNS", registerCallback(callback));
		}

		private static void loginByGuest(PPEventHandler callback)
		{
			ppFacade.Call("loginByGuest", registerCallback(callback));
		}
		
		private static void loginByMemberChoice(long targetMemberId, PPEventHandler callback)
		{
			ppFacade.Call("loginByMemberChoice", registerCallback(callback), targetMemberId);
		}

		/// <summary>
		/// For the string "google", the GET_ACCOUNTS permission is checked first.
		/// </summary>
		private static void loginBySNS(string provider, PPEventHandler callback)
		{
			if (provider == "google" && !hasPermission(Constants.Android.Permission.GET_ACCOUNTS)) 
			{
				// Without that permission the handler fails at once with the permission-required
				// code; no GUID is registered and Java is not called. OnLogin was already set by
				// the public method.
				callback.Fail(Constants.RESPONSE_PERMISSION_REQUIRED);
				return;
			}; 

			ppFacade.Call("loginBySNS", registerCallback(callback), provider);
		}
	
		private static void loginByAccessToken(string accessToken, PPEventHandler callback)
		{
			ppFacade.Call("loginByAccessToken", registerCallback(callback), accessToken);
		}

		/// <summary>
		/// This overload sends the access token and performs no permission check.
		/// </summary>
		private static void loginBySNS(string provider, string accessToken, PPEventHandler callback)
		{
			ppFacade.Call("loginBySNS", registerCallback(callback), provider, accessToken);
		}

		private static void logoutWithSNS(PPEventHandler callback)
		{
			ppFacade.Call("logoutWithSNS", registerCallback(callback));
		}

		private static void unregisterBySNS(PPEventHandler callback)
		{
			ppFacade.Call("unregisterBySNS", registerCallback(callback));
		}

		private static void revokeBySNS (PPEventHandler callback)
		{
			ppFacade.Call ("revokeBySNS", registerCallback(callback));
		}

		private static bool isAvailableGuestLogin ()
		{
			return ppFacade.Call<bool> ("isAvailableGuestLogin");
		}
			

		private static bool isPushAllow ()
		{
			return ppFacade.Call<bool> ("isPushAllow");
		}
		
		private static void setPushAllow (bool allow)
		{
			ppFacade.Call ("setPushAllow", allow);
		}

		private static bool isLocalPushAllow ()
		{
			return ppFacade.Call<bool> ("isLocalPushAllow"); 
		}
		private static void setLocalPushAllow (bool allow)
		{
			ppFacade.Call ("setLocalPushAllow", allow);
		}
		private static void registerAlarm (int alarmId, long intervalTime, string jsonMessage)
		{
			ppFacade.Call ("registerAlarm", alarmId, intervalTime, jsonMessage);
		}
		private static void cancelAlarm (int alarmId)
		{
			ppFacade.Call ("cancelAlarm", alarmId);
		}

		private static string getPushClickInfo()
		{
			return ppFacade.Call<string>("getPushClickInfo");
		}

		private static void cancelNotification(string pushType)
		{
			ppFacade.Call("cancelNotification", pushType);
		}

		private static void getSubscribedToTopicPush(PPEventHandler callback)
		{
			ppFacade.Call("getSubscribedToTopicPush", registerCallback(callback));
		}

		private static void subscribeToTopicPush(string topic)
		{
			ppFacade.Call("subscribeToTopicPush", topic);
		}

		private static void unsubscribeFromTopicPush(string topic)
		{
			ppFacade.Call("unsubscribeFromTopicPush", topic);
		}

		private static void setBadgeCount (int count, long intervalTime)
		{
			ppFacade.Call ("setBadgeCount", count, intervalTime);
		}
		private static int getBadgeCount ()
		{
			return ppFacade.Call<int> ("getBadgeCount");
		}

		private static void logTrackingEvent(string category, string action)
		{
			ppFacade.Call("logTrackingEvent", category, action);
		}
			

		private static void certifyValidAccount(string eventCode, PPEventHandler callback)
		{
			ppFacade.Call("certifyValidAccount", eventCode, registerCallback(callback));
		}
		
		private static void getPushToken(PPEventHandler callback)
		{
			ppFacade.Call("getPushToken", registerCallback(callback));
		}

		/// <summary>
		/// Builds one ':'-joined string of full permission names. Example: members A and B become
		/// "android.permission.A:android.permission.B", and an empty array gives an empty string.
		/// </summary>
		private static void grantPermissions(Constants.Android.Permission[] permissions, bool required, string popupMessage, PPEventHandler callback)
		{	
			string[] tempPermissions = new string[permissions.Length]; // temporary
			for (int i=0; i<permissions.Length; i++) {
				tempPermissions[i] = PERMISSION_PREFIX + permissions[i].ToString();
			}
			ppFacade.Call("grantPermissions", registerCallback(callback), string.Join(":", tempPermissions), required, popupMessage);
		}

		/// <summary>
		/// Same name building as grantPermissions; only the list goes to Java, with no required
		/// flag or popup text.
		/// </summary>
		private static void checkPPPermissions(Constants.Android.Permission[] permissions, PPEventHandler callback)
		{
			string[] tempPermissions = new string[permissions.Length]; // temporary
			for (int i=0; i<permissions.Length; i++) {
				tempPermissions[i] = PERMISSION_PREFIX + permissions[i].ToString();
			}
			ppFacade.Call("checkPPPermissions", registerCallback(callback), string.Join(":", tempPermissions));
		}

		/// <summary>
		/// One Java call per permission; the enum member's name is appended to the prefix.
		/// </summary>
		private static bool hasPermission(Constants.Android.Permission permission)
		{
			return ppFacade.Call<bool>("hasPermission", PERMISSION_PREFIX + permission);
		}

		/// <summary>
		/// Collects the permissions hasPermission reports as not granted, making one Java call per
		/// entry.
		/// </summary>
		private static Constants.Android.Permission[] hasPermissions(Constants.Android.Permission[] permissions)
		{
			List<Constants.Android.Permission> list = new List<Constants.Android.Permission>();
			for (int i = 0; i < permissions.Length; i++) {
				if (!hasPermission(permissions[i])) {
					list.Add(permissions[i]);
				}
			}
			return list.ToArray ();
		}
		#endregion
	} // class PPPlugController_Android
} // namespace SelleDor.Unity
