// Stand-in for the native ad SDK's banner class.
using android.app;
using UnityEngine;

namespace com.lorroza.sdk
{
    /// <summary>
    /// Shows a banner at once after init; the public static fields keep what was shown, for tests.
    /// </summary>
    public class AMBanner
    {
        public static AndroidJavaProxy listener;
        public static bool visible;
        /// <summary>
        /// Android gravity of the last banner shown: 48 top, 80 bottom.
        /// </summary>
        public static int shownGravity;
        public static int showCount;
        public static int hideCount;

        public static void setListener(AndroidJavaProxy listener)
        {
            AMSDK.Log("AMBanner.setListener(" + listener?.javaInterfaceName + ")");
            AMBanner.listener = listener;
        }

        public static void show(Activity activity, AMBannerSize size, int gravity)
        {
            AMSDK.Log("AMBanner.show(" + size + ", gravity " + gravity + ")");
            if (!AMSDK.initialized)
            {
                AMSDK.Notify(listener, "onFailed", AMError.NOT_INITIALIZED);
                return;
            }
            visible = true;
            shownGravity = gravity;
            showCount++;
            AMSDK.Notify(listener, "onLoaded");
            AMSDK.Notify(listener, "onShowed");
        }

        public static void hide(Activity activity)
        {
            AMSDK.Log("AMBanner.hide()");
            visible = false;
            hideCount++;
        }
    }
}
