// Stand-in for the device SDKs that Unity reaches through AndroidJavaObject: the sign-in and
// purchase SDK (PPFacadeDirect, and its caching downloader, CachedWWWJava.cs) and the ad SDK
// (ZalnotroSdk.cs). None of them is a sign-in, billing or ad service: a login answers with the
// member in SignInSettings, a purchase answers unpaid, and no ad is available.
using UnityEngine;

namespace Platform
{
    public static class PlatformStubs
    {
        /// <summary>
        /// Registers every Java class of the SDKs with the engine stand-in. Call it after
        /// EngineHost.Reset and before the first scene loads.
        /// </summary>
        public static void Register(SignInSettings signIn)
        {
            SignInSettings settings = signIn ?? new SignInSettings();
            EngineHost.RegisterJavaClass(PPFacadeDirect.JavaClassName, args => new PPFacadeDirect(settings));
            EngineHost.RegisterJavaClass(CachedWWWJava.JavaClassName, args => new CachedWWWJava());
            EngineHost.RegisterJavaClass(JavaHashMap.JavaClassName, args => new JavaHashMap());
            EngineHost.RegisterJavaClass(ZalnotroCore.JavaClassName, args => new ZalnotroCore());
            EngineHost.RegisterJavaClass(RewardedVideoAd.JavaClassName, args => new RewardedVideoAd());
            EngineHost.RegisterJavaClass(OfferwallAd.JavaClassName, args => new OfferwallAd());
            EngineHost.RegisterJavaClass(ZalnotroOptionSetter.JavaClassName, args => new ZalnotroOptionSetter());
        }
    }
}
