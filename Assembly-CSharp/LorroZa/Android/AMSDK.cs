/*
 * Wraps static calls into the native Android ad SDK and its consent class through two
 * AndroidJavaClass handles, created once when the class is first used. Init, consent, identifier
 * and test-mode calls are forwarded by Java method name. Where the Java method needs an activity,
 * the current Unity activity is fetched fresh through Util.
 */
using UnityEngine;

namespace LorroZa.Android
{
    public class AMSDK
    {
        private static AndroidJavaClass lorrozaSdkClass = new AndroidJavaClass(Consts.AMSDKClassName);
        private static AndroidJavaClass gdprConsentClass = new AndroidJavaClass(Consts.ConsentClassName);
        

        public static void Init(string appKey)
        {
            // setAutoLoad(false) is sent before init, so the flag is already in place when the
            // native init call runs.
            lorrozaSdkClass.CallStatic("setAutoLoad", false);
            lorrozaSdkClass.CallStatic("init", Util.getCurrentActivity(), appKey);
            

        }

        public static void SetTestMode(bool testMode) {
            lorrozaSdkClass.CallStatic("setTestMode",testMode);
        }

        public static void SetUserConsent(bool consent)
        {
            AndroidJavaObject consentValue;

            // The consent value is a static Java object read by field name, AGREE or DISAGREE, and
            // then passed to setGdprConsent together with the activity.
            if (consent)
            {
                consentValue = gdprConsentClass.GetStatic<AndroidJavaObject>("AGREE");
            }
            else
            {
                consentValue = gdprConsentClass.GetStatic<AndroidJavaObject>("DISAGREE");
            }
            
            lorrozaSdkClass.CallStatic("setGdprConsent", Util.getCurrentActivity(), consentValue);
        }

        public static void SetUserIdentifier(string userId)
        {
            lorrozaSdkClass.CallStatic("setUserIdentifier", userId);
            
        }

        public static void ShowConsentMessage()
        {

            // Returns without showing the notice once wasConsentSet reports true, so calls made
            // after a choice has been recorded do nothing.
            if (WasConsentSet())
                return;

            lorrozaSdkClass.CallStatic("showGdprNotice",Util.getCurrentActivity(),null);
        }

        public static void ShowConsentMessageAutomatically(bool boolean)
        {
            lorrozaSdkClass.CallStatic("showConsentAutomatically",boolean);
        }

        public static bool UserConsent()
        {
            return lorrozaSdkClass.CallStatic<bool>("getGdprConsent");
        }

        public static bool WasConsentSet() {
            return lorrozaSdkClass.CallStatic<bool>("wasConsentSet", Util.getCurrentActivity());
        }
    }
}
