/*
 * Holds SDK configuration in a ScriptableObject, split into nested serializable groups per service
 * and platform, and exposes it only through static properties over one lazily loaded instance. The
 * first static access loads the asset named SelleDorSettings from Resources, or creates an
 * in-memory object with the field defaults if none is found. Group properties swap whole groups
 * directly. The per-field properties route writes through updateProperty, which assigns only on a
 * real change and then calls DirtyEditor. IsValid checks the loaded values, and GetBaseUrl maps
 * the chosen server to a base address.
 */
using System;
using UnityEngine;

namespace SelleDor.Unity
{
	[Serializable]
	public class SelleDorSettings : ScriptableObject
	{
		private const string SelleDorSettingsAssetName = "SelleDorSettings";
		private const string SelleDorSettingsPath = "SelleDorSDK/Resources";
		private const string SelleDorSettingsAssetExtension = ".asset";

		/// <summary>
		/// Group objects. The per-field properties dereference them, so a group set to null through
		/// its group property makes those properties throw NullReferenceException.
		/// </summary>
		[SerializeField] private SelleDor selleDor;

		[SerializeField] private Google google;

		[SerializeField] private Facebook facebook;

		[SerializeField] private Naver naver;

		[SerializeField] private Kakao kakao;

		[SerializeField] private Push push;

		[SerializeField] private Android android;

		[SerializeField] private iOS ios;

		[SerializeField] private WSA wsa;

		[SerializeField] private Windows windows;

		[SerializeField] private Constants.TargetServer targetServer;

		[SerializeField] private Constants.LogLevel logLevel;

		/// <summary>
		/// Cached singleton; stays null until the first read of Instance.
		/// </summary>
		private static SelleDorSettings instance;

		#region Properties
		/// <summary>
		/// Group accessors assign directly, bypassing updateProperty and DirtyEditor.
		/// </summary>
		public static SelleDor SelleDorProperty
		{
			get { return Instance.selleDor; } 
			set { Instance.selleDor = value; }
		}

		public static Google GoogleProperty
		{
			get { return Instance.google; } 
			set { Instance.google = value; }
		}

		public static Facebook FacebookProperty
		{
			get { return Instance.facebook; } 
			set { Instance.facebook = value; }
		}

		public static Naver NaverProperty
		{
			get { return Instance.naver; } 
			set { Instance.naver = value; }
		}

		public static Kakao KakaoProperty
		{
			get { return Instance.kakao; } 
			set { Instance.kakao = value; }
		}

		public static Push PushProperty
		{
			get { return Instance.push; } 
			set { Instance.push = value; }
		}

		public static Android AndroidProperty
		{
			get { return Instance.android; } 
			set { Instance.android = value; }
		}

		public static iOS iOSProperty
		{
			get { return Instance.ios; } 
			set { Instance.ios = value; }
		}

		public static WSA WSAProperty
		{
			get { return Instance.wsa; } 
			set { Instance.wsa = value; }
		}

		public static Windows WindowsProperty
		{
			get { return Instance.windows; } 
			set { Instance.windows = value; }
		}

		/// <summary>
		/// Goes through updateProperty, so setting the value it already holds does nothing.
		/// </summary>
		public static Constants.TargetServer TargetServer
		{
			get { return Instance.targetServer; }
			set { updateProperty(ref Instance.targetServer, value); }
		}

		public static Constants.LogLevel LogLevel
		{
			get { return Instance.logLevel; }
			set { updateProperty(ref Instance.logLevel, value); }
		}

		/* suger */
		public static int BribevelAppId
		{
			get { return Instance.selleDor.appId; }
			set { updateProperty(ref Instance.selleDor.appId, value); }
		}

		public static string BribevelAppKey
		{
			get { return Instance.selleDor.appKey; }
			set { updateProperty(ref Instance.selleDor.appKey, value); }
		}

		public static string BribevelAppSecret
		{
			get { return Instance.selleDor.appSecret; }
			set { updateProperty(ref Instance.selleDor.appSecret, value); }
		}

		public static bool SupportGoogle
		{
			get { return Instance.google.support; }
			set { updateProperty(ref Instance.google.support, value); }
		}

		public static string GoogleClientId
		{
			get { return Instance.google.clientId; }
			set { updateProperty(ref Instance.google.clientId, value); }
		}

		public static string GoogleIosClientId
		{
			get { return Instance.google.iosClientId; }
			set { updateProperty(ref Instance.google.iosClientId, value); }
		}

		public static bool SupportFacebook
		{
			get { return Instance.facebook.support; }
			set { updateProperty(ref Instance.facebook.support, value); }
		}

		public static string FacebookAppId
		{
			get { return Instance.facebook.appId; }
			set { updateProperty(ref Instance.facebook.appId, value); }
		}

		public static bool SupportNaver
		{
			get { return Instance.naver.support; }
			set { updateProperty(ref Instance.naver.support, value); }
		}

		public static string NaverAppId
		{
			get { return Instance.naver.appId; }
			set { updateProperty(ref Instance.naver.appId, value); }
		}

		public static string NaverAppName
		{
			get { return Instance.naver.appName; }
			set { updateProperty(ref Instance.naver.appName, value); }
		}

		public static string NaverAppSecret
		{
			get { return Instance.naver.appSecret; }
			set { updateProperty(ref Instance.naver.appSecret, value); }
		}

		public static string NaverAppCallbackIntent
		{
			get { return Instance.naver.appCallbackIntent; }
			set { updateProperty(ref Instance.naver.appCallbackIntent, value); }
		}

		public static bool SupportKakao
		{
			get { return Instance.kakao.support; }
			set { updateProperty(ref Instance.kakao.support, value); }
		}

		public static string KakaoAppKey
		{
			get { return Instance.kakao.appKey; }
			set { updateProperty(ref Instance.kakao.appKey, value); }
		}

		public static string FirebaseAppId
		{
			get { return Instance.push.firebaseAppId; }
			set { updateProperty(ref Instance.push.firebaseAppId, value); }
		}

		public static string FirebaseSenderId
		{
			get { return Instance.push.firebaseSenderId; }
			set { updateProperty(ref Instance.push.firebaseSenderId, value); }
		}

		public static Constants.Android.Market AndroidMarket
		{
			get { return Instance.android.market; }
			set { updateProperty(ref Instance.android.market, value); }
		}

		public static Constants.Android.ScreenOrientation AndroidScreenOrientation
		{
			get { return Instance.android.screenOrientation; }
			set { updateProperty(ref Instance.android.screenOrientation, value); }
		}

		public static Constants.Android.ScreenOrientation AndroidCSBoardOrientation
		{
			get { return Instance.android.csboardOrientation; }
			set { updateProperty(ref Instance.android.csboardOrientation, value); }
		}

		public static Constants.iOS.SupportedScreenOrientation iOSScreenOrientation
		{
			get { return Instance.ios.screenOrientation; }
			set { updateProperty(ref Instance.ios.screenOrientation, value); }
		}

		public static Constants.iOS.SupportedScreenOrientation iOSCSBoardOrientation
		{
			get { return Instance.ios.csboardOrientation; }
			set { updateProperty(ref Instance.ios.csboardOrientation, value); }
		}

		public static Constants.iOS.PurchaseVersion iOSPurchaseVersion
		{
			get { return Instance.ios.purchaseVersion; }
			set { updateProperty(ref Instance.ios.purchaseVersion, value); }
		}

		public static string WsaAppVersion
		{
			get { return Instance.wsa.appVersion; }
			set { updateProperty(ref Instance.wsa.appVersion, value); }
		}

		public static int WindowsBrowserHeight
		{
			get { return Instance.windows.browserHeight; }
			set { updateProperty(ref Instance.windows.browserHeight, value); }
		}

		public static int WindowsBrowserWidth
		{
			get { return Instance.windows.browserWidth; }
			set { updateProperty(ref Instance.windows.browserWidth, value); }
		}

		/// <summary>
		/// Writes only when the stored value is non-null and differs by Equals, then calls
		/// DirtyEditor. For int, bool and enum fields the null test always passes. For a string
		/// field, a field that currently holds null is never replaced here. Example: setting
		/// LogLevel to the level it already has neither assigns nor calls DirtyEditor.
		/// </summary>
		private static void updateProperty<T>(ref T property, T value)
		{
			if (property != null && !property.Equals(value))
			{
				property = value;
				DirtyEditor();
			}
		}

		#endregion

		/// <summary>
		/// Resources.Load looks the asset up by name only, so it must be named SelleDorSettings in
		/// a Resources folder. Nothing here saves the fallback object as an asset.
		/// </summary>
		private static SelleDorSettings Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Resources.Load(SelleDorSettingsAssetName, typeof(SelleDorSettings)) as SelleDorSettings;

					// If not found, autocreate the asset object.
					if (instance == null)
					{
						instance = CreateInstance<SelleDorSettings>();
					}
				}
				return instance;
			}
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, logging one error; e.g. an
		/// app id of 0 fails before the key is looked at. The credentials are always required, and
		/// the app id must be positive. Each login provider is checked only when its support flag
		/// is on.
		/// </summary>
		public static bool IsValid()
		{
			if (BribevelAppId <= 0)
			{
				Debug.LogError("You didn't specify a SelleDor App ID.");
				return false;
			}

			if (string.IsNullOrEmpty(BribevelAppKey))
			{
				Debug.LogError("You didn't specify a SelleDor App Key.");
				return false;
			}

			if (string.IsNullOrEmpty(BribevelAppSecret))
			{
				Debug.LogError("You didn't specify a SelleDor App Secret.");
				return false;
			}

			// The nested groups default these strings to string.Empty, so a supported provider
			// fails here until its value is filled in.
			if (SupportGoogle && string.IsNullOrEmpty(GoogleClientId))
			{
				Debug.LogError("You didn't specify a Google Client ID.");
                return false;
			}

			if (SupportFacebook && string.IsNullOrEmpty(FacebookAppId))
			{
				Debug.LogError("You didn't specify a Facebook App ID.");
                return false;
			}

			// Naver needs id, name and secret. The callback intent is not checked, and neither is
			// the Google iOS client ID above.
			if (SupportNaver)
			{
				if (string.IsNullOrEmpty(NaverAppId))
				{
					Debug.LogError("You didn't specify a Naver App ID.");
                    return false;
				}

				if (string.IsNullOrEmpty(NaverAppName))
				{
					Debug.LogError("You didn't specify a Naver App Name.");
                    return false;
				}

				if (string.IsNullOrEmpty(NaverAppSecret))
				{
					Debug.LogError("You didn't specify a Naver App Secret.");
                    return false;
				}
			}

			if (SupportKakao && string.IsNullOrEmpty(KakaoAppKey))
			{
				Debug.LogError("You didn't specify a Kakao App Key.");
                return false;
			}

			return true;
		}

		/// <summary>
		/// Reads the field directly. REAL is the only https address, and any value outside the four
		/// cases yields an empty string, which callers must handle.
		/// </summary>
		public static string GetBaseUrl()
		{
			switch (Instance.targetServer)
			{
			case Constants.TargetServer.DEV:
				return "http://dev.gameservice.example";
			case Constants.TargetServer.QA:
				return "http://qa.gameservice.example";
			case Constants.TargetServer.TQ:
				return "http://tq.gameservice.example";
			case Constants.TargetServer.REAL:
				return "https://gameservice.example";
			default:
				return string.Empty;
			}
		}

		/// <summary>
		/// Lets code that changed a group object directly reach the same hook that updateProperty
		/// calls after a change.
		/// </summary>
		public static void SettingsChanged()
		{
			DirtyEditor();
		}

		private static void DirtyEditor()
		{
		}

		/// <summary>
		/// String fields in these groups start as string.Empty rather than null, so
		/// updateProperty's null test passes for them from the start.
		/// </summary>
		[Serializable] 
		public class SelleDor
		{
			public int appId;
			public string appKey = string.Empty;
			public string appSecret = string.Empty;
		}

		[Serializable]
		public class Google
		{
			public bool support;
			public string clientId = string.Empty;
            public string iosClientId = string.Empty;
		}

		[Serializable]
		public class Facebook
		{
			public bool support;
            public string appId = string.Empty;
		}

		[Serializable]
		public class Naver
		{
			public bool support;
            public string appId = string.Empty;
            public string appName = string.Empty;
            public string appSecret = string.Empty;
            public string appCallbackIntent = string.Empty;
		}

		[Serializable]
		public class Kakao
		{
			public bool support;
			public string appKey = string.Empty;
		}

		[Serializable]
		public class Push
		{
            public string firebaseAppId = string.Empty;
            public string firebaseSenderId = string.Empty;
		}

		/// <summary>
		/// No initializers: each field starts at its enum's zero value.
		/// </summary>
		[Serializable]
		public class Android
		{
			public Constants.Android.Market market;
			public Constants.Android.ScreenOrientation screenOrientation;
			public Constants.Android.ScreenOrientation csboardOrientation;
		}


		/// <summary>
		/// Defaults to all orientations and purchase version V3 when nothing has been configured.
		/// </summary>
		[Serializable]
		public class iOS
		{
			public Constants.iOS.SupportedScreenOrientation screenOrientation =
				Constants.iOS.SupportedScreenOrientation.ALL;
			
			public Constants.iOS.SupportedScreenOrientation csboardOrientation =
			Constants.iOS.SupportedScreenOrientation.ALL;

			public Constants.iOS.PurchaseVersion purchaseVersion = Constants.iOS.PurchaseVersion.V3;
		}

		[Serializable]
		public class WSA
		{
			public string appVersion = string.Empty;
		}

		/// <summary>
		/// The default browser size is 480 wide by 640 high.
		/// </summary>
		[Serializable]
		public class Windows
		{
			public int browserHeight = 640;
			public int browserWidth = 480;
		}
	}
}
