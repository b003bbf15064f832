/*
 * Connects the native interstitial API to C# events by acting as a proxy for the Java interstitial
 * listener and registering itself with setListener in the constructor. IsLoaded, Load and Show
 * call static Java methods by name, passing the current activity where needed. Native callbacks
 * come back through the on* methods, and each raises its matching event only when it has
 * subscribers.
 */
using System;
using UnityEngine;
using LorroZa.Api;
using LorroZa.Common;

namespace LorroZa.Android
{
    public class InterstitialClient : AndroidJavaProxy, IInterstitialClient
    {
        private AndroidJavaClass interstitialJavaClass;

        public event EventHandler<EventArgs> OnAdDidLoad;
        public event EventHandler<AMFailedEventArgs> OnAdDidFailToLoad;
        public event EventHandler<EventArgs> OnAdDidShow;
        public event EventHandler<EventArgs> OnAdDidClose;
        public event EventHandler<EventArgs> OnAdDidClick;

        /// <summary>
        ///     Creates new Android interstitial client
        /// </summary>
        public InterstitialClient() : base(Consts.InterstitialListenerClassName){
            interstitialJavaClass = new AndroidJavaClass(Consts.InterstitialClassName);
            interstitialJavaClass.CallStatic("setListener",this);

        }


        /// <summary>
        ///      Check whether interstitial was loaded
        /// </summary>
        /// <returns></returns>
        public bool IsLoaded() {
            // Asks native isReady on each call; no load state is kept on this side.
            return interstitialJavaClass.CallStatic<bool>("isReady");
        }

        /// <summary>
        ///     Start loading interstitial
        /// </summary>
        public void Load() {
            interstitialJavaClass.CallStatic("load",Util.getCurrentActivity());
        }

        /// <summary>
        ///     Show loaded interstitial
        /// </summary>
        public void Show() {
            interstitialJavaClass.CallStatic("show",Util.getCurrentActivity());
        }

        public void  onLoaded()
        {
            // Raised with this client as sender, which is what AMInterstitial forwards and what
            // the example's type checks on sender rely on.
            if (OnAdDidLoad != null) OnAdDidLoad(this, EventArgs.Empty);
        }

        public void onFailed(AndroidJavaObject error)
        {
            if (OnAdDidFailToLoad != null) {
                // Message holds the string from the Java error's name() method; the error is only
                // read when a handler is attached.
                var args = new AMFailedEventArgs {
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
