// Stand-in for the device side of the sign-in and purchase SDK, the Java class
// com.selledor.unity3d.PPFacadeDirect that PPPlugController reaches through AndroidJavaObject.
// It is not a sign-in or billing service: a login answers with the member given in
// SignInSettings, and every purchase answers unpaid (a test alone may turn on paid answers,
// through TestPurchasesPaid). Answers go back as the SDK sends them, through
// UnitySendMessage("SelleDor", "OnEvent", key|method|json). Screens of the SDK (customer centre,
// terms, banners, profile editors) are not drawn: they are printed and answer at once.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Platform
{
    public sealed class PPFacadeDirect
    {
        public const string JavaClassName = "com.selledor.unity3d.PPFacadeDirect";

        // The object and method that receive the SDK's answers (PPPlugController).
        private const string ReceiverObject = "SelleDor";
        private const string ReceiverMethod = "OnEvent";

        // Response codes of the SDK (Constants.ResponseCode on the game side).
        private const int ResponseSuccess = 0;
        private const int ResponseLogicFail = 300;
        private const int ResponseMarketFail = 400;
        private const int ResponseUserCancel = 500;

        // The SDK's error code for a payment that was not completed (API_ERR_PAY_NEED_VERIFY).
        private const int ErrorPayNotCompleted = 20022;

        /// <summary>
        /// False unless a test sets it: then a purchase answers paid, with a made-up receipt. The
        /// program itself never sets it.
        /// </summary>
        public static bool TestPurchasesPaid { get; set; }

        private readonly SignInSettings settings;
        private string properties = string.Empty;
        private bool loggedIn;
        private bool pushAllow = true;
        private bool advertiseTerm = true;
        private bool advertiseNightTerm;

        public PPFacadeDirect(SignInSettings settings)
        {
            this.settings = settings ?? new SignInSettings();
        }

        /// <summary>The properties JSON last given by setProperties (for tests).</summary>
        public string Properties
        {
            get { return properties; }
        }

        public bool LoggedIn
        {
            get { return loggedIn; }
        }

        #region set-up
        public void initialize(object activity)
        {
        }

        public void setProperties(string json)
        {
            properties = json ?? string.Empty;
        }
        #endregion

        #region login
        public void login(string key)
        {
            loggedIn = true;
            Answer(key, "onLogin", ResponseSuccess, LoginValue());
        }

        public void logout(string key)
        {
            loggedIn = false;
            Answer(key, "onLogout", ResponseSuccess, null);
        }

        private Dictionary<string, object> LoginValue()
        {
            return new Dictionary<string, object>
            {
                { "access_token", settings.AccessToken },
                { "person_cert", new Dictionary<string, object> { { "ci_yn", "N" } } },
                { "member", MemberValue() },
                { "newbie", settings.Newbie },
            };
        }

        private Dictionary<string, object> MemberValue()
        {
            return new Dictionary<string, object>
            {
                { "member_id", settings.Gsn },
                { "bribevel_usn", settings.UserId.ToString() },
                { "nickname", settings.Nickname },
                { "email", settings.Email },
                { "profile_img_url", settings.ProfileImageUrl },
            };
        }
        #endregion

        #region checks before login: nothing to stop it here
        public void checkMaintenanceBanner(string key)
        {
            Answer(key, "onCheckMaintenanceBanner", ResponseSuccess, null);
        }

        public void openPromotionBanner(string key, string payload)
        {
            Answer(key, "onOpenPromotionBanner", ResponseSuccess, null);
        }

        public void checkPPPermissions(string key, string permissions)
        {
            Answer(key, "onCheckPPPermissions", ResponseSuccess, null);
        }

        public void grantPermissions(string key, string permissions, bool required, string popupMessage)
        {
            Answer(key, "onGrantPermissions", ResponseSuccess, null);
        }

        public bool hasPermission(string permission)
        {
            return true;
        }

        public void checkImeiTerms(string key)
        {
            Answer(key, "onCheckImeiTerms", ResponseSuccess, null);
        }
        #endregion

        #region purchase: unpaid
        public void purchase(string storeInAppId, string key)
        {
            AnswerPurchase(key, storeInAppId, string.Empty);
        }

        public void purchase(string storeInAppId, bool isFirstPay, string key)
        {
            AnswerPurchase(key, storeInAppId, string.Empty);
        }

        public void purchase(string storeInAppId, string userPayload, string key)
        {
            AnswerPurchase(key, storeInAppId, userPayload);
        }

        public void purchase(string storeInAppId, bool isFirstPay, string userPayload, string ci, string ciIssueDate, string key)
        {
            AnswerPurchase(key, storeInAppId, userPayload);
        }

        private void AnswerPurchase(string key, string storeInAppId, string userPayload)
        {
            if (!TestPurchasesPaid)
            {
                Answer(key, "onPurchaseFail", ResponseMarketFail, new Dictionary<string, object>
                {
                    { "result_code", ErrorPayNotCompleted },
                    { "error_message", "PAY_NOT_COMPLETED" },
                    { "product_id", storeInAppId },
                });
                return;
            }

            string receipt = Guid.NewGuid().ToString("N");
            Answer(key, "onPurchase", ResponseSuccess, new Dictionary<string, object>
            {
                { "product_id", storeInAppId },
                { "purchase_token", "test-" + receipt },
                { "developer_payload", userPayload ?? string.Empty },
                { "transaction_id", "test-" + receipt },
            });
        }

        public void finishPurchase(string payId, string key)
        {
            Answer(key, "onFinishPurchase", ResponseSuccess, null);
        }
        #endregion

        #region profile
        public void getProfile(string profileType, string key)
        {
            Dictionary<string, object> all = ProfileValue();
            object value;
            if (profileType != null && all.TryGetValue(profileType, out value))
                Answer(key, "onGetProfile", ResponseSuccess, new Dictionary<string, object> { { profileType, value } });
            else
                Answer(key, "onGetProfileFail", ResponseLogicFail, Error("UNKNOWN_PROFILE_TYPE"));
        }

        public void getProfileAll(string key)
        {
            Answer(key, "onGetProfileAll", ResponseSuccess, ProfileValue());
        }

        private Dictionary<string, object> ProfileValue()
        {
            return new Dictionary<string, object>
            {
                { "nickname", settings.Nickname },
                { "gender", string.Empty },
                { "image", settings.ProfileImageUrl },
                { "area", string.Empty },
            };
        }

        /// <summary>The SDK's profile editor: there is no editor here, so it answers cancelled.</summary>
        public void openProfile(string profileType, string key)
        {
            Debug.Log("PPFacadeDirect: profile editor (" + profileType + ") is not available");
            Answer(key, "onOpenProfileFail", ResponseUserCancel, Error("USER_CANCEL"));
        }

        /// <summary>The SDK's photo picker: there is none here, so it answers cancelled.</summary>
        public void openProfileImage(bool isPermission, string noPermissionMessage, string key)
        {
            Debug.Log("PPFacadeDirect: profile photo picker is not available");
            Answer(key, "onOpenProfileImageFail", ResponseUserCancel, Error("USER_CANCEL"));
        }

        /// <summary>The SDK's dashboard, closed again without logging out.</summary>
        public void openDashboard(string key)
        {
            Debug.Log("PPFacadeDirect: dashboard");
            Answer(key, "onOpenDashboard", ResponseSuccess, new Dictionary<string, object> { { "logout", false } });
        }

        /// <summary>Identity certification is a service of its own: not available here.</summary>
        public void openPersonCert(string key, string eventCode)
        {
            Answer(key, "onOpenPersonCertFail", ResponseLogicFail, Error("PERSON_CERT_NOT_AVAILABLE"));
        }
        #endregion

        #region SDK screens
        public void openCustomerCenter(string category, string key)
        {
            Debug.Log("PPFacadeDirect: customer centre " + category);
            Answer(key, "onOpenCustomerCenter", ResponseSuccess, null);
        }

        public void openTermsAndPolicy(string key)
        {
            Debug.Log("PPFacadeDirect: terms and policy");
            Answer(key, "onOpenTermsAndPolicy", ResponseSuccess, null);
        }
        #endregion

        #region device, push and tracking
        public string getInfoFromDevice(string itemKey)
        {
            if (itemKey == "udid")
                return string.IsNullOrEmpty(settings.Udid) ? SystemInfo.deviceUniqueIdentifier : settings.Udid;
            return string.Empty;
        }

        public bool isPushAllow()
        {
            return pushAllow;
        }

        public void setPushAllow(bool allow)
        {
            pushAllow = allow;
        }

        public bool isAdvertiseTerm()
        {
            return advertiseTerm;
        }

        public bool isAdvertiseNightTerm()
        {
            return advertiseNightTerm;
        }

        public void setAdvertisePolicy(bool adTermsAgree, bool adNightAgree)
        {
            advertiseTerm = adTermsAgree;
            advertiseNightTerm = adNightAgree;
        }

        /// <summary>No notification was ever shown here, so none was clicked.</summary>
        public string getPushClickInfo()
        {
            return string.Empty;
        }

        public void cancelNotification(string pushType)
        {
        }

        /// <summary>Sending a push to other members needs the push service: not available here.</summary>
        public void pushPublish(string key, string[] memberIds, string message)
        {
            Answer(key, "onPushPublishFail", ResponseLogicFail, Error("PUSH_NOT_AVAILABLE"));
        }

        public void logTrackingEvent(string category, string action)
        {
            Debug.Log("PPFacadeDirect: tracking " + category + " " + action);
        }
        #endregion

        private static Dictionary<string, object> Error(string message)
        {
            return new Dictionary<string, object> { { "error_message", message } };
        }

        /// <summary>
        /// Sends {"response_code":code,"value":value} to PPPlugController.OnEvent, for the request
        /// registered under key.
        /// </summary>
        private static void Answer(string key, string method, int responseCode, Dictionary<string, object> value)
        {
            Dictionary<string, object> message = new Dictionary<string, object> { { "response_code", responseCode } };
            if (value != null)
                message.Add("value", value);
            string json = JsonSerializer.Serialize(message);
            EngineHost.UnitySendMessage(ReceiverObject, ReceiverMethod, (key ?? string.Empty) + "|" + method + "|" + json);
        }
    }
}
