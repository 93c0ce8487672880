namespace Zalnotro.Internal.Platform.Android
{
    using UnityEngine;

    using System;

    using Zalnotro.Internal.Interface;
    using Zalnotro.Model;

    internal class OfferwallAdClient : IOfferwallAdClient
    {
        private const string OFFERWALL_AD_CLASS = "com.nps.zalnotro.OfferwallAd";

        /// <summary>
        /// The Background events are raised at once on the thread the SDK calls in on; the others
        /// follow on the main thread.
        /// </summary>
        public event EventHandler<ShowResult> OnOpened;
        public event EventHandler<ShowResult> OnClosed;
        public event EventHandler<ShowFailure> OnFailedToShow;
        public event EventHandler<ShowResult> OnOpenedBackground;
        public event EventHandler<ShowResult> OnClosedBackground;
        public event EventHandler<ShowFailure> OnFailedToShowBackground;

        private AndroidJavaObject activity;

        public OfferwallAdClient()
        {
            // Prepared before the listener is set, since every callback goes through Post.
            MainThreadDispatcher.Prepare();

            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                // If no activity is found, it stays null and Show returns false without calling
                // the SDK.
                if (unityPlayer != null)
                    this.activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }

            using (AndroidJavaClass adClass = new AndroidJavaClass(OFFERWALL_AD_CLASS))
            {
                // setListener is static on the Java class, so this one listener receives callbacks
                // for every offerwall unit.
                adClass.CallStatic("setListener", new Listener(this));
            }
        }

        public bool Show(string unitId)
        {
            if (this.activity == null)
                return false;
            using (AndroidJavaClass adClass = new AndroidJavaClass(OFFERWALL_AD_CLASS))
            {
                return adClass.CallStatic<bool>("show", this.activity, unitId);
            }
        }

        /// <summary>
        /// The handlers are read when the callback arrives. One added after that is not called for
        /// this event, even if the post has not run yet.
        /// </summary>
        private void Raise<T>(EventHandler<T> background, EventHandler<T> main, T args) where T : EventArgs
        {
            // This runs synchronously on the SDK's thread before the post. If it throws, the
            // main-thread handler is never queued.
            if (background != null)
                background(this, args);
            MainThreadDispatcher.Post(() =>
            {
                if (main != null)
                    main(this, args);
            });
        }

        /// <summary>
        /// The Java listener; its method names must stay as the Java interface has them.
        /// </summary>
        private class Listener : AndroidJavaProxy
        {
            private readonly OfferwallAdClient client;

            public Listener(OfferwallAdClient client)
                : base("com.nps.zalnotro.listener.IOfferwallAdListener")
            {
                this.client = client;
            }

            private void onOpened(string unitId)
            {
                client.Raise(client.OnOpenedBackground, client.OnOpened, new ShowResult(unitId));
            }

            private void onClosed(string unitId)
            {
                client.Raise(client.OnClosedBackground, client.OnClosed, new ShowResult(unitId));
            }

            private void onFailedToShow(string unitId, AndroidJavaObject error)
            {
                client.Raise(client.OnFailedToShowBackground, client.OnFailedToShow, new ShowFailure(unitId, Utils.ConvertToZalnotroError(error)));
            }
        }
    }
}
