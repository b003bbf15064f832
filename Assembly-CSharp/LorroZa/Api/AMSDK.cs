/*
 * Static public entry point for SDK-wide settings; every method passes straight through to
 * ClientFactory, which forwards to the Android wrapper. SetLogLevel is the only method that
 * transforms its input, mapping LogLevel to an integer.
 */
using System;
using LorroZa.Platforms;


namespace LorroZa.Api
{
    public class AMSDK {

        /// <summary>
        ///     Set minimal logLevel of AMSDK
        /// </summary>
        /// <param name="level">
        ///     ERROR,
        ///     INFO,
        ///     DEBUG
        /// </param>
        public static void SetLogLevel(LogLevel level){
            // ERROR maps to 0, INFO to 1 and DEBUG to 2, and any out-of-range cast value falls
            // back to 0. ClientFactory.SetLogLevel has an empty body, so the number goes no
            // further on this platform.
            switch(level) {
                case LogLevel.ERROR:
                    ClientFactory.SetLogLevel(0);
                    break;
                case LogLevel.INFO:
                    ClientFactory.SetLogLevel(1);
                    break;
                case LogLevel.DEBUG:
                    ClientFactory.SetLogLevel(2);
                    break;
                default:
                    ClientFactory.SetLogLevel(0);
                    break;
            }
        }
        /// <summary>
        /// Each member is a separate bit, so values can be combined; for example,
        /// LorrozaBanner_Bottom | LorrozaInterstitital gives 0x05.
        /// </summary>
        [Flags]
        private enum AdType {
            LorrozaBanner_Bottom = 0x01,
            LorrozaBanner_Top = 0x02,
            LorrozaInterstitital = 0x04,
            LorrozaRewarded = 0x08,
        }


        public enum LogLevel {
            ERROR,
            INFO,
            DEBUG
        }

        /// <summary>
        ///     Set up SDK with given APPKEY
        /// </summary>
        /// <param name="appKey">This App's AppKey</param>
        public static void Init(string appKey) {
            ClientFactory.InitSDK(appKey);
        }

        /// <summary>
        ///     Set whether the user accepts the ad personalization service.
        /// </summary>
        
        public static void SetUserConsent(bool consent) {
            ClientFactory.SetUserConsent(consent);
        }
        
        /// <summary>
        /// The notice is requested only when no consent has been recorded yet; that check happens
        /// in the Android wrapper.
        /// </summary>
        public static void ShowConsentMessage()
        {
            ClientFactory.ShowConsentMessage();
        }

        public static void ShowConsentMessageAutomatically(bool boolean)
        {
            ClientFactory.ShowConsentMessageAutomatically(boolean);
        }

        public static bool UserConsent()
        {
            return ClientFactory.UserConsent();
        }

        public static void SetUserIdentifier(string identifier) {
            ClientFactory.SetUserIdentifier(identifier);
        }

        public static void SetTestMode(bool testMode) {
            ClientFactory.SetTestMode(testMode);
        }
    }
}
