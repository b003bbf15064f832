/*
 * Bridges the native banner API to C# events. The instance is a proxy for the Java banner listener
 * interface and registers itself with setListener, so native callbacks arrive as the lower-case
 * on* methods and are re-raised as OnAd* events. The constructor turns the requested position into
 * an int, which Show sends to the native show call along with a fixed STANDARD size. Load does not
 * reach native code; it raises OnAdDidLoad itself.
 */
using System;
using UnityEngine;
using LorroZa.Api;
using LorroZa.Common;

namespace LorroZa.Android
{
    public class BannerClient : AndroidJavaProxy, IBannerClient
    {
        // Size of ad
        private static AndroidJavaClass bannerSizeEnum =
            new AndroidJavaClass(Consts.AMBannerSizeClassName);
        private AndroidJavaClass bannerJavaClass;
        private int gravity;
        public event EventHandler<EventArgs> OnAdDidLoad;
        public event EventHandler<AMFailedEventArgs> OnAdDidFailToLoad;
        public event EventHandler<EventArgs> OnAdDidShow;
        public event EventHandler<EventArgs> OnAdDidClick;

        /// <summary>
        ///     Creates new Android banner client
        /// </summary>
        public BannerClient(AMBanner.Position position) : base(Consts.BannerListenerClassName)
        {

            bannerJavaClass = new AndroidJavaClass(Consts.BannerClassName);
            bannerJavaClass.CallStatic("setListener",this);

            // TOP gives 48 and BOTTOM gives 80; any other value, reachable only by casting an int
            // to Position, keeps 0.
            gravity = 0;
            if (position == AMBanner.Position.TOP)
            {
                gravity = 48;
            }
            else if(position == AMBanner.Position.BOTTOM)
            {
                gravity = 80;
            }
        }
        
        /// <summary>
        ///     Start loading banner ad
        /// </summary>
        public void Load()
        {
            // No any "loaded" delegate implemented in Android SDK and no any "OnAdDidLoad" will be invoked.
            // You should invoke it manually.
            if(OnAdDidLoad != null)
                OnAdDidLoad(this, EventArgs.Empty);
        }

        /// <summary>
        ///     Show banner ad
        /// </summary>
        public  void Show()
        {
            // The size is read from the STANDARD field of the size class on every Show call.
            AndroidJavaObject size = bannerSizeEnum.GetStatic<AndroidJavaObject>("STANDARD");
            bannerJavaClass.CallStatic("show",Util.getCurrentActivity(),size,gravity);
        }

        /// <summary>
        ///     Hide banner ad
        /// </summary>
        public  void Hide()
        {
            bannerJavaClass.CallStatic("hide",Util.getCurrentActivity());
        }

        /// <summary>
        /// The native load notification is accepted but not relayed; OnAdDidLoad comes from Load
        /// instead.
        /// </summary>
        public void onLoaded()
        {
        }

        public void onFailed(AndroidJavaObject error)
        {
            // The null check comes first, so with no subscribers the error object is never read;
            // otherwise Message is whatever the Java object's name() returns.
            if (OnAdDidFailToLoad != null) {
                var args = new AMFailedEventArgs {
                    Message = error.Call<string>("name")
                };
                OnAdDidFailToLoad(this, args);
            }
        }

        public void onShowed() {
            if (OnAdDidShow != null) OnAdDidShow(this, EventArgs.Empty);
        }

        public void onClicked() {
            if (OnAdDidClick != null) OnAdDidClick(this, EventArgs.Empty);
        }
    }
}
