// Stand-in for the native ad SDK's entry class. The C# full name is the Java name, so
// AndroidJavaClass finds it; every call is logged as "[ad network] ...".
using System;
using android.app;
using UnityEngine;

namespace com.lorroza.sdk
{
    /// <summary>
    /// SDK setup and consent. The public static fields record what was called, for tests to read.
    /// </summary>
    public class AMSDK
    {
        public enum GdprConsent
        {
            AGREE,
            DISAGREE
        }

        public static bool autoLoad = true;
        public static bool initialized;
        public static string appKey;
        public static bool testMode;
        public static string userIdentifier;
        /// <summary>
        /// Null until setGdprConsent is called.
        /// </summary>
        public static GdprConsent? consent;
        public static int gdprNoticeCount;
        public static bool consentAutomatically;

        public static void setAutoLoad(bool autoLoad)
        {
            Log("AMSDK.setAutoLoad(" + autoLoad + ")");
            AMSDK.autoLoad = autoLoad;
        }

        public static void init(Activity activity, string appKey)
        {
            Log("AMSDK.init(" + appKey + ")");
            AMSDK.appKey = appKey;
            initialized = true;
        }

        public static void setTestMode(bool testMode)
        {
            Log("AMSDK.setTestMode(" + testMode + ")");
            AMSDK.testMode = testMode;
        }

        public static void setGdprConsent(Activity activity, GdprConsent consent)
        {
            Log("AMSDK.setGdprConsent(" + consent + ")");
            AMSDK.consent = consent;
        }

        public static void setUserIdentifier(string userIdentifier)
        {
            Log("AMSDK.setUserIdentifier(" + userIdentifier + ")");
            AMSDK.userIdentifier = userIdentifier;
        }

        public static void showGdprNotice(Activity activity, object listener)
        {
            Log("AMSDK.showGdprNotice()");
            gdprNoticeCount++;
        }

        public static void showConsentAutomatically(bool consentAutomatically)
        {
            Log("AMSDK.showConsentAutomatically(" + consentAutomatically + ")");
            AMSDK.consentAutomatically = consentAutomatically;
        }

        public static bool getGdprConsent()
        {
            bool agreed = consent == GdprConsent.AGREE;
            Log("AMSDK.getGdprConsent() = " + agreed);
            return agreed;
        }

        public static bool wasConsentSet(Activity activity)
        {
            Log("AMSDK.wasConsentSet() = " + consent.HasValue);
            return consent.HasValue;
        }

        /// <summary>
        /// Clears the state of every stand-in class, listeners included. Call it before building the
        /// clients, since building one sets its listener.
        /// </summary>
        public static void Reset()
        {
            autoLoad = true;
            initialized = false;
            appKey = null;
            testMode = false;
            userIdentifier = null;
            consent = null;
            gdprNoticeCount = 0;
            consentAutomatically = false;
            AMBanner.listener = null;
            AMBanner.visible = false;
            AMBanner.shownGravity = 0;
            AMBanner.showCount = 0;
            AMBanner.hideCount = 0;
            AMInterstitial.listener = null;
            AMInterstitial.ready = false;
            AMInterstitial.loadCount = 0;
            AMInterstitial.showCount = 0;
            AMRewardedVideo.listener = null;
            AMRewardedVideo.ready = false;
            AMRewardedVideo.loadCount = 0;
            AMRewardedVideo.showCount = 0;
        }

        internal static void Log(string message)
        {
            Console.WriteLine("[ad network] " + message);
        }

        /// <summary>
        /// Calls the listener the way Java calls a proxy; does nothing when no listener is set.
        /// </summary>
        internal static void Notify(AndroidJavaProxy listener, string methodName, params object[] args)
        {
            if (listener == null)
            {
                return;
            }
            Log("  -> " + listener.javaInterfaceName + "." + methodName + "(" + string.Join(", ", args) + ")");
            listener.Invoke(methodName, args);
        }
    }
}
