namespace Zalnotro.Internal.Platform
{
    using Zalnotro.Internal.Interface;

    internal class ClientBuilder
    {
        public ClientBuilder()
        {
        }

        public static ICoreClient BuildCoreClient()
        {
#if UNITY_EDITOR
            return new Android.CoreClient();
#elif UNITY_ANDROID
            return new Android.CoreClient();
#elif UNITY_IPHONE
            return new IOS.CoreClient();
#else
            return null;
#endif
        }

        public static IRewardedVideoAdClient BuildRewardedVideoAdClient()
        {
#if UNITY_EDITOR
            return new Android.RewardedVideoAdClient();
#elif UNITY_ANDROID
            return new Android.RewardedVideoAdClient();
#elif UNITY_IPHONE
            return new IOS.RewardedVideoAdClient();
#else
            return null;
#endif
        }

        public static IOfferwallAdClient BuildOfferwallAdClient()
        {
#if UNITY_EDITOR
            return new Android.OfferwallAdClient();
#elif UNITY_ANDROID
            return new Android.OfferwallAdClient();
#elif UNITY_IPHONE
            return new IOS.OfferwallAdClient();
#else
            return null;
#endif
        }

        public static IOptionSetterClient BuildOptionSetterClient()
        {
#if UNITY_EDITOR
            return new Android.OptionSetterClient();
#elif UNITY_ANDROID
            return new Android.OptionSetterClient();
#elif UNITY_IPHONE
            return new IOS.OptionSetterClient();
#else
            return null;
#endif
        }
    }
}
