/*
 * Collects SDK start-up options through chained setters and turns them into a keyed dictionary
 * that ToJSON hands to JSON.ToJson. The three required credentials come from the public
 * constructor. Each setter stores one value and returns the same builder, so calls chain in any
 * order and a later call overwrites an earlier one. Build decides what is sent: nullable flags and
 * strings are written only when set, while most enum options are always written as their integer
 * value.
 */
using System;
using System.Collections.Generic;

namespace SelleDor.Unity
{
	public sealed class PropertyBuilder
	{
		/// <summary>
		/// Required credentials; Build writes all three unconditionally, even when appKey or
		/// appSecret is null.
		/// </summary>
		private int appId;
		private string appKey;
		private string appSecret;
		/// <summary>
		/// Nullable flags: null means the setter was never called, and Build leaves the key out. An
		/// explicit false is still written.
		/// </summary>
		private bool? displaySdkVersion;
		private bool? requestTimeout;
		private bool? requireAgeVerification;
		private bool? enableCameraGalleryProfile;
		private bool? useMarketingNight;
		private bool? shareUdid;
		private bool? useAnalytics;
		/// <summary>
		/// Enum options have no unset state. When no setter runs they hold the enum's zero value,
		/// and Build still writes that for target server, log level, market and both Android
		/// orientations.
		/// </summary>
		private Constants.TargetServer targetServer;
		private Constants.LogLevel logLevel;
		private bool? useRetryUnfinishedPurchaseOnLogin;
		/// <summary>
		/// Optional strings are dropped by Build when null or empty, so passing "" has the same
		/// effect as never calling the setter.
		/// </summary>
		private string extraSessionInfo;
		private string externalPlatformSessionId;
		/// <summary>
		/// Left out of the output while it equals PlatformCode.NONE.
		/// </summary>
		private Constants.PlatformCode externalPlatformCode;
		private string externalAccessToken;
		private string externalNickname;
		private string externalProfileImgUrl;
		private bool? androidAllowVm;
		private string androidGcmSenderId;
		private Constants.Android.Market androidMarket;
		private string androidTstoreApplicationId;
		private string androidOllehApplicationId;
		private string androidOzApplicationId;
		private Constants.Android.ScreenOrientation androidScreenOrientation;
		private Constants.Android.ScreenOrientation androidCsboardOrientation;
        private bool? androidUseImei;
		private Constants.iOS.PurchaseVersion iosPurchaseVersion;
		private Constants.iOS.SupportedScreenOrientation iosScreenOrientation;
		private Constants.iOS.SupportedScreenOrientation iosCsboardOrientation;
		private string wsaAppVersion;

		/// <summary>
		/// Private, so a builder can only be made with the three credentials.
		/// </summary>
		private PropertyBuilder()
		{
		}

		public PropertyBuilder(int appId, string appKey, string appSecret)
		{
			this.appId = appId;
			this.appKey = appKey;
			this.appSecret = appSecret;
		}

		/// <summary>
		/// Every setter below follows this shape; e.g. new PropertyBuilder(7, key,
		/// secret).UseAnalytics(true).LogLevel(level) leaves one builder holding all of those
		/// values.
		/// </summary>
		public PropertyBuilder DisplaySdkVersion(bool displaySdkVersion)
		{
			this.displaySdkVersion = displaySdkVersion;
			return this;
		}
		
		public PropertyBuilder RequestTimeout(bool requestTimeout)
		{
			this.requestTimeout = requestTimeout;
			return this;
		}

		public PropertyBuilder RequireAgeVerification(bool requireAgeVerification)
		{
			this.requireAgeVerification = requireAgeVerification;
			return this;
		}

		public PropertyBuilder EnableCameraGalleryProfile(bool enableCameraGalleryProfile)
		{
			this.enableCameraGalleryProfile = enableCameraGalleryProfile;
			return this;
		}

		public PropertyBuilder UseMarketingNight(bool useMarketingNight)
		{
			this.useMarketingNight = useMarketingNight;
			return this;
		}

		public PropertyBuilder ShareUdid(bool shareUdid)
		{
			this.shareUdid = shareUdid;
			return this;
		}

		public PropertyBuilder UseAnalytics(bool useAnalytics)
		{
			this.useAnalytics = useAnalytics;
			return this;
		}

		public PropertyBuilder TargetServer(Constants.TargetServer targetServer)
		{
			this.targetServer = targetServer;
			return this;
		}

		public PropertyBuilder LogLevel(Constants.LogLevel logLevel)
		{
			this.logLevel = logLevel;
			return this;
		}

		public PropertyBuilder UseRetryUnfinishedPurchaseOnLogin(bool useRetryUnfinishedPurchaseOnLogin)
		{
			this.useRetryUnfinishedPurchaseOnLogin = useRetryUnfinishedPurchaseOnLogin;
			return this;
		}

		public PropertyBuilder ExtraSessionInfo(string extraSessionInfo)
		{
			this.extraSessionInfo = extraSessionInfo;
			return this;
		}

		public PropertyBuilder ExternalPlatformSessionId(string externalPlatformSessionId)
		{
			this.externalPlatformSessionId = externalPlatformSessionId;
			return this;
		}

		public PropertyBuilder ExternalPlatformCode(Constants.PlatformCode externalPlatformCode)
		{
			this.externalPlatformCode = externalPlatformCode;
			return this;
		}

		public PropertyBuilder ExternalAccessToken(string externalAccessToken)
		{
			this.externalAccessToken = externalAccessToken;
			return this;
		}

		public PropertyBuilder ExternalNickname(string externalNickname)
		{
			this.externalNickname = externalNickname;
			return this;
		}

		public PropertyBuilder ExternalProfileImgUrl(string externalProfileImgUrl)
		{
			this.externalProfileImgUrl = externalProfileImgUrl;
			return this;
		}

		public PropertyBuilder AndroidAllowVm(bool androidAllowVm)
		{
			this.androidAllowVm = androidAllowVm;
			return this;
		}

		public PropertyBuilder AndroidGcmSenderId(string androidGcmSenderId)
		{
			this.androidGcmSenderId = androidGcmSenderId;
			return this;
		}

		public PropertyBuilder AndroidMarket(Constants.Android.Market androidMarket)
		{
			this.androidMarket = androidMarket;
			return this;
		}

		public PropertyBuilder AndroidTstoreApplicationId(string androidTstoreApplicationId)
		{
			this.androidTstoreApplicationId = androidTstoreApplicationId;
			return this;
		}

		public PropertyBuilder AndroidOllehApplicationId(string androidOllehApplicationId)
		{
			this.androidOllehApplicationId = androidOllehApplicationId;
			return this;
		}

		public PropertyBuilder AndroidOzApplicationId(string androidOzApplicationId)
		{
			this.androidOzApplicationId = androidOzApplicationId;
			return this;
		}

		public PropertyBuilder AndroidScreenOrientation(Constants.Android.ScreenOrientation orientation)
		{
			this.androidScreenOrientation = orientation;
			return this;
		}

		public PropertyBuilder AndroidCsboardOrientation(Constants.Android.ScreenOrientation orientation)
		{
			this.androidCsboardOrientation = orientation;
			return this;
		}

		public PropertyBuilder AndroidUseImei(bool androidUseImei)
		{
			this.androidUseImei = androidUseImei;
			return this;
		}

		public PropertyBuilder iOSPurchaseVersion(Constants.iOS.PurchaseVersion purchaseVersion)
		{
			this.iosPurchaseVersion = purchaseVersion;
			return this;
		}

		public PropertyBuilder iOSScreenOrientation(Constants.iOS.SupportedScreenOrientation orientation)
		{
			this.iosScreenOrientation = orientation;
			return this;
		}

		public PropertyBuilder iOSCsboardOrientation(Constants.iOS.SupportedScreenOrientation orientation)
		{
			this.iosCsboardOrientation = orientation;
			return this;
		}

		public PropertyBuilder WsaAppVersion(string wsaAppVersion)
		{
			this.wsaAppVersion = wsaAppVersion;
			return this;
		}
		
		/// <summary>
		/// Reached only through ToJSON. Each key is added at most once, so Dictionary.Add never
		/// meets a duplicate. Key names differ from field names in places, e.g. androidAllowVm goes
		/// out as allow_vm and androidUseImei as use_imei. Trace: new PropertyBuilder(5, "k",
		/// "s").ShareUdid(false) yields nine keys: the three credentials, share_udid false, and
		/// target_server, log_level, android_target_market and both Android orientations, each with
		/// value 0.
		/// </summary>
		private IDictionary<string, object> Build()
		{
			var dict = new Dictionary<string,object> ();
			
			dict.Add("app_id", appId);
			dict.Add("app_key", appKey);
			dict.Add("app_secret", appSecret);

			// A bool? that has a value is boxed as a plain bool, so the serializer sees true or
			// false rather than a nullable wrapper.
			if (displaySdkVersion != null)
			    dict.Add ("display_sdk_version", displaySdkVersion);
			
			if (requestTimeout != null)
				dict.Add ("request_timeout", requestTimeout);

			if (requireAgeVerification != null)
				dict.Add ("require_age_verification", requireAgeVerification);

			if (enableCameraGalleryProfile != null)
				dict.Add ("enable_camera_gallery_profile", enableCameraGalleryProfile);
	
			if (useMarketingNight != null)
				dict.Add ("use_marketing_night", useMarketingNight);
		
			if (shareUdid != null)
				dict.Add ("share_udid", shareUdid);

			if (useAnalytics != null)
				dict.Add ("use_analytics", useAnalytics);

			// Written without any check as ints, so a builder made with only the constructor still
			// sends both keys with value 0.
			dict.Add ("target_server", (int)targetServer);
			dict.Add ("log_level", (int)logLevel);

			if (useRetryUnfinishedPurchaseOnLogin != null)
				dict.Add ("use_retry_unfinished_purchase_onlogin", useRetryUnfinishedPurchaseOnLogin);

			// IsNullOrEmpty rather than a null test, so an empty string is skipped as well.
			if (!String.IsNullOrEmpty(extraSessionInfo))
				dict.Add ("extra_session_info", extraSessionInfo);

			if (!String.IsNullOrEmpty(externalPlatformSessionId))
				dict.Add ("external_platform_session_id", externalPlatformSessionId);

			// Here NONE serves as the unset marker, unlike the other enum options, which are
			// always sent.
			if (externalPlatformCode != Constants.PlatformCode.NONE)
				dict.Add ("external_platform_code", (int)externalPlatformCode);

			if (!String.IsNullOrEmpty(externalAccessToken))
				dict.Add ("external_access_token", externalAccessToken);

			if (!String.IsNullOrEmpty(externalNickname))
				dict.Add ("external_nickname", externalNickname);

			if (!String.IsNullOrEmpty(externalProfileImgUrl))
				dict.Add ("external_profile_img_url", externalProfileImgUrl);

			if (androidAllowVm != null)
				dict.Add ("allow_vm", androidAllowVm);

			if (!String.IsNullOrEmpty(androidGcmSenderId))
				dict.Add ("android_gcm_sender_id", androidGcmSenderId);

			// The market is always sent, unlike the store-specific application IDs that follow it.
			dict.Add ("android_target_market", (int)androidMarket);

			if (!String.IsNullOrEmpty(androidTstoreApplicationId))
				dict.Add ("android_tstore_application_id", androidTstoreApplicationId);

			if (!String.IsNullOrEmpty(androidOllehApplicationId))
				dict.Add ("android_olleh_application_id", androidOllehApplicationId);

			if (!String.IsNullOrEmpty(androidOzApplicationId))
				dict.Add ("android_oz_application_id", androidOzApplicationId);

			// Both Android orientations are sent every time, as ints.
			dict.Add ("android_screen_orientation", (int)androidScreenOrientation);

			dict.Add ("android_csboard_orientation", (int)androidCsboardOrientation);

			if (androidUseImei != null)
				dict.Add ("use_imei", androidUseImei);
			
			return dict;
		}

		/// <summary>
		/// The only public way to get output. The dictionary is rebuilt on each call, so a setter
		/// called after one ToJSON shows up in the next.
		/// </summary>
		public string ToJSON()
		{
			return JSON.ToJson(Build());
		}
	}
}
