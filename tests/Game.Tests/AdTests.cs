/*
 * Drives the game's ad wrapper (the LorroZa.Api types) and the scripts that use it, and checks
 * what reaches the native-side stub aliased as Sdk, whose static fields hold the settings passed
 * down and count loads and shows. Each ad helper subscribes handlers that append short names to
 * one shared events list, so a test can assert both which callbacks fired and their order. The
 * later tests register a Menu scene holding the AdsManager and a Game scene built from the real
 * game scripts. They then set levels in PlayerPrefs, which decide which ads load and show.
 */
using System.Collections.Generic;
using LorroZa.Api;
using UnityEngine;
using UnityEngine.UI;
using UnityStub;
using Xunit;
using Sdk = com.lorroza.sdk;

public class AdTests : EngineTest
{
    private readonly List<string> events = new List<string>();

    public AdTests()
    {
        // xUnit builds a new instance for each test, but the Sdk state is static, so it is reset
        // here or counts such as showCount would carry over from earlier tests.
        Sdk.AMSDK.Reset();
    }

    private AMInterstitial Interstitial()
    {
        AMInterstitial ad = new AMInterstitial();
        ad.OnAdDidLoad += (s, a) => events.Add("load");
        // The failure's Message is recorded after "fail ", so an error before Init appears as
        // "fail NOT_INITIALIZED".
        ad.OnAdDidFailToLoad += (s, a) => events.Add("fail " + a.Message);
        ad.OnAdDidShow += (s, a) => events.Add("show");
        ad.OnAdDidClose += (s, a) => events.Add("close");
        return ad;
    }

    private AMRewardedVideo Video()
    {
        AMRewardedVideo ad = new AMRewardedVideo();
        ad.OnAdDidLoad += (s, a) => events.Add("load");
        ad.OnAdDidFailToLoad += (s, a) => events.Add("fail " + a.Message);
        ad.OnAdDidShow += (s, a) => events.Add("show");
        ad.OnAdDidCompleteWithReward += (s, a) => events.Add("reward " + a.Amount + " " + a.Currency);
        ad.OnAdDidClose += (s, a) => events.Add("close");
        return ad;
    }

    /// <summary>
    /// Banners get no close handler, so a banner test only records load, show or fail.
    /// </summary>
    private AMBanner Banner(AMBanner.Position position)
    {
        AMBanner ad = new AMBanner(position);
        ad.OnAdDidLoad += (s, a) => events.Add("load");
        ad.OnAdDidFailToLoad += (s, a) => events.Add("fail " + a.Message);
        ad.OnAdDidShow += (s, a) => events.Add("show");
        return ad;
    }

    [Fact]
    public void SdkSetUpReachesTheNativeSide()
    {
        AMSDK.SetLogLevel(AMSDK.LogLevel.DEBUG);
        AMSDK.SetUserIdentifier("User#1");
        AMSDK.SetTestMode(true);
        AMSDK.ShowConsentMessageAutomatically(true);
        AMSDK.Init("key");
        Assert.True(Sdk.AMSDK.initialized);
        Assert.False(Sdk.AMSDK.autoLoad);
        Assert.Equal("key", Sdk.AMSDK.appKey);
        Assert.Equal("User#1", Sdk.AMSDK.userIdentifier);
        Assert.True(Sdk.AMSDK.testMode);
        Assert.True(Sdk.AMSDK.consentAutomatically);

        // With no choice stored the notice is shown once; after SetUserConsent(true) a second
        // ShowConsentMessage leaves the count at 1.
        AMSDK.ShowConsentMessage();
        Assert.Equal(1, Sdk.AMSDK.gdprNoticeCount);
        Assert.False(AMSDK.UserConsent());
        AMSDK.SetUserConsent(true);
        Assert.Equal(Sdk.AMSDK.GdprConsent.AGREE, Sdk.AMSDK.consent);
        Assert.True(AMSDK.UserConsent());
        AMSDK.ShowConsentMessage();
        Assert.Equal(1, Sdk.AMSDK.gdprNoticeCount);
    }

    [Fact]
    public void ConsentRefusedIsStillASetConsent()
    {
        // A refusal is stored as DISAGREE rather than left unset, so the notice stays hidden
        // (count 0) even though UserConsent() reports false.
        AMSDK.SetUserConsent(false);
        Assert.Equal(Sdk.AMSDK.GdprConsent.DISAGREE, Sdk.AMSDK.consent);
        Assert.False(AMSDK.UserConsent());
        AMSDK.ShowConsentMessage();
        Assert.Equal(0, Sdk.AMSDK.gdprNoticeCount);
    }

    [Fact]
    public void BannerLoadsShowsAtTopOrBottomAndHides()
    {
        AMSDK.Init("key");
        AMBanner top = Banner(AMBanner.Position.TOP);
        top.Load();
        top.Show();
        Assert.Equal(new[] { "load", "show" }, events);
        Assert.True(Sdk.AMBanner.visible);
        // The position reaches the native side as a gravity number: TOP gives 48 here, and BOTTOM
        // gives 80 below.
        Assert.Equal(48, Sdk.AMBanner.shownGravity);
        top.Hide();
        Assert.False(Sdk.AMBanner.visible);

        // This banner is shown without a Load and is still counted; showCount is static, so it
        // totals the shows of both banner objects: 2.
        Banner(AMBanner.Position.BOTTOM).Show();
        Assert.Equal(80, Sdk.AMBanner.shownGravity);
        Assert.Equal(2, Sdk.AMBanner.showCount);
    }

    [Fact]
    public void InterstitialLoadsShowsAndClosesInOrder()
    {
        AMSDK.Init("key");
        AMInterstitial ad = Interstitial();
        Assert.False(ad.IsLoaded());
        ad.Load();
        Assert.True(ad.IsLoaded());
        // Show fires show and close within the same call, and the closed ad then reports not
        // loaded, so it must be loaded again before another show.
        ad.Show();
        Assert.Equal(new[] { "load", "show", "close" }, events);
        Assert.False(ad.IsLoaded());
        Assert.Equal(1, Sdk.AMInterstitial.showCount);
    }

    [Fact]
    public void AdsBeforeInitFailWithTheErrorNameAndShowNothing()
    {
        AMInterstitial ad = Interstitial();
        // Before Init, errors come back through the fail handlers rather than as exceptions. These
        // four calls yield three fail events, and nothing becomes visible or counted.
        ad.Load();
        ad.Show();
        Video().Load();
        Banner(AMBanner.Position.TOP).Show();
        Assert.Equal(new[] { "fail NOT_INITIALIZED", "fail NOT_INITIALIZED", "fail NOT_INITIALIZED" }, events);
        Assert.False(ad.IsLoaded());
        Assert.False(Sdk.AMBanner.visible);
        Assert.Equal(0, Sdk.AMInterstitial.showCount);
    }

    [Fact]
    public void RewardedVideoPaysItsRewardAndCloses()
    {
        AMSDK.Init("key");
        AMRewardedVideo ad = Video();
        ad.Load();
        Assert.True(ad.IsLoaded());
        ad.Show();
        Assert.Equal(new[] { "load", "show", "reward 20 coins", "close" }, events);
        Assert.False(ad.IsLoaded());
        // A second Show on the used video adds no events, so the count stays at the four above.
        ad.Show();
        Assert.Equal(4, events.Count);
    }

    [Fact]
    public void ExampleButtonsLoadThenShowAndLogEveryEvent()
    {
        Engine.Build(() => new GameObject("Example").AddComponent<LorroZaExample>());
        Engine.Step();
        Assert.Equal("User#123", Sdk.AMSDK.userIdentifier);
        Assert.True(Sdk.AMSDK.initialized);

        Engine.ClickGUI("Show Banner");
        Engine.Step();
        Assert.True(Sdk.AMBanner.visible);
        Assert.Equal(80, Sdk.AMBanner.shownGravity);
        Engine.ClickGUI("Hide Banner");
        Engine.Step();
        Assert.False(Sdk.AMBanner.visible);
        Engine.ClickGUI("Show Interstitial");
        Engine.Step();
        Engine.ClickGUI("Show Rewarded Video");
        Engine.Step();

        // Each button click loads its ad, and the ad shows as soon as it loads, so one click gives
        // load, show and, for full-screen ads, reward and close; Hide Banner logs only its click.
        Assert.Equal(new[]
        {
            "<AM>: on 'Start'",
            "<AM>: 'Show Banner' button clicked",
            "<AM>:banner OnAdDidLoad event received",
            "<AM>: banner OnAdDidShow event received",
            "<AM>: 'Hide Banner' button clicked",
            "<AM>: 'Show Interstitial' button clicked",
            "<AM>:interstitial OnAdDidLoad event received",
            "<AM>: interstitial OnAdDidShow event received",
            "<AM>: interstitial OnAdDidClose event received",
            "<AM>: 'Show Rewarded Video' button clicked",
            "<AM>:rewarded video OnAdDidLoad event received",
            "<AM>: rewarded video OnAdDidShow event received",
            "<AM>: rewarded video OnAdDidCompleteWithReward event received: 20 coins",
            "<AM>: rewarded video OnAdDidClose event received",
        }, Engine.Log);
        Assert.Equal(1, Sdk.AMInterstitial.showCount);
        Assert.Equal(1, Sdk.AMRewardedVideo.showCount);
    }

    /// <summary>
    /// Set by the Game scene builder each time that scene loads, so they point at the newest
    /// copies; they are static because RegisterScenes and its lambdas are static.
    /// </summary>
    private static Text moneyText, videoText;
    private static VideoButton videoButton;
    private static WinCanvasController win;

    private static void RegisterScenes()
    {
        Engine.RegisterScene("Menu", () => new GameObject("Ads").AddComponent<AdsManager>());
        Engine.RegisterScene("Game", () =>
        {
            // Add fills each script's fields by name, pairing a field name with the object to put
            // in it.
            Add<MoneyManager>("Money", "money_text", moneyText = Label("MoneyText"));
            new GameObject("Determinator").AddComponent<SceneDeterminator>();
            videoButton = Add<VideoButton>("Video", "text", videoText = Label("VideoText"),
                "butt", new GameObject("Butt").AddComponent<Button>(), "buttIm", new GameObject("Im").AddComponent<Image>());
            win = Add<WinCanvasController>("Win", "GUI", Panel("WinGUI"), "MidMenu", Panel("Mid", true), "Score_Text", Label("Score"),
                "Money_Text", Label("Money"), "Bonus_Text", Label("Bonus"), "text", new GameObject("Name").AddComponent<InputField>());
            win.gameObject.AddComponent<Bonus>();
        });
    }

    [Fact]
    public void GameInitsAdsOnceLoadsOnLevelFiveAndPaysAWatchedVideo()
    {
        RegisterScenes();
        PlayerPrefs.SetInt("LevelPlayed", 5);
        Engine.LoadScene("Menu");
        AdsManager first = AdsManager.current;
        // Kept to check after the second Menu load that neither the AdsManager nor the native
        // listener was replaced.
        object listener = Sdk.AMInterstitial.listener;
        Assert.True(Sdk.AMSDK.initialized);
        Assert.Equal(Sdk.AMSDK.GdprConsent.AGREE, Sdk.AMSDK.consent);

        Engine.LoadScene("Game");
        // At level 5 the Game scene asks for one interstitial and one rewarded video; one more
        // Step is needed before the video text turns on.
        Engine.Step();
        Assert.Equal(1, Sdk.AMInterstitial.loadCount);
        Assert.Equal(1, Sdk.AMRewardedVideo.loadCount);
        Engine.Step();
        Assert.True(videoText.enabled);

        // A watched video pays 20 into the money preference at once, sets the label to "20$" and
        // hides the video text.
        videoButton.ShowVideo();
        Assert.False(videoText.enabled);
        Assert.Equal(20, PlayerPrefs.GetInt("money"));
        Assert.Equal("20$", moneyText.text);

        win.OpenController(0);
        Assert.Equal(1, Sdk.AMInterstitial.showCount);

        Engine.LoadScene("Menu");
        Engine.Step();
        Assert.Same(first, AdsManager.current);
        Assert.Same(listener, Sdk.AMInterstitial.listener);
        // After the second Menu load only one AdsManager exists, so the copy built by that scene
        // does not survive beside the first.
        Assert.Single(Object.FindObjectsOfType<AdsManager>());
    }

    [Fact]
    public void LevelRulesPickWhichAdsLoadAndShow()
    {
        RegisterScenes();
        Engine.LoadScene("Menu");
        List<string> loads = new List<string>();
        // Each OnGameLoaded adds loads by level: levels 3 to 7 each load an interstitial, and only
        // levels 5 and 7 load a video, so the totals climb from "0 0" to "5 2".
        for (int level = 2; level <= 7; level++)
        {
            PlayerPrefs.SetInt("LevelPlayed", level);
            EventManager.Invoke("OnGameLoaded");
            loads.Add(Sdk.AMInterstitial.loadCount + " " + Sdk.AMRewardedVideo.loadCount);
        }
        Assert.Equal(new[] { "0 0", "1 0", "2 0", "3 1", "4 1", "5 2" }, loads);

        PlayerPrefs.SetInt("LevelPlayed", 2);
        Engine.LoadScene("Game");
        Engine.Step();
        // At level 2 the win screen shows no interstitial, even though ads loaded in the loop
        // above are still ready.
        win.OpenController(0);
        Assert.True(AdsManager.current.isAdsLoaded());
        Assert.Equal(0, Sdk.AMInterstitial.showCount);

        PlayerPrefs.SetInt("LevelPlayedSniper", 6);
        EndGameController end = null;
        // With LevelPlayedSniper at 6, building the end screen loads a sixth interstitial; OpenGUI
        // shows it and raises the sniper level to 7.
        Engine.Build(() => end = Add<EndGameController>("End", "GUI", Panel("EndGUI")));
        Assert.Equal(6, Sdk.AMInterstitial.loadCount);
        end.OpenGUI();
        Assert.Equal(1, Sdk.AMInterstitial.showCount);
        Assert.Equal(7, PlayerPrefs.GetInt("LevelPlayedSniper"));
    }

    [Fact]
    public void EachWatchedVideoPaysTwentyOnceThoughLoadedOnTwoLevels()
    {
        RegisterScenes();
        Engine.LoadScene("Menu");
        // With no video loaded yet, ShowVideo shows nothing and pays nothing.
        AdsManager.current.ShowVideo();
        Assert.Equal(0, Sdk.AMRewardedVideo.showCount);
        for (int level = 5; level <= 7; level += 2)
        {
            PlayerPrefs.SetInt("LevelPlayed", level);
            Engine.LoadScene("Game");
            // Running 0.1 seconds lets the video loaded at levels 5 and 7 turn its text on before
            // the button is pressed.
            Engine.Run(0.1f);
            Assert.True(videoText.enabled);
            videoButton.ShowVideo();
        }
        // Two watches pay 40, which is 20 each, so a video loaded on two levels is paid once per
        // watch.
        Assert.Equal(2, Sdk.AMRewardedVideo.showCount);
        Assert.Equal(40, PlayerPrefs.GetInt("money"));
        Assert.Equal("40$", moneyText.text);
    }
}
