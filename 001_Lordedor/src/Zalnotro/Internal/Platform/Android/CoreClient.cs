/*
 * Bridges core SDK calls from Unity C# to a Java-side class through Unity's JNI wrappers. The
 * constructor looks up the current Unity activity once and caches it. Initialize passes that
 * activity along with the media credentials and callback tag, so it does nothing if the lookup
 * failed. SetUserId and GetUnitStatus open the Java class anew on each call. GetUnitStatus hands
 * Java a proxy that later invokes the C# callback.
 */
namespace Zalnotro.Internal.Platform.Android
{
    using UnityEngine;

    using System;

    using Zalnotro.Internal.Interface;
    using Zalnotro.Model;

    internal class CoreClient : ICoreClient
    {
        private AndroidJavaObject activity;

        public CoreClient()
        {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                if (unityPlayer == null)
                    return;
                // Initialize needs this cached activity; it stays null if the UnityPlayer lookup
                // returns null.
                this.activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        public void Initialize(string mdeidaId, string mediaSecret, string callbackTag)
        {
            using (AndroidJavaClass zalnotroClass = new AndroidJavaClass("com.nps.zalnotro.Zalnotro"))
            {
                if (this.activity == null)
                    return;
                if (zalnotroClass == null)
                    return;
                zalnotroClass.CallStatic("initialize", this.activity, mdeidaId, mediaSecret, callbackTag);
            }
        }

        public void SetUserId(string userId)
        {
            using (AndroidJavaClass zalnotroClass = new AndroidJavaClass("com.nps.zalnotro.Zalnotro"))
            {
                if (zalnotroClass == null)
                    return;
                // The Java method signals rejection by returning false, which surfaces here as an
                // ArgumentException with no message.
                if (!zalnotroClass.CallStatic<bool>("setUserId", userId))
                    throw new ArgumentException();
            }
        }

        public void GetUnitStatus(string unitId, Action<ZalnotroError, UnitStatus> callback)
        {
            using (AndroidJavaClass zalnotroClass = new AndroidJavaClass("com.nps.zalnotro.Zalnotro"))
            {
                IUnitStatus handler = new IUnitStatus(callback);
                zalnotroClass.CallStatic("getUnitStatus", unitId, handler);
            }
        }
    }
}
