// Stand-in for the native ad SDK's interstitial class.
using android.app;
using UnityEngine;

namespace com.lorroza.sdk
{
    /// <summary>
    /// A load after init makes one ad ready at once; showing it uses it up.
    /// </summary>
    public class AMInterstitial
    {
        public static AndroidJavaProxy listener;
        public static bool ready;
        public static int loadCount;
        /// <summary>
        /// Ads actually shown; a show with no ad ready is not counted.
        /// </summary>
        public static int showCount;

        public static void setListener(AndroidJavaProxy listener)
        {
            AMSDK.Log("AMInterstitial.setListener(" + listener?.javaInterfaceName + ")");
            AMInterstitial.listener = listener;
        }

        public static void load(Activity activity)
        {
            AMSDK.Log("AMInterstitial.load()");
            loadCount++;
            if (!AMSDK.initialized)
            {
                AMSDK.Notify(listener, "onFailed", AMError.NOT_INITIALIZED);
                return;
            }
            ready = true;
            AMSDK.Notify(listener, "onLoaded");
        }

        public static bool isReady()
        {
            AMSDK.Log("AMInterstitial.isReady() = " + ready);
            return ready;
        }

        public static void show(Activity activity)
        {
            AMSDK.Log("AMInterstitial.show()" + (ready ? "" : ": no ad ready"));
            if (!ready)
            {
                return;
            }
            ready = false;
            showCount++;
            AMSDK.Notify(listener, "onShowed");
            AMSDK.Notify(listener, "onClosed");
        }
    }
}
