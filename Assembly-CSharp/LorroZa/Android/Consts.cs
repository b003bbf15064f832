/*
 * Holds the Java class names that the banner, interstitial and rewarded clients and Util use to
 * reach the native SDK.
 */
namespace LorroZa.Android
{
    /// <summary>
    /// Java class names for the native SDK.
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// Util reads this class's static currentActivity field for each call that needs the
        /// activity.
        /// </summary>
        public const string UnityActivityClassName = "com.unity3d.player.UnityPlayer";
        public const string AMSDKClassName = "com.lorroza.sdk.AMSDK";
        public const string BannerClassName = "com.lorroza.sdk.AMBanner";
        public const string InterstitialClassName = "com.lorroza.sdk.AMInterstitial";
        public const string RVideoClassName = "com.lorroza.sdk.AMRewardedVideo";
        /// <summary>
        /// Listener names go to the AndroidJavaProxy base constructors, so each must match the Java
        /// interface the client implements.
        /// </summary>
        public const string BannerListenerClassName = "com.lorroza.sdk.listeners.AMBannerListener";
        public const string InterstitialListenerClassName = "com.lorroza.sdk.listeners.AMListener";
        public const string RWListenerClassName = "com.lorroza.sdk.listeners.AMRewardedListener";
        /// <summary>
        /// BannerClient reads its STANDARD static field as the banner size.
        /// </summary>
        public const string AMBannerSizeClassName = "com.lorroza.sdk.AMBannerSize";
        /// <summary>
        /// $ marks a nested Java class: GdprConsent inside AMSDK.
        /// </summary>
        public const string ConsentClassName = "com.lorroza.sdk.AMSDK$GdprConsent";
    }
}
