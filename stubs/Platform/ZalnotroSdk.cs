// Stand-in for the device side of the ad SDK (the com.nps.zalnotro Java classes that the game's
// Zalnotro clients reach through AndroidJavaClass). It is not an ad network: no ad is ever
// available. A rewarded video never loads, a show fails with NOT_LOADED, the offerwall does not
// open, and every unit answers as not live. Listeners are called back through their
// AndroidJavaProxy, as the Java side does.
using UnityEngine;

namespace Platform
{
    /// <summary>com.nps.zalnotro.model.ZalnotroError</summary>
    public sealed class ZalnotroErrorObject
    {
        public const int NoFill = 3;
        public const int NotLoaded = 4;

        private readonly int code;
        private readonly string message;

        public ZalnotroErrorObject(int code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public int getCode()
        {
            return code;
        }

        public string getMessage()
        {
            return message;
        }
    }

    /// <summary>com.nps.zalnotro.model.UnitStatus</summary>
    public sealed class UnitStatusObject
    {
        private readonly bool live;
        private readonly bool active;

        public UnitStatusObject(bool live, bool active)
        {
            this.live = live;
            this.active = active;
        }

        public bool isLive()
        {
            return live;
        }

        public bool isActive()
        {
            return active;
        }
    }

    /// <summary>com.nps.zalnotro.Zalnotro: the SDK's set-up and unit status.</summary>
    public sealed class ZalnotroCore
    {
        public const string JavaClassName = "com.nps.zalnotro.Zalnotro";

        public string MediaId { get; private set; }
        public string CallbackTag { get; private set; }
        public string UserId { get; private set; }

        public void initialize(object activity, string mediaId, string mediaSecret, string callbackTag)
        {
            MediaId = mediaId;
            CallbackTag = callbackTag;
        }

        /// <summary>An empty id is refused, as the SDK refuses it.</summary>
        public bool setUserId(string userId)
        {
            if (string.IsNullOrEmpty(userId))
                return false;
            UserId = userId;
            return true;
        }

        /// <summary>No unit serves ads here: every unit is neither live nor active.</summary>
        public void getUnitStatus(string unitId, AndroidJavaProxy handler)
        {
            if (handler != null)
                handler.Invoke("onResult", new object[] { null, new UnitStatusObject(false, false) });
        }
    }

    /// <summary>com.nps.zalnotro.RewardedVideoAd: no video is ever loaded.</summary>
    public sealed class RewardedVideoAd
    {
        public const string JavaClassName = "com.nps.zalnotro.RewardedVideoAd";

        private AndroidJavaProxy listener;

        public void setListener(AndroidJavaProxy listener)
        {
            this.listener = listener;
        }

        public void load(string unitId)
        {
            if (listener != null)
                listener.Invoke("onFailedToLoad", new object[] { unitId, new ZalnotroErrorObject(ZalnotroErrorObject.NoFill, "NO_FILL") });
        }

        public bool isLoaded(string unitId)
        {
            return false;
        }

        public bool show(object activity, string unitId)
        {
            if (listener != null)
                listener.Invoke("onFailedToShow", new object[] { unitId, new ZalnotroErrorObject(ZalnotroErrorObject.NotLoaded, "NOT_LOADED") });
            return false;
        }
    }

    /// <summary>com.nps.zalnotro.OfferwallAd: the offerwall never opens.</summary>
    public sealed class OfferwallAd
    {
        public const string JavaClassName = "com.nps.zalnotro.OfferwallAd";

        private AndroidJavaProxy listener;

        public void setListener(AndroidJavaProxy listener)
        {
            this.listener = listener;
        }

        public bool show(object activity, string unitId)
        {
            if (listener != null)
                listener.Invoke("onFailedToShow", new object[] { unitId, new ZalnotroErrorObject(ZalnotroErrorObject.NoFill, "NO_FILL") });
            return false;
        }
    }

    /// <summary>com.nps.zalnotro.OptionSetter</summary>
    public sealed class ZalnotroOptionSetter
    {
        public const string JavaClassName = "com.nps.zalnotro.OptionSetter";

        public bool UseCloudFrontProxy { get; private set; }

        public void setUseCloudFrontProxy(bool useCloudFrontProxy)
        {
            UseCloudFrontProxy = useCloudFrontProxy;
        }
    }
}
