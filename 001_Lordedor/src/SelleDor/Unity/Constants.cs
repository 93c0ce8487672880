/*
 * Gathers the shared constants for the Unity side of the SDK: enums for codes sent or received,
 * string keys for request parameters and configuration properties, callback names, and prebuilt
 * JSON response strings. Most members are compile-time constants or enums whose numbers come from
 * declaration order or explicit values. The RESPONSE_* strings are the exception: they are built
 * once, when the Constants type first initializes, by passing dictionaries to JSON.ToJson. Many
 * enums are turned into text through their member names or into numbers through their ordinals, so
 * renaming or reordering a member changes the value that is sent.
 */
using System.Collections.Generic;

namespace SelleDor.Unity
{
    /// <summary>
    /// Static container that cannot be instantiated. Its const members (this one, Params,
    /// Properties, Callbacks) are compiled into every caller, so changing their text needs those
    /// callers rebuilt. The static string fields further down are instead read at run time after
    /// type initialization.
    /// </summary>
    public static class Constants
    {
        // 유니티 오브젝트 이름, native에서 유니티 오브젝트 찾을 때 사용
        public const string SELLEDOR_OBJECT = "SelleDor";

        /// <summary>
        /// Implicit values: DEBUG is 0 and ERROR is 1, so a zero-initialized LogLevel reads as
        /// DEBUG.
        /// </summary>
        public enum LogLevel { DEBUG, ERROR }

        /// <summary>
        /// KR is 0, EN 1 and JP 2. LocalCd further down has different members and a different
        /// order, so casting between the two enums by number does not map matching regions.
        /// </summary>
        public enum Locale { KR, EN, JP }   // KOR, ENG, JPN 다국어

        /// <summary>
        /// Values are implicit ordinals in declaration order, starting at 0: TWT is 0, KAKAO is 8
        /// and TMONEY is 20, giving 21 members. Appending a member keeps the existing numbers, but
        /// inserting one shifts every later ordinal.
        /// </summary>
        public enum SnsCd   // 소셜 타입 코드 
        {
            TWT, FB, GOOGLE, WEIBO, KAIXIN, BRIBEVEL, RENREN, CONTACT, KAKAO, SHARE, GOLFZON, DAUM, NAVER, CASHSLIDE, ITEMBAY, BAND, MOBIRIX, GMARKET, BEATMUSIC, OKCASHBACK, TMONEY
        }
        
        /// <summary>
        /// IPHONE through WINDOWS are 0 to 5, in the same order as the first six members of
        /// DeviceCd. A numeric cast between the two therefore lands on the same name, except for
        /// DeviceCd.WINPC (6), which has no counterpart here.
        /// </summary>
        public enum PlatformCd  // 플랫폼 코드
        {
            IPHONE, IPAD, ANDROID, WEB, WP, WINDOWS
        }
        ////////////////////////////////////////////////////////////////////////////////////////////
        // 유니티용 추가 코드 ↓↓↓↓↓↓↓↓
        ////////////////////////////////////////////////////////////////////////////////////////////
        [System.FlagsAttribute]
        public enum SupportPlatform
        {
            /// <summary>
            /// Each member takes its own bit (1, 2, 4, 8, 16), so several can be combined. For
            /// example, PP_ANDROID | PP_IOS is 3, and because of the Flags attribute its ToString
            /// is "PP_ANDROID, PP_IOS". No member is 0, so an empty combination prints as "0".
            /// </summary>
            PP_ANDROID = 1 << 0,
            PP_IOS = 1 << 1,
            PP_WSA = 1 << 2,
            PP_WINDOWS = 1 << 3,
            PP_WEB = 1 << 4,
        }

        [System.FlagsAttribute]
        public enum SupportService
        {
            /// <summary>
            /// Uses the same one-bit-per-member scheme as SupportPlatform. PP_GOOGLE | PP_KAKAO is
            /// 1 + 8 = 9, and a test such as (value &amp; PP_KAKAO) != 0 picks out a single
            /// service.
            /// </summary>
            PP_GOOGLE = 1 << 0,
            PP_FACEBOOK = 1 << 1,
            PP_NAVER = 1 << 2,
            PP_KAKAO = 1 << 3,
            PP_BAND = 1 << 4,
        }

        public enum ViewKind    // 배너를 보여줄 화면
        {
            /// <summary>
            /// NONE is -1, not 0, so a field of this type that was never assigned holds 0 and reads
            /// as DASHBOARD_LEADERBOARD_ACHIEVEMENT, not NONE. Code that means "no view" has to set
            /// NONE explicitly.
            /// </summary>
            NONE = -1,
            DASHBOARD_LEADERBOARD_ACHIEVEMENT = 0,
            PROMOTION_BANNER = 1,
            INSPECTION_BANNER = 2,
            CUSTOMER_CENTER = 3,
            FRIEND_BLOCK = 4,
            PROFILE_CHANGE = 5
        }

        /// <summary>
        /// Every value is written out explicitly, so the numbers do not depend on source order, and
        /// the groups are not listed in ascending order. Casting an int that no member carries
        /// still succeeds but yields an unnamed value: (ErrorCode)122 has the ToString "122".
        /// </summary>
        public enum ErrorCode
        {
            API_OK = 0,
            API_ERR_AUTH_APP = 100,
            API_ERR_AUTH_SSN_NOT_AVAILABLE = 109,
            API_ERR_AUTH_MEMBER = 110,
            API_ERR_AUTH_ADULT = 111,
            API_ERR_AUTH_NEED_PASSWORD = 112,
            API_ERR_AUTH_NOT_ADULT = 113,
            API_ERR_AUTH_REGISTER_REQUIRE = 114,
            API_ERR_AUTH_EXCEED_SSN_LIMIT = 115,
            API_ERR_AUTH_ACCOUNT_MERGE_REQUIRE = 116,
            API_ERR_AUTH_SSN_PROVIDER_FAULT = 118,
            API_ERR_AUTH_SSN_PREVENTION = 119,
            API_ERR_AUTH_ACCESS_TOKEN = 120,
            API_ERR_REQUEST_VALIDATION = 121,
            API_ERR_GAME_MERGE_SUSPEND = 123, //병합이 정지되었습니다. 고객센터로 문의해주세요
            API_ERR_REGISTER_DUP_ACCOUNT = 140,
            API_ERR_REGISTER_DUP_EMAIL = 141,
            API_ERR_REQ_CASH_ACCOUNT_ALREADY_EXISTS = 151,
            API_ERR_REQ_CASH_NOT_EXISTS = 152,
            API_ERR_REQ_CASH_ONLY_CASH_AVALIABLE = 153,
            API_ERR_EXEC_CASH_CHANGE_FAILED = 154,
            API_ERR_REQ_CASH_NOT_ONLY_CASH_AVALIABLE = 155,
            API_ERR_EXEC_CASH_CANCEL_FAILED = 156,
            API_ERR_REQ_CASH_SHORTAGE = 157,
            API_ERR_REQ_CASH_NOT_EXIST_ACHIEVEMENT = 159,
            API_ERR_REQ_CASH_ACCOUNT_NOT_EXIST = 160,
            API_ERR_REQ_CASH_ALEADY_GIVEN_FOR_ACHIEVEMENT = 161,
            API_ERR_REQ_CASH_NOT_EXIST_ACHIEVEMENT_GIFT = 162,
            API_ERR_EXEC_CASH_ACHIEVEMENT_FAILED = 163,
            API_ERR_REQ_CASH_PRICE_LESS_THAN_ZERO = 164,
            API_ERR_EXEC_CASH_QUEST_FAILED = 165,

            API_ERR_REQ_DUP_QUEST = 181,
            API_ERR_REQ_DISABLED_QUEST = 182,
            API_ERR_REQ_DISABLED_TYPE_QUEST = 183,
            API_ERR_REQ_NOT_EXIST_QUEST = 184,

            API_ERR_REQ_WRONG = 200,
            API_ERR_REQ_DUP_EMAIL = 201,
            API_ERR_REQ_DUP_NICKNAME = 202,
            API_ERR_REQ_SNS_REGISTER = 203,
            API_ERR_REQ_SNS_MAPPING_FRIENDS = 204,
            API_ERR_REQ_ALREADY_FRIEND = 205,
            API_ERR_REQ_INVALID_NICKNAME = 206,
            API_ERR_REQ_SNS_DUP_POST = 208,

            API_ERR_REQ_DUP_ACHIEVEMENT = 211,
            API_ERR_REQ_DISABLED_ACHIEVEMENT = 212,
            API_ERR_REQ_NON_LOCK_ACHIEVEMENT = 213,

            API_ERR_PARTNER = 250,
            API_ERR_PARTNER_AUTHORITY = 251,

            API_ERR_INVALID_RECEIPT = 260,
            API_ERR_DUP_RECEIPT = 261,
            API_ERR_APPLE_SERVER = 262,
            API_ERR_APPLE_SOCKET = 263,
            API_ERR_ZERO_REMAINED = 264,

            /// <summary>
            /// The 2000 range sits here in source order, ahead of 300, 400 and 500 below. Only the
            /// assigned numbers matter, and Enum.GetValues returns members sorted by value, not in
            /// this order.
            /// </summary>
            API_ERR_MOBILE_SERVER = 2000,
            API_ERR_NOT_EXIST_PRODUCT = 2001,
            API_ERR_ALREADY_HAVE_PRODUCT = 2002,
            API_ERR_MOBILE_GAMEAUTH = 2003,
            API_ERR_MOBILE_PAY = 2004,
            API_ERR_MOBILE_BUY = 2005, //SKU(itemId, productId, productKey) 인증 실패
            API_ERR_TRANSACTION_NOT_EXIST = 2006, //view, consume, payload 다운로드 시 payload를 만들지 못함
            API_ERR_TRANSACTION_EXPIRED = 2007, //consume 시에 개인결제 결제 토큰이 10분이 지나서 만료됨

            API_ERR_NOT_EXIST_MEMBER_PAY_INFO = 3000,
            API_ERR_EXCEED_PAY_AMOUNT_APP = 3001,
            API_ERR_EXCEED_PAY_AMOUNT_PG = 3002,
            API_ERR_EXCEED_PAY_AMOUNT_MEMBER = 3003,

            /// <summary>
            /// These three are numerically between 264 and 2000, though they are written after the
            /// 3000 group.
            /// </summary>
            API_ERR_EXEC = 300,
            API_ERR_REQ_PATH = 400,
            API_ERR_DOWN_SVC = 500,

            //추가에러
            API_ERR_SLEEP_ACCOUNT = 11124,
            /// <summary>
            /// From here the codes move into five-digit ranges. Within a run, each base code is
            /// followed by narrower variants, as with the email codes 10100, 10101 and 10102 below.
            /// 12102 and 12106 stand apart from the 101xx runs they sit next to.
            /// </summary>
            API_ERR_UNREGISTER_ACCOUNT = 11125,
            API_ERR_SUSPENDED_ACCOUNT = 11126,
            API_ERR_EXTRA_PASSWORD_ACCOUNT = 11127,

            API_ERR_FRAUD_CHILD_ACCOUNT = 11132,
            API_ERR_FRAUD_ACCOUNT = 11133,
            API_ERR_BLOCK_GAME_ACCOUNT = 11136,

            API_ERR_REQ_RESTRICTED_EMAIL = 12102,
            API_ERR_REQ_ILLEGAL_EMAIL = 10100,
            API_ERR_REQ_ILLEGAL_EMAIL_MIN = 10101,
            API_ERR_REQ_ILLEGAL_EMAIL_MAX = 10102,

            API_ERR_WRONG_PASSWORD_COUNT_EXCEEDED = 11114,
            API_ERR_RESTRICTED_ABUSE_ACCOUNT = 11116,

            /// <summary>
            /// This run uses a base code of 10120 with variants 10121 to 10124, following the same
            /// layout as the email and nickname runs around it.
            /// </summary>
            API_ERR_REQ_ILLEGAL_PASSWORD = 10120,
            API_ERR_REQ_ILLEGAL_PASSWORD_MIN = 10121,
            API_ERR_REQ_ILLEGAL_PASSWORD_MAX = 10122,
            API_ERR_REQ_ILLEGAL_PASSWORD_NSEQUENCE = 10123,
            API_ERR_REQ_ILLEGAL_PASSWORD_NREPEAT = 10124,

            API_ERR_REQ_ILLEGAL_NICKNAME = 10140,
            API_ERR_REQ_ILLEGAL_NICKNAME_MIN = 10141,
            API_ERR_REQ_ILLEGAL_NICKNAME_MAX = 10142,
            API_ERR_REQ_ILLEGAL_NICKNAME_NNUM = 10143,
            API_ERR_REQ_ILLEGAL_NICKNAME_NNUMREPEAT = 10144,
            API_ERR_REQ_ILLEGAL_NICKNAME_NCONSONANT_VOWEL = 10145,

            API_ERR_NICKNAME_CHANGE_EXCEEDED =  12106,

            /// <summary>
            /// Payment-related codes start at 20000. Numbering continues in runs of ten: 20010s,
            /// 20020s and 20030 below.
            /// </summary>
            API_ERR_PAY_USER_CANCEL = 20000,
            API_ERR_PAY_GOOGLE_ITEM_UNAVAILABLE = 20001,
            API_ERR_PAY_GOOGLE_NOT_SUPPORTED = 20010,
            API_ERR_PAY_GOOGLE_DEVELOPER = 20011,
            API_ERR_PAY_GOOGLE_ITEM_NOT_OWNED = 20012,
            API_ERR_PAY_GOOGLE_ERROR = 20012,
            API_ERR_PAY_VERIFY = 20013,
            API_ERR_PAY_PPSVR_INTERNAL_ERROR = 20014,
            API_ERR_PAY_LIMIT_EXCEED = 20015,

            API_ERR_PAY_GOOGLEITEM_ALREADY_OWNED = 20020,  // 빌링 서버 소비 실패. 다시 시도해주세요
            API_ERR_PAY_GOOGLE_UNKNOWN = 20021,  // 구글 빌링 서버 소비 실패
            API_ERR_PAY_NEED_VERIFY = 20022,  // 결제가 완료되지 않았습니다.
            API_ERR_PAY_NOT_FIRST = 20023,  //최초결제가 아닙니다. (최초결제검증시 처리)
            API_ERR_NEED_PERSON_CERT = 20024,  //개인인증이 필요합니다.(개인결제검증시 처리)

            API_ERR_PAY_TSTORE_ERROR = 20030,  // TStore error

            API_ERR_CAMPAIGN = 21000,     // 이벤트 오류
            API_ERR_CONDITION = 21001,     // 이벤트 적용 조건이 아닙니다.

            /// <summary>
            /// 999 is written last but sorts numerically between API_ERR_DOWN_SVC (500) and
            /// API_ERR_MOBILE_SERVER (2000).
            /// </summary>
            API_ERR_UNKNOWN = 999 //알 수 없는 오류
        }
        
        /// <summary>
        /// Implicit ordinals: DEV 0, QA 1, REAL 2, TQ 3. A zero-initialized value therefore reads
        /// as DEV.
        /// </summary>
        public enum TargetServer
        {
            DEV,
            QA,
            REAL,
            TQ
        }
        
        /// <summary>
        /// All values are multiples of 100, and SUCCESS is 0, so an unassigned ResponseCode reads
        /// as SUCCESS. The RESPONSE_* strings below use these numbers as their response_code.
        /// </summary>
        public enum ResponseCode
        {
            SUCCESS = 0, //처리 성공
            TIMEOUT = 100, //HTTP 요청 타임아웃
            HTTP_STATUS_FAIL = 200, //HTTP 응답 값에 실패가 온경우
            LOGIC_FAIL = 300,  //코드이나 서버에서 리턴한 오류(result_value에 상세내용)	
            MARKET_FAIL = 400, //구글결제나 T스토어의 Response에 error가 있는 경우		
            USER_CANCEL = 500, //유저가 구매를 중지	
            UNKNOWN = 600,	//알 수 없는 에러
            PERMISSION_REQUIRED = 900, //Android Marshmallow(API Level 23) 이상에서 reqeustPermissions() 호출하여 권한 요청 해야하는 경우
        }
        
        /// <summary>
        /// Built when the Constants type initializes. Because the argument is a Dictionary,
        /// JSON.ToJson takes the IDictionary branch and serializes it with the MiniJSON
        /// Json.Serialize; Unity's JsonUtility does not serialize dictionaries. The result is an
        /// object holding only response_code 0, with no value object.
        /// </summary>
        public static string RESPONSE_SUCCESS = JSON.ToJson(new Dictionary<string, object>
        {
            {"response_code", (int)ResponseCode.SUCCESS}
        });

        /// <summary>
        /// The int cast puts the number 300 into response_code, while ToString supplies the member
        /// name. The nested value object therefore carries error_message "LOGIC_FAIL", and renaming
        /// that enum member changes the text.
        /// </summary>
        public static string RESPONSE_LOGIC_FAIL = JSON.ToJson(new Dictionary<string, object>
        {
            { "response_code", (int)ResponseCode.LOGIC_FAIL },
            { "value", new Dictionary<string, object>
                {
                    { "error_message", ResponseCode.LOGIC_FAIL.ToString() }
                }
            }
        });

        /// <summary>
        /// Same shape as RESPONSE_LOGIC_FAIL: response_code 100 and value.error_message "TIMEOUT".
        /// </summary>
        public static string RESPONSE_TIMEOUT = JSON.ToJson(new Dictionary<string, object>
        {
            { "response_code", (int)ResponseCode.TIMEOUT },
            { "value", new Dictionary<string, object>
                {
                    { "error_message", ResponseCode.TIMEOUT.ToString() }
                }
            }
        });

        /// <summary>
        /// Carries response_code 200. Its error_message is "HTTP_STATUS_FAIL", the full member
        /// name, not the shorter field name.
        /// </summary>
        public static string RESPONSE_HTTP_FAIL = JSON.ToJson(new Dictionary<string, object>
        {
            { "response_code", (int)ResponseCode.HTTP_STATUS_FAIL},
            { "value", new Dictionary<string, object>
                {
                    { "error_message", ResponseCode.HTTP_STATUS_FAIL.ToString() }
                }
            }
        });

        /// <summary>
        /// Carries response_code 500 with error_message "USER_CANCEL".
        /// </summary>
        public static string RESPONSE_USER_CANCEL = JSON.ToJson(new Dictionary<string, object>
        {
            { "response_code", (int)ResponseCode.USER_CANCEL},
            { "value", new Dictionary<string, object>
                {
                    { "error_message", ResponseCode.USER_CANCEL.ToString() }
                }
            }
        });

        /// <summary>
        /// Carries response_code 900 with error_message "PERMISSION_REQUIRED". Like the other
        /// RESPONSE_* fields it is a plain static field, computed once at type initialization, not
        /// a compile-time constant.
        /// </summary>
        public static string RESPONSE_PERMISSION_REQUIRED = JSON.ToJson(new Dictionary<string, object>
        {
            { "response_code", (int)ResponseCode.PERMISSION_REQUIRED},
            { "value", new Dictionary<string, object>
                {
                    { "error_message", ResponseCode.PERMISSION_REQUIRED.ToString() }
                }
            }
        });

        /// <summary>
        /// POST is 0 and GET is 1, so an unassigned HttpMethod reads as POST. ToString gives the
        /// uppercase names.
        /// </summary>
        public enum HttpMethod { POST, GET }

        /// <summary>
        /// Four members, KOR 0 to GLOBAL 3, separate from Locale above.
        /// </summary>
        public enum LocalCd
        {
            KOR, JPN, CHN, GLOBAL
        }

        /// <summary>
        /// Request parameter key texts. These are const, so each use is replaced by the literal
        /// when compiled. Keys are case- and spelling-sensitive strings, and several constants look
        /// alike but hold different text.
        /// </summary>
        public static class Params
        {
            #region request
            /// <summary>
            /// APP_ID, APP_KEY and APP_SECRET hold the same text as the matching Properties
            /// constants, but they are separate declarations: editing one does not change the
            /// other.
            /// </summary>
            public const string APP_ID = "app_id";
            public const string APP_KEY = "app_key";
            public const string APP_SECRET = "app_secret";
            public const string APP_VERSION = "app_ver";
            public const string UDID = "udid";
            public const string DEVICE_CD = "device_cd";
            public const string LOCAL_CD = "local_cd";
            public const string SNS_CD = "sns_cd";
            public const string EMAIL = "email";
            public const string PASSWORD = "passwd";
            public const string ACCESS_TOKEN = "access_token";
            public const string CHECK_TOKEN = "check_token";
            public const string OS_VERSION = "os_ver";
            public const string LOCALE = "locale";
            public const string JAILBREAK_YN = "jailbreak_yn";
            public const string EXTRA_INFO = "extra_info";
            public const string DEVICE_TOKEN = "device_token";
            public const string INAPP_ID = "inapp_id";
            public const string CHECK_FIRST_YN = "check_first_yn";
            public const string RECEIPT = "receipt";
            public const string PRODUCT_ID = "product_id";
            public const string PAY_ID = "pay_id";
            public const string EXTERN_USER_SRL = "extern_user_srl";
            public const string EXTERN_NICKNAME = "extern_nickname";
            public const string EXTERN_PROFILE_IMG_URL = "extern_profile_img_url";
            public const string EXTERN_ACCESS_TOKEN = "extern_access_token";
            public const string EXTERN_ACCESS_TOKEN_SECRET = "extern_access_token_secret";
            public const string MEMBER_ID = "member_id";
            /// <summary>
            /// MEMBERIDS is "memberIds" and MEMBER_IDS is "member_ids". These are two distinct
            /// keys, and substituting one for the other sends a different parameter name.
            /// </summary>
            public const string MEMBERIDS = "memberIds";
            public const string MEMBER_IDS = "member_ids";
            public const string ALLOW = "allow";
            public const string MESSAGE = "message";
            public const string NICKNAME = "nickname";
            public const string PROFILE_IMG_URL = "profile_img_url";
            public const string PHONE_NUMBER = "phone_number";
            public const string CODE = "code";
            public const string USE = "use";
            public const string APP_FRIEND_ONLY = "app_friend_only";
            public const string PP_FRIEND_ONLY = "pp_friend_only";
            public const string SCORE = "score";
            public const string ITEM_TITLE = "item_title";
            public const string START = "start";
            public const string SIZE = "size";
            public const string NEW_FRIEND = "new_friend";
            public const string PROVIDER = "provider";
            public const string PROVIDER_CLIENT_ID = "provider_client_id";
            public const string PROVIDER_USER_SRL = "provider_user_srl";
            public const string PROVIDER_ACCESS_TOKEN = "provider_access_token";
            public const string PROVIDER_REFRESH_TOKEN = "provider_refresh_token";
            public const string CI = "ci";
            public const string CI_ISSUE_DATE = "ci_issue_date";

            public const string AD_YN = "ad_yn";
            public const string AD_NIGHT_YN = "ad_night_yn";

            public const string MEMBER_CI = "member_ci";
            public const string CHOSEN_MEMBER_ID = "chosen_member_id";
            public const string MOB_SVC_YN = "mob_svc_yn";
            public const string PRIVACY_YN = "privacy_yn";
            public const string OFFLINE = "offline";
            public const string IS_FORCE = "is_force";
            public const string GENDER = "gender";
            public const string DISTRICT_SRL = "district_srl";
            public const string COUNTY_SRL = "county_srl";
            public const string DEPTH = "depth";
            public const string AGREE_MARKETING_YN = "agree_marketing_yn";
            public const string AGREE_MOBILE_SERVICE_YN = "agree_mobile_service_yn";
            public const string AGREE_BRIBEVEL_YN = "agree_bribevel_yn";
            public const string AGREE_PRIVACY_YN = "agree_privacy_yn";
            public const string TOKEN = "token";
            public const string PACKAGE_LIST = "package_list";
            public const string IMEI = "imei";
            public const string OPTION1 = "option1";
            public const string OPTION2 = "option2";
            public const string OPTION3 = "option3";
            public const string OPTION4 = "option4";
            public const string OPTION5 = "option5";
            public const string CAPTCHA = "captcha";
            public const string FEELING = "feeling";
            public const string ACCOUNT_SRL = "account_srl";
            public const string MERGE_YN = "merge_yn";
            public const string VERSION = "version";
            public const string PLATFORM_CD = "platform_cd";
            public const string AD_TERMS_AGREE_YN = "ad_terms_agree_yn";
            public const string AD_NIGHT_AGREE_YN = "ad_night_agree_yn";

            //kakao.talk.plus
            public const string APPID = "appId";
            /// <summary>
            /// The keys from APPID on are camelCase, so APPID ("appId") differs from APP_ID
            /// ("app_id") above.
            /// </summary>
            public const string STOREID = "storeId";
            public const string TID = "tid";
            public const string USERPAYLOAD = "userPayload";
            public const string SIGNEDDATA = "signedData";
            public const string DATA = "data";
            public const string GAMEAUTH = "gameAuth";
            
			public const string REFERRER = "referrer";
			public const string DEVICE_ID = "device_id";
			public const string IS_REVIEW = "is_review";
			public const string REWARD_ONLY = "reward_only";
			public const string REWARD_ID = "reward_id";
			public const string SNS_USER_SRL = "sns_user_srl";
            public const string BLOCK = "block";
            public const string USE_YN = "use_yn";
            public const string DELETE_PP = "delete_pp";
            public const string DELETE_CONTACT = "delete_contact";
            public const string URL = "url";

            //facebook appevent params
            public const string TRACKINGID = "tracking_id";
            public const string CATEGORY = "category";
            public const string ACTION = "action";
            #endregion
        }

        /// <summary>
        /// Members are lowercase, so ToString yields "gcm", "apns" or "wns" directly; gcm is 0.
        /// </summary>
        public enum Push
        {
            gcm, apns, wns
        }

        /// <summary>
        /// Configuration property keys, kept apart from the request parameter keys in Params even
        /// where the texts coincide.
        /// </summary>
        public static class Properties
        {
            public const string APP_ID = "app_id";
            public const string APP_KEY = "app_key";
            public const string APP_SECRET = "app_secret";
            public const string DISPLAY_SDK_VERSION = "display_sdk_version";
            public const string REQUEST_TIMEOUT = "request_timeout";
            public const string REQUIRE_AGE_VERIFICATION = "require_age_verification";
            public const string ENABLE_CAMERA_GALLERY_PROFILE = "enable_camera_gallery_profile";
            /// <summary>
            /// The key text here drops the android_ prefix that the constant name carries, as does
            /// ANDROID_USE_IMEI ("use_imei"). Look these up by value, not by the name pattern.
            /// </summary>
            public const string ANDROID_ALLOW_VM = "allow_vm";
            public const string USE_MARKETING_NIGHT = "use_marketing_night";
            public const string SHARE_UDID = "share_udid";
            public const string USE_ANALYTICS = "use_analytics";
            public const string LOG_LEVEL = "log_level";
            public const string TARGET_SERVER = "target_server";
            public const string USE_RETRY_UNFINISHED_PURCHASE_ONLOGIN = "use_retry_unfinished_purchase_onlogin";
            public const string EXTRA_SESSION_INFO = "extra_session_info";
            public const string EXTERNAL_PLATFORM_SESSION_ID = "external_platform_session_id";
            public const string EXTERNAL_PLATFORM_CODE = "external_platform_code";
            public const string EXTERNAL_ACCESS_TOKEN = "external_access_token";
            public const string EXTERNAL_NICKNAME = "external_nickname";
            public const string EXTERNAL_PROFILE_IMG_URL = "external_profile_img_url";
            public const string ANDROID_SCREEN_ORIENTATION = "android_screen_orientation";
            public const string ANDROID_CSBOARD_ORIENTATION = "android_csboard_orientation";
            public const string ANDROID_GCM_SENDER_ID = "android_gcm_sender_id";
            public const string ANDROID_TARGET_COUNTRY = "android_target_country";
            public const string ANDROID_TARGET_MARKET = "android_target_market";
            public const string ANDROID_TSTORE_APPLICATION_ID = "android_tstore_application_id";
            public const string ANDROID_OLLEH_APPLICATION_ID = "android_olleh_application_id";
            public const string ANDROID_OZ_APPLICATION_ID = "android_oz_application_id";
            public const string ANDROID_CHECK_CRACK_TOOLS = "android_check_crack_tools";
            public const string ANDROID_DISABLE_REFERRER_RECEIVER_CHECK = "android_disable_referrer_receiver_check";
            public const string ANDROID_USE_IMEI = "use_imei";
            public const string IOS_SUPPORTED_ORIENTATIONS = "ios_supported_orientations";
            public const string IOS_CSBOARD_ORIENTATION = "ios_csboard_orientation";
            public const string IOS_USE_PP_IN_APP_PURCHASE = "ios_use_pp_in_app_purchase";
            public const string IOS_IN_APP_PURCHASE_VERSION = "ios_in_app_purchase_version";
            public const string WINDOWS_STORE_APP_VERSION = "windows_store_app_version";
        }

        /// <summary>
        /// Seven members: the six of PlatformCd in the same order (0 to 5), plus WINPC as 6.
        /// </summary>
        public enum DeviceCd
        {
            IPHONE,
            IPAD,
            ANDROID,
            WEB,
            WP,
            WINDOWS,
            WINPC,
        }

        /// <summary>
        /// Y is 0 and N is 1, so a zero-initialized YN reads as Y. ToString yields the single
        /// letters "Y" and "N".
        /// </summary>
        public enum YN
        {
            Y, //예
            N, //아니오
        }
        
        public enum Gender
        {
            /// <summary>
            /// F is 0, so an unassigned Gender reads as F. ToString gives "F" or "M".
            /// </summary>
            F, //여성
            M, //남성
        }

        /// <summary>
        /// Lowercase members, so ToString gives "nickname", "gender", "image" or "area" as written.
        /// </summary>
        public enum ProfileType
        {
            nickname,
            gender,
            image,
            area,
        }

        public static class Android
        {
            //데이터 전역에서 사용하기 때문에 Native별로 별도의 설정을 하지않음. 설정이 필요한 경우 별도 정의 하여 사용 요망.
            public enum ScreenOrientation
            {
                /// <summary>
                /// Implicit ordinals: LANDSCAPE 0, PORTRAIT 1, SENSOR_LANDSCAPE 2.
                /// </summary>
                LANDSCAPE, //화면이 가로로 화면을 생성
                PORTRAIT, //화면이 세로로 생성
				SENSOR_LANDSCAPE, //단말기의 방향 센서가 LANDSCAPE_LEFT 또는 LANDSCAPE_RIGHT의 방향 결정
            }

            public enum Market
            {
                /// <summary>
                /// GOOGLEPLAY is 0 and is the value of an unassigned Market. The other stores
                /// follow in order, up to NSTORE at 4.
                /// </summary>
                GOOGLEPLAY,
                TSTORE,
                OLLEHMARKET,
                OZSTORE,
                NSTORE,
            }

            public enum Permission
            {
                /// <summary>
                /// Names follow the suffixes of Android's runtime permission names, for example
                /// CAMERA for android.permission.CAMERA. Ordinals run from READ_CALENDAR 0 to
                /// WRITE_EXTERNAL_STORAGE 23, so inserting a member renumbers everything after it.
                /// </summary>
                READ_CALENDAR,
                WRITE_CALENDAR,
                CAMERA,
                READ_CONTACTS,
                WRITE_CONTACTS,
                GET_ACCOUNTS,
                ACCESS_FINE_LOCATION,
                ACCESS_COARSE_LOCATION,
                RECORD_AUDIO,
                READ_PHONE_STATE,
                CALL_PHONE,
                READ_CALL_LOG,
                WRITE_CALL_LOG,
                ADD_VOICEMAIL,
                USE_SIP,
                PROCESS_OUTGOING_CALLS,
                BODY_SENSORS,
                SEND_SMS,
                RECEIVE_SMS,
                READ_SMS,
                RECEIVE_WAP_PUSH,
                RECEIVE_MMS,
                READ_EXTERNAL_STORAGE,
                WRITE_EXTERNAL_STORAGE,
            }
        }

        public static class iOS
        {
            public enum SupportedScreenOrientation
            {
                /// <summary>
                /// Bit values 1, 2, 4 and 8, with ALL equal to 15. This enum lacks the Flags
                /// attribute, so a combination not declared as a member, such as PORTRAIT |
                /// LANDSCAPELEFT (5), prints as "5" rather than as joined names; 15 prints as
                /// "ALL".
                /// </summary>
                PORTRAIT = 1 << 0,
                PORTRAITUPSIDEDOWN = 1 << 1,
                LANDSCAPELEFT = 1 << 2,
                LANDSCAPERIGHT = 1 << 3,
                ALL = PORTRAIT | PORTRAITUPSIDEDOWN | LANDSCAPELEFT | LANDSCAPERIGHT,
            }

            public enum PurchaseVersion
            {
                /// <summary>
                /// The numbers equal the version they name, so (int)V3 is 3. There is no member for
                /// 0, which a zero-initialized value would hold.
                /// </summary>
                V2 = 2,
                V3 = 3,
            }
        }

        public static class Callbacks
        {
            /// <summary>
            /// Each string is identical to its constant name. Most success names have a matching
            /// "Fail" name directly after them, fifteen pairs in all through
            /// onGrantPermissionsFail.
            /// </summary>
            public const string onLogin = "onLogin";
            public const string onLoginFail = "onLoginFail";
            public const string onLogout = "onLogout";
            public const string onLogoutFail = "onLogoutFail";
            public const string onPurchase = "onPurchase";
            public const string onPurchaseFail = "onPurchaseFail";
            public const string onRestoreCompletedPurchases = "onRestoreCompletedPurchases";
            public const string onRestoreCompletedPurchasesFail = "onRestoreCompletedPurchasesFail";
            public const string onRequest = "onRequest";
            public const string onRequestFail = "onRequestFail";
            public const string onExportContacts = "onExportContacts";
            public const string onExportContactsFail = "onExportContactsFail";
            public const string onCheckUseServerSMS = "onCheckUseServerSMS";
            public const string onCheckUseServerSMSFail = "onCheckUseServerSMSFail";
            public const string onShareInvitation = "onShareInvitation";
            public const string onShareInvitationFail = "onShareInvitationFail";
            public const string onProfile = "onProfile";
            public const string onProfileFail = "onProfileFail";
            public const string onProfileAll = "onProfileAll";
            public const string onProfileAllFail = "onProfileAllFail";
            public const string onUnregisterAnonymousUser = "onUnregisterAnonymousUser";
            public const string onUnregisterAnonymousUserFail = "onUnregisterAnonymousUserFail";
            public const string onCheckPublisherPolicy = "onCheckPublisherPolicy";
            public const string onCheckPublisherPolicyFail = "onCheckPublisherPolicyFail";
            public const string onCheckDeviceContacts = "onCheckDeviceContacts";
            public const string onCheckDeviceContactsFail = "onCheckDeviceContactsFail";
            public const string onMemberApproved = "onMemberApproved";
            public const string onMemberApprovedFail = "onMemberApprovedFail";
            public const string onGrantPermissions = "onGrantPermissions";
            public const string onGrantPermissionsFail = "onGrantPermissionsFail";
            /// <summary>
            /// From here to the end of the class, the nine names have no Fail counterpart.
            /// </summary>
            public const string onPushReceived = "onPushReceived";
            public const string onPushClicked = "onPushClicked";
            public const string onNewbie = "onNewbie";
            public const string onProfileChange = "onProfileChange";
            public const string onViewClose = "onViewClose";
            public const string onRetryPurchase = "onRetryPurchase";
            public const string onRetryUnfinishedPurchaseStart = "onRetryUnfinishedPurchaseStart";
            public const string onRetryUnfinishedPurchaseEnd = "onRetryUnfinishedPurchaseEnd";
            public const string onUnfinishedPurchaseItemCount = "onUnfinishedPurchaseItemCount";
        }

        public enum PlatformCode
        {
            /// <summary>
            /// NONE is -1 and KAKAO is 0. A PlatformCode that was never assigned therefore reads as
            /// KAKAO, not NONE, so "no platform" must be set explicitly.
            /// </summary>
            NONE = -1,
            KAKAO = 0,
            T_GAME_CENTER = 1,
            DAUM = 2,
            NAVER = 3,
            BAND = 4
        }
        
        /// <summary>
        /// ToString gives lowercase names, for example "selledor". Renaming a member changes that
        /// text.
        /// </summary>
        public enum ServiceProvider
        {
            facebook, 
            google, 
            naver, 
            kakao, 
            selledor,
        }
        
        /// <summary>
        /// A plain static string, not const, holding user-facing Korean text split into three lines
        /// by the embedded \n characters.
        /// </summary>
        public static string ERROR_UPDATE_PROFILE_IMAGE = "프로필 이미지를 변경할 수 없습니다.\n다른 이미지를 선택 해 주세요.\n(문자가 포함되거나, 선정적 이미지는 등록할 수 없습니다.)";
    }
}
