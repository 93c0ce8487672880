using System;
using Zalnotro.Model;

namespace Zalnotro.Internal.Interface
{
    internal interface IRewardedVideoAdClient
    {
        /// <summary>
        /// Load and Show only start the work. Its outcome arrives through these events, on the
        /// main thread.
        /// </summary>
        event EventHandler<EventArgs> OnLoaded;
        event EventHandler<LoadFailure> OnFailedToLoad;
        event EventHandler<ShowResult> OnOpened;
        event EventHandler<ShowResult> OnClosed;
        event EventHandler<ShowFailure> OnFailedToShow;
        event EventHandler<RewardItem> OnRewarded;
        void Load(string unitId);
        bool IsLoaded(string unitId);
        /// <summary>
        /// False when no ad of the unit is loaded; OnFailedToShow then tells why.
        /// </summary>
        bool Show(string unitId);
    }
}
