/*
 * Connects the native rewarded-video API to C# events. The constructor registers this proxy of the
 * Java listener with setListener, and IsLoaded, Load and Show call static Java methods by name.
 * Native callbacks arrive through the on* methods and are re-raised as events, with this client as
 * sender. The reward comes in as two strings in onCompleted and is copied unchanged into
 * AMRewardEventArgs.
 */
using System;
using UnityEngine;
using LorroZa.Api;
using LorroZa.Common;

namespace LorroZa.Android
{
    public class RewardedVideoClient : AndroidJavaProxy, IRewardedVideoClient
    {
        private AndroidJavaClass rewardedVideoJavaClass;

        public event EventHandler<EventArgs> OnAdDidLoad;
        public event EventHandler<AMFailedEventArgs> OnAdDidFailToLoad;
        public event EventHandler<EventArgs> OnAdDidShow;
        public event EventHandler<AMRewardEventArgs> OnAdDidCompleteWithReward;
        public event EventHandler<EventArgs> OnAdDidClose;
        public event EventHandler<EventArgs> OnAdDidClick;

        public RewardedVideoClient() : base(Consts.RWListenerClassName){
            rewardedVideoJavaClass = new AndroidJavaClass(Consts.RVideoClassName);
            rewardedVideoJavaClass.CallStatic("setListener",this);

        }


        /// <summary>
        ///     Check whether RV is laoded
        /// </summary>
        /// <returns></returns>
        public bool IsLoaded() {
            return rewardedVideoJavaClass.CallStatic<bool>("isReady");
        }

        /// <summary>
        ///     Start loading RV ad
        /// </summary>
        public void Load() {
            rewardedVideoJavaClass.CallStatic("load",Util.getCurrentActivity());
        }

        /// <summary>
        ///     Shows loaded RV ad
        /// </summary>
        public void Show() {
            rewardedVideoJavaClass.CallStatic("show",Util.getCurrentActivity());
        }

        /// <summary>
        /// Currency and amount are received here but not forwarded; listeners get EventArgs.Empty
        /// and learn the reward only from OnAdDidCompleteWithReward.
        /// </summary>
        public void onLoaded(string currency, string amount) {
            if (OnAdDidLoad != null) OnAdDidLoad(this, EventArgs.Empty);
        }

        public void onCompleted(string currency, string amount)
        {
                if (OnAdDidCompleteWithReward != null)
                {
                    // Both values stay strings and nothing here parses Amount, so a value such as
                    // "10" reaches handlers as text.
                    var args = new AMRewardEventArgs
                    {
                        Currency = currency,
                        Amount = amount
                    };
                    OnAdDidCompleteWithReward(this, args);
                }
        }

        public void onFailed(AndroidJavaObject error)
        {
            if (OnAdDidFailToLoad != null) {
                // As in the other clients, Message comes from the Java error's name() method, and
                // the error is only touched when a handler exists.
                var args = new AMFailedEventArgs
                {
                    Message = error.Call<string>("name")
                };
                OnAdDidFailToLoad(this, args);
            }
        }

        public void onShowed() {
            if (OnAdDidShow != null) OnAdDidShow(this, EventArgs.Empty);
        }

        public void onClosed() {
            if (OnAdDidClose != null) OnAdDidClose(this, EventArgs.Empty);
        }

        public void onClicked() {
            if (OnAdDidClick != null) OnAdDidClick(this, EventArgs.Empty);
        }
    }
}
