namespace Zalnotro.Internal.Platform.Android
{
    using UnityEngine;

    using System;

    using Zalnotro.Internal.Interface;
    using Zalnotro.Model;

    internal class RewardedVideoAdClient : IRewardedVideoAdClient
    {
        private const string REWARDED_VIDEO_AD_CLASS = "com.nps.zalnotro.RewardedVideoAd";

        public event EventHandler<EventArgs> OnLoaded;
        public event EventHandler<LoadFailure> OnFailedToLoad;
        public event EventHandler<ShowResult> OnOpened;
        public event EventHandler<ShowResult> OnClosed;
        public event EventHandler<ShowFailure> OnFailedToShow;
        public event EventHandler<RewardItem> OnRewarded;

        /// <summary>
        /// Captured once in the constructor, as CoreClient does. Show needs it; without it Show
        /// returns false.
        /// </summary>
        private AndroidJavaObject activity;

        public RewardedVideoAdClient()
        {
            // Prepared before the listener is set, since every callback goes through Post.
            MainThreadDispatcher.Prepare();

            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                if (unityPlayer != null)
                    this.activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }

            using (AndroidJavaClass adClass = new AndroidJavaClass(REWARDED_VIDEO_AD_CLASS))
            {
                // The listener is set statically on the Java class, and callbacks for any unit
                // arrive through it.
                adClass.CallStatic("setListener", new Listener(this));
            }
        }

        /// <summary>
        /// Returns at once; the outcome comes later as OnLoaded or OnFailedToLoad.
        /// </summary>
        public void Load(string unitId)
        {
            using (AndroidJavaClass adClass = new AndroidJavaClass(REWARDED_VIDEO_AD_CLASS))
            {
                adClass.CallStatic("load", unitId);
            }
        }

        /// <summary>
        /// This asks the SDK directly while events wait for the main thread, so it can return true
        /// before OnLoaded has been raised.
        /// </summary>
        public bool IsLoaded(string unitId)
        {
            using (AndroidJavaClass adClass = new AndroidJavaClass(REWARDED_VIDEO_AD_CLASS))
            {
                return adClass.CallStatic<bool>("isLoaded", unitId);
            }
        }

        public bool Show(string unitId)
        {
            if (this.activity == null)
                return false;
            using (AndroidJavaClass adClass = new AndroidJavaClass(REWARDED_VIDEO_AD_CLASS))
            {
                return adClass.CallStatic<bool>("show", this.activity, unitId);
            }
        }

        /// <summary>
        /// Each event is raised on the main thread, in the order the SDK reported it.
        /// </summary>
        private void Raise<T>(EventHandler<T> handler, T args) where T : EventArgs
        {
            // The handler is captured when the callback arrives, so a subscriber added after that
            // misses this event.
            MainThreadDispatcher.Post(() =>
            {
                if (handler != null)
                    handler(this, args);
            });
        }

        /// <summary>
        /// The Java listener. Its method names must stay as the Java interface has them, since the
        /// proxy dispatches by name.
        /// </summary>
        private class Listener : AndroidJavaProxy
        {
            private readonly RewardedVideoAdClient client;

            public Listener(RewardedVideoAdClient client)
                : base("com.nps.zalnotro.listener.IRewardedVideoAdListener")
            {
                this.client = client;
            }

            private void onLoaded(string unitId)
            {
                // OnLoaded and OnFailedToLoad do not carry the unit ID; the show events and
                // OnRewarded do.
                client.Raise(client.OnLoaded, EventArgs.Empty);
            }

            private void onFailedToLoad(string unitId, AndroidJavaObject error)
            {
                client.Raise(client.OnFailedToLoad, new LoadFailure(Utils.ConvertToZalnotroError(error)));
            }

            private void onOpened(string unitId)
            {
                client.Raise(client.OnOpened, new ShowResult(unitId));
            }

            private void onClosed(string unitId)
            {
                client.Raise(client.OnClosed, new ShowResult(unitId));
            }

            private void onFailedToShow(string unitId, AndroidJavaObject error)
            {
                client.Raise(client.OnFailedToShow, new ShowFailure(unitId, Utils.ConvertToZalnotroError(error)));
            }

            private void onRewarded(string unitId, string type, long amount)
            {
                // The amount stays a long as the SDK passes it, and type is passed through
                // unchanged.
                client.Raise(client.OnRewarded, new RewardItem(unitId, type, amount));
            }
        }
    }
}
