using UnityEngine;

namespace LorroZa.Android
{
    /// <summary>
    /// Helper for JNI calls that need the Unity activity.
    /// </summary>
    public class Util
    {
        /// <summary>
        /// Builds a fresh class reference on each call, so the result is always the current
        /// activity.
        /// </summary>
        public static AndroidJavaObject getCurrentActivity() {
            AndroidJavaClass unityPlayer = new AndroidJavaClass(Consts.UnityActivityClassName);
            return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
}
