/*
 * Demonstrates the public API on screen. Start configures the SDK, creates one banner, one
 * interstitial and one rewarded-video object, and hooks shared handlers to all of them. OnGUI
 * draws four stacked buttons whose clicks only start loading; the shared load handler then shows
 * the ad, using the sender's client interface to tell which ad loaded. The other handlers just
 * log, naming the format from the same sender check.
 */
using UnityEngine;
using System;
using LorroZa.Api;

public class LorroZaExample : MonoBehaviour {

    private const string APP_KEY = "YOUR_APP_KEY";

    private AMBanner bannerAd;
    private AMInterstitial interstitialAd;
    private AMRewardedVideo rewardedVideoAd;

    /// <summary>
    /// Layout values are static and recomputed from the screen size on every OnGUI pass, so they
    /// follow resolution changes.
    /// </summary>
    private static float buttonHeight;
    private static float buttonWidth;
    private static float buttonPaddingVertical;
    private static float buttonPaddingHorizontal;
    private static float buttonsCount;

    private void Start()
    {
        Debug.Log("<AM>: on 'Start'");
        AMSDK.SetLogLevel(AMSDK.LogLevel.DEBUG);

        // Log level, identifier and Init are all set before any ad object is built, so the
        // clients' setListener calls follow the native init call.
        AMSDK.SetUserIdentifier("User#123");
        AMSDK.Init(APP_KEY);

        bannerAd = new AMBanner(AMBanner.Position.BOTTOM);
        bannerAd.OnAdDidLoad += HandleOnAdDidLoad;
        bannerAd.OnAdDidFailToLoad += HandleOnAdDidFailToLoad;
        bannerAd.OnAdDidShow += HandleOnAdDidShow;
        bannerAd.OnAdDidClick += HandleOnAdDidClick;

        interstitialAd = new AMInterstitial();
        interstitialAd.OnAdDidLoad += HandleOnAdDidLoad;
        interstitialAd.OnAdDidFailToLoad += HandleOnAdDidFailToLoad;
        interstitialAd.OnAdDidShow += HandleOnAdDidShow;
        interstitialAd.OnAdDidClick += HandleOnAdDidClick;
        interstitialAd.OnAdDidClose += HandleOnAdDidClose;

        rewardedVideoAd = new AMRewardedVideo();
        rewardedVideoAd.OnAdDidLoad += HandleOnAdDidLoad;
        rewardedVideoAd.OnAdDidFailToLoad += HandleOnAdDidFailToLoad;
        rewardedVideoAd.OnAdDidShow += HandleOnAdDidShow;
        rewardedVideoAd.OnAdDidCompleteWithReward += HandleOnAdDidCompleteWithReward;
        rewardedVideoAd.OnAdDidClick += HandleOnAdDidClick;
        rewardedVideoAd.OnAdDidClose += HandleOnAdDidClose;
    }

    private void OnGUI()
    {
        // Sizes scale with screen height: at 1000 px tall, the button font is 40 and the label
        // font is 30.
        GUI.skin.button.fontSize = (int)(0.04f * Screen.height);
        GUI.skin.label.fontSize = (int)(0.03f * Screen.height);

        buttonHeight = 0.08f * Screen.height;
        buttonWidth = 0.8f * Screen.width;
        buttonPaddingVertical = 0.02f * Screen.height;
        buttonPaddingHorizontal = (Screen.width - buttonWidth) / 2;
        // Resetting the counter on each pass makes the buttons take the same slots every frame
        // instead of moving further down.
        buttonsCount = 0;

        // "Show Banner" button related code
        Rect showBannerButtonPlaceHolder = CreateNewButtonPlaceHolder();
        if (GUI.Button(showBannerButtonPlaceHolder, "Show Banner"))
        {
            Debug.Log("<AM>: 'Show Banner' button clicked");

            // The click calls Load. Banner Load raises OnAdDidLoad straight away, and
            // HandleOnAdDidLoad then performs the Show.
            bannerAd.Load();
        }

        // "Hide Banner" button related code
        Rect hideBannerButtonPlaceHolder = CreateNewButtonPlaceHolder();
        if (GUI.Button(hideBannerButtonPlaceHolder, "Hide Banner"))
        {
            Debug.Log("<AM>: 'Hide Banner' button clicked");

            bannerAd.Hide();
        }

        // "Show Interstitial" button related code
        Rect showInterstitialButtonPlaceHolder = CreateNewButtonPlaceHolder();
        if (GUI.Button(showInterstitialButtonPlaceHolder, "Show Interstitial"))
        {
            Debug.Log("<AM>: 'Show Interstitial' button clicked");

            // Nothing is shown directly; the interstitial appears only when the native onLoaded
            // callback reaches HandleOnAdDidLoad.
            interstitialAd.Load();
        }

        // "Show Rewarded Video" button related code
        Rect showRewardedVideoButtonPlaceHolder = CreateNewButtonPlaceHolder();
        if (GUI.Button(showRewardedVideoButtonPlaceHolder, "Show Rewarded Video"))
        {
            Debug.Log("<AM>: 'Show Rewarded Video' button clicked");

            rewardedVideoAd.Load();
        }
    }

    private Rect CreateNewButtonPlaceHolder()
    {
        // Y is (height + padding) times the number of buttons placed so far, plus 2.5 paddings. On
        // a 500x1000 screen that gives 50, 150, 250 and 350 for the four buttons, each 400 wide
        // and starting at x 50.
        float buttonY = buttonHeight + buttonPaddingVertical;
        buttonY *= buttonsCount;
        buttonY += buttonPaddingVertical * 2.5f;
        buttonsCount++;

        return new Rect(buttonPaddingHorizontal, buttonY, buttonWidth, buttonHeight);
    }

    #region AMBannerEvent handlers

    private void HandleOnAdDidFailToLoad(object sender, AMFailedEventArgs args)
    {
        Debug.Log("<AM>:" + getAdFormatName(sender) + " OnAdDidFailToLoad event received: " + args.Message);
    }

    private void HandleOnAdDidLoad(object sender, EventArgs args)
    {
        Debug.Log("<AM>:" + getAdFormatName(sender) + " OnAdDidLoad event received");
        // Dispatch is on the sender's client interface, which works because the wrappers forward
        // the client as sender. The banner is shown at once, while interstitial and video first
        // confirm IsLoaded.
        if (sender is LorroZa.Common.IBannerClient)
        {
            bannerAd.Show();
        }
        else if (sender is LorroZa.Common.IInterstitialClient)
        {
            if (interstitialAd.IsLoaded())
            {
                interstitialAd.Show();
            }
            else
            {
                Debug.Log("<AM>: Interstitial is not loaded yet.");
            }

        }
        else if (sender is LorroZa.Common.IRewardedVideoClient)
        {
            if (rewardedVideoAd.IsLoaded())
            {
                rewardedVideoAd.Show();
            }
            else
            {
                Debug.Log("<AM>: Rewarded video is not loaded yet.");
            }
            
        }
    }

    private void HandleOnAdDidShow(object sender, EventArgs args)
    {
        Debug.Log("<AM>: " + getAdFormatName(sender) + " OnAdDidShow event received");

    }

    private void HandleOnAdDidClick(object sender, EventArgs args)
    {
        Debug.Log("<AM>: " + getAdFormatName(sender) + " OnAdDidClick event received");
    }

    private void HandleOnAdDidCompleteWithReward(object sender, AMRewardEventArgs args)
    {
        Debug.Log("<AM>: " + getAdFormatName(sender) + " OnAdDidCompleteWithReward event received: " + args.Amount + " " + args.Currency);

    }

    private void HandleOnAdDidClose(object sender, EventArgs args)
    {
        Debug.Log("<AM>: " + getAdFormatName(sender) + " OnAdDidClose event received");
    }

    /// <summary>
    /// Checks the same client interfaces as HandleOnAdDidLoad; any other sender, including a
    /// wrapper object itself, yields "unknown".
    /// </summary>
    private string getAdFormatName(object sender) {
        if (sender is LorroZa.Common.IBannerClient)
        {
            return "banner";
        }
        else if (sender is LorroZa.Common.IInterstitialClient)
        {
            return "interstitial";
        }
        else if (sender is LorroZa.Common.IRewardedVideoClient)
        {
            return "rewarded video";
        }
        else {
            return "unknown";
        }
    }

    #endregion
}
