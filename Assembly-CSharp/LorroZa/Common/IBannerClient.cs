using System;
using LorroZa.Api;

namespace LorroZa.Common
{
    /// <summary>
    /// Platform banner client behind AMBanner; the banner has no IsLoaded and no close event.
    /// </summary>
    public interface IBannerClient {

        event EventHandler<EventArgs> OnAdDidLoad;

        event EventHandler<AMFailedEventArgs> OnAdDidFailToLoad;

        event EventHandler<EventArgs> OnAdDidShow;

        event EventHandler<EventArgs> OnAdDidClick;

        void Load();

        void Show();

        void Hide();
    }
}
