using System;
using LorroZa.Common;
using LorroZa.Platforms;

namespace LorroZa.Api
{
    /// <summary>
    /// Public banner wrapper over the platform client from ClientFactory; every call is a no-op
    /// when no client was built.
    /// </summary>
    public class AMBanner {

        /// <summary>
        ///     Banner ad normally appears on the bottom of the screen typically above the ad/navigation menu bar,
        ///     or on the top of the screen under the status bar.
        /// </summary>
        public enum Position {
            TOP,
            BOTTOM
        }
        /// <summary>
        /// Null when the factory returns no client; every method checks it before use.
        /// </summary>
        private IBannerClient client;

        public event EventHandler<EventArgs> OnAdDidLoad;

        public event EventHandler<AMFailedEventArgs> OnAdDidFailToLoad;

        public event EventHandler<EventArgs> OnAdDidShow;

        public event EventHandler<EventArgs> OnAdDidClick;


        /// <summary>
        ///     Creates new AMBanner.
        /// </summary>
        public AMBanner(Position position) {
            // The Android factory sets the native listener here, so a second AMBanner would take
            // over banner callbacks.
            client = ClientFactory.buildBanner(position);

            // With no client the public events stay registered but never fire.
            if (client == null)  {return;}

            // Handlers forward the client as sender, not this wrapper, so subscribers can tell the
            // ad type by the client interface.
            client.OnAdDidLoad += (sender, args) => {
                if (OnAdDidLoad != null) OnAdDidLoad(sender, args);
            };
            client.OnAdDidFailToLoad += (sender, args) => {
                if (OnAdDidFailToLoad != null) OnAdDidFailToLoad(sender, args);
            };
            client.OnAdDidShow += (sender, args) => {
                if (OnAdDidShow != null) OnAdDidShow(sender, args);
            };
            client.OnAdDidClick += (sender, args) => {
                if (OnAdDidClick != null) OnAdDidClick(sender, args);
            };
        }

        /// <summary>
        ///     Start loading banner ad.
        /// </summary>
        public void Load() {
            if (client == null)  {return;}
            client.Load();
        }

        /// <summary>
        ///     Show banner ad.
        /// </summary>
        public void Show() {
            // Banner has no IsLoaded, so Show does not check whether an ad is ready.
            if (client == null)  {return;}
            client.Show();

        }

        /// <summary>
        ///     Hide banner ad.
        /// </summary>
        public void Hide() {
            if (client == null)  {return;}
            client.Hide();
        }
    }
}
