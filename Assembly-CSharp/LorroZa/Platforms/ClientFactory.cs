/*
 * Routes every SDK call to the Android implementation. Settings go to Android.AMSDK's static
 * methods, and the build methods create a new Android client on each call. Because each client
 * constructor calls setListener, building a second client of the same kind registers another
 * listener with the native class.
 */
using LorroZa.Android;
using LorroZa.Api;
using LorroZa.Common;

namespace LorroZa.Platforms
{
    public class ClientFactory
    {

        public static void InitSDK(string appKey) {
            Android.AMSDK.Init(appKey);
        }

        public static void SetUserIdentifier(string identifier)
        {
            Android.AMSDK.SetUserIdentifier(identifier);
        }

        public static void SetUserConsent(bool consent)
        {
            Android.AMSDK.SetUserConsent(consent);
        }

        public static void ShowConsentMessage()
        {
            Android.AMSDK.ShowConsentMessage();
        }


        public static void ShowConsentMessageAutomatically(bool boolean)
        {
            Android.AMSDK.ShowConsentMessageAutomatically(boolean);
        }

        public static bool UserConsent()
        {
            return Android.AMSDK.UserConsent();
        }

        public static void SetTestMode(bool testMode)
        {
            Android.AMSDK.SetTestMode(testMode);
        }

        public static void SetLogLevel(int level) {
            // Unsupported for Android yet.

        }

        /// <summary>
        /// A new InterstitialClient is returned each time; this factory never returns null, so the
        /// wrappers' null checks are not triggered by it.
        /// </summary>
        public static IInterstitialClient buildInterstitial()
        {
            return new InterstitialClient();
        }

        public static IRewardedVideoClient buildRewardedVideo()
        {
            return new RewardedVideoClient();
        }

        public static IBannerClient buildBanner(AMBanner.Position position)
        {
            return new BannerClient(position);
        }

    }
}
