/*
 * Public rewarded-video wrapper built on the client that ClientFactory returns. Each of the six
 * client events is relayed through a same-named event here, keeping the client as sender. A null
 * client turns Load and Show into no-ops and makes IsLoaded return false. The example calls Show
 * only after OnAdDidLoad and a true IsLoaded.
 */
using System;
using LorroZa.Common;
using LorroZa.Platforms;

namespace LorroZa.Api
{
    public class AMRewardedVideo {

        private IRewardedVideoClient client;

        public event EventHandler<EventArgs> OnAdDidLoad;

        public event EventHandler<AMFailedEventArgs> OnAdDidFailToLoad;

        public event EventHandler<EventArgs> OnAdDidShow;

        public event EventHandler<AMRewardEventArgs> OnAdDidCompleteWithReward;

        public event EventHandler<EventArgs> OnAdDidClose;

        public event EventHandler<EventArgs> OnAdDidClick;

        /// <summary>
        ///     Creates new AMRewardedVideo object
        /// </summary>
        public AMRewardedVideo() {
            client = ClientFactory.buildRewardedVideo();

            if (client == null)  {return;}

            client.OnAdDidLoad += (sender, args) => {
                if (OnAdDidLoad != null) OnAdDidLoad(sender, args);
            };
            client.OnAdDidFailToLoad += (sender, args) => {
                if (OnAdDidFailToLoad != null) OnAdDidFailToLoad(sender, args);
            };
            client.OnAdDidShow += (sender, args) => {
                if (OnAdDidShow != null) OnAdDidShow(sender, args);
            };
            // The reward relay passes the client's AMRewardEventArgs object straight through, so
            // Currency and Amount reach handlers exactly as the native callback supplied them.
            client.OnAdDidCompleteWithReward += (sender, args) => {
                if (OnAdDidCompleteWithReward != null) OnAdDidCompleteWithReward(sender, args);
            };
            client.OnAdDidClose += (sender, args) => {
                if (OnAdDidClose != null) OnAdDidClose(sender, args);
            };
            client.OnAdDidClick += (sender, args) => {
                if (OnAdDidClick != null) OnAdDidClick(sender, args);
            };
        }

        /// <summary>
        ///     Start loading RV ad
        /// </summary>
        public void Load() {
            if (client == null)  {return;}
            client.Load();
        }

        /// <summary>
        ///     Shows loaded RV ad
        /// </summary>
        public void Show() {
            if (client == null)  {return;}
            client.Show();
        }

        /// <summary>
        ///     Check whether RV is laoded
        /// </summary>
        /// <returns></returns>
        public bool IsLoaded() {
            // Without a client there is nothing to ask, so false is returned rather than throwing.
            if (client == null)  {return false;}
            return client.IsLoaded();
        }
    }
}
