// Stand-in for Unity's player class and the Android activity it holds. The C# full names are the
// Java names, so AndroidJavaClass finds them.
namespace com.unity3d.player
{
    /// <summary>
    /// Holds the running activity, which the SDK calls take as their first argument.
    /// </summary>
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();
    }
}

namespace android.app
{
    /// <summary>
    /// The activity; the SDK stand-in only passes it around.
    /// </summary>
    public class Activity
    {
    }
}
