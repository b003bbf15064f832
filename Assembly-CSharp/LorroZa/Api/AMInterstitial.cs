/*
 * Public interstitial wrapper that gets its platform client from ClientFactory and relays each
 * client event through a matching event of its own. Every call checks for a null client first:
 * Load and Show then do nothing, and IsLoaded answers false. Handlers receive the client as
 * sender, not this object.
 */
using System;
using LorroZa.Common;
using LorroZa.Platforms;

namespace LorroZa.Api
{
    public class AMInterstitial {
        private IInterstitialClient client;

        public event EventHandler<EventArgs> OnAdDidLoad;

        public event EventHandler<AMFailedEventArgs> OnAdDidFailToLoad;

        public event EventHandler<EventArgs> OnAdDidShow;

        public event EventHandler<EventArgs> OnAdDidClose;

        public event EventHandler<EventArgs> OnAdDidClick;

        /// <summary>
        ///     Creates new AMInterstitial object
        /// </summary>
        public AMInterstitial() {
            client = ClientFactory.buildInterstitial();

            if (client == null)  {return;}

            // Each relay reads the public event at the moment the client fires, so handlers added
            // after construction are still called. The sender passed on is the client, which lets
            // the example tell ad kinds apart by client interface.
            client.OnAdDidLoad += (sender, args) => {
                if (OnAdDidLoad != null) OnAdDidLoad(sender, args);
            };
            client.OnAdDidFailToLoad += (sender, args) => {
                if (OnAdDidFailToLoad != null) OnAdDidFailToLoad(sender, args);
            };
            client.OnAdDidShow += (sender, args) => {
                if (OnAdDidShow != null) OnAdDidShow(sender, args);
            };
            client.OnAdDidClose += (sender, args) => {
                if (OnAdDidClose != null) OnAdDidClose(sender, args);
            };
            client.OnAdDidClick += (sender, args) => {
                if (OnAdDidClick != null) OnAdDidClick(sender, args);
            };
        }

        /// <summary>
        ///     Start loading interstitial
        /// </summary>
        public void Load() {
            if (client == null)  {return;}
            client.Load();
        }

        /// <summary>
        ///     Show loaded interstitial
        /// </summary>
        public void Show() {
            if (client == null)  {return;}
            client.Show();
        }

        /// <summary>
        ///     Check whether interstitial was loaded
        /// </summary>
        /// <returns></returns>
        public bool IsLoaded() {
            if (client == null)  {return false;}
            return client.IsLoaded();
        }

    }
}
