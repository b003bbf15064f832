// Stand-in for the native ad SDK's rewarded video class.
using android.app;
using UnityEngine;

namespace com.lorroza.sdk
{
    /// <summary>
    /// A load after init makes one video ready at once; showing it pays the fixed reward below and
    /// uses it up.
    /// </summary>
    public class AMRewardedVideo
    {
        public const string RewardCurrency = "coins";
        public const string RewardAmount = "20";

        public static AndroidJavaProxy listener;
        public static bool ready;
        public static int loadCount;
        /// <summary>
        /// Videos actually shown; a show with no video ready is not counted.
        /// </summary>
        public static int showCount;

        public static void setListener(AndroidJavaProxy listener)
        {
            AMSDK.Log("AMRewardedVideo.setListener(" + listener?.javaInterfaceName + ")");
            AMRewardedVideo.listener = listener;
        }

        public static void load(Activity activity)
        {
            AMSDK.Log("AMRewardedVideo.load()");
            loadCount++;
            if (!AMSDK.initialized)
            {
                AMSDK.Notify(listener, "onFailed", AMError.NOT_INITIALIZED);
                return;
            }
            ready = true;
            AMSDK.Notify(listener, "onLoaded", RewardCurrency, RewardAmount);
        }

        public static bool isReady()
        {
            AMSDK.Log("AMRewardedVideo.isReady() = " + ready);
            return ready;
        }

        public static void show(Activity activity)
        {
            AMSDK.Log("AMRewardedVideo.show()" + (ready ? "" : ": no video ready"));
            if (!ready)
            {
                return;
            }
            ready = false;
            showCount++;
            AMSDK.Notify(listener, "onShowed");
            AMSDK.Notify(listener, "onCompleted", RewardCurrency, RewardAmount);
            AMSDK.Notify(listener, "onClosed");
        }
    }
}
