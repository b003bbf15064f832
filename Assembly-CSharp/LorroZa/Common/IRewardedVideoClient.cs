using System;
using LorroZa.Api;

namespace LorroZa.Common
{
    /// <summary>
    /// Platform rewarded video client behind AMRewardedVideo; the reward comes as currency and
    /// amount strings.
    /// </summary>
    public interface IRewardedVideoClient {

        event EventHandler<EventArgs> OnAdDidLoad;

        event EventHandler<AMFailedEventArgs> OnAdDidFailToLoad;

        event EventHandler<EventArgs> OnAdDidShow;

        event EventHandler<AMRewardEventArgs> OnAdDidCompleteWithReward;

        event EventHandler<EventArgs> OnAdDidClose;

        event EventHandler<EventArgs> OnAdDidClick;

        void Load();

        void Show();

        bool IsLoaded();
    }
}
