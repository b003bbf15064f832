/*
 * A platform client that, unlike the banner client, reports whether an ad is loaded and raises a
 * close event; a failed load carries AMFailedEventArgs.
 */
using System;
using LorroZa.Api;

namespace LorroZa.Common
{
    /// <summary>
    /// Platform interstitial client behind AMInterstitial.
    /// </summary>
    public interface IInterstitialClient {

        event EventHandler<EventArgs> OnAdDidLoad;

        event EventHandler<AMFailedEventArgs> OnAdDidFailToLoad;

        event EventHandler<EventArgs> OnAdDidShow;

        event EventHandler<EventArgs> OnAdDidClose;

        event EventHandler<EventArgs> OnAdDidClick;

        void Load();

        void Show();

        bool IsLoaded();
    }
}
