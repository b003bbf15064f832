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
        /// activity; the class reference is released before it returns.
        /// </summary>
        public static AndroidJavaObject getCurrentActivity() {
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass(Consts.UnityActivityClassName)) {
                return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
    }
}
