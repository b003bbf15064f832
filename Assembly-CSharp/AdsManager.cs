/*
 * Keeps one persistent ad manager that sets up interstitial and rewarded ads at startup, loads
 * them after each "OnGameLoaded" event depending on the saved level count, and shows them on
 * request; a finished rewarded video pays 20 money only when ShowVideo started it.
 */
using UnityEngine;
using LorroZa.Api;

public class AdsManager : MonoBehaviour
{
    public static AdsManager current;
    private const string APP_KEY = "YOUR_APP_KEY";
    private bool isReadyToGet = false;
    private AMInterstitial interstitialAd;
    private AMRewardedVideo rewardedVideo;

    private void Awake()
    {
        // The first instance becomes the shared one and survives scene loads; later copies remove
        // this component from their object.
        if (current == null)
        {
            current = this;
            DontDestroyOnLoad(current.gameObject);
            InitAds();
        } else
        {
            Destroy(this);
        }
    }

    private void OnEnable()
    {
        EventManager.AddListener("OnGameLoaded", LoadInterstitial);
    }

    private void OnDisable()
    {
        EventManager.RemoveListener("OnGameLoaded", LoadInterstitial);
    }

    private void InitAds()
    {
        AMSDK.SetUserConsent(true);
        AMSDK.Init(APP_KEY);
        interstitialAd = new AMInterstitial();
        rewardedVideo = new AMRewardedVideo();
        rewardedVideo.OnAdDidCompleteWithReward += HandleOnAdDidCompleteWithReward;
    }

    /// <summary>
    /// "LevelPlayed" is the counter advanced on each win; e.g. 3 or 4 loads only the interstitial,
    /// while 5 loads both, because rewarded ads need an odd count above 3.
    /// </summary>
    private void LoadInterstitial()
    {
        int level = PlayerPrefs.GetInt("LevelPlayed", 0);
        if (level > 2)
        {
            interstitialAd.Load();
        }
        if (level > 3 && (level % 2 == 1))
        {
            rewardedVideo.Load();
        }
    }
    public void LoadInterstitialAds()
    {
        interstitialAd.Load();
    }
    
    private void HandleOnAdDidCompleteWithReward(object sender, AMRewardEventArgs args)
    {
        // The flag pays a reward once per video shown through ShowVideo and ignores any other
        // completion.
        if (isReadyToGet)
        {
            MoneyManager.instance.AddMoney(20);
            MoneyManager.instance.DisplayMoney();
            isReadyToGet = false;
        }
    }

    public void ShowInterstitialAds()
    {
        if (interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
    }

    public void ShowVideo()
    {
        if (rewardedVideo.IsLoaded())
        {
            isReadyToGet = true;
            rewardedVideo.Show();
        }
    }

    public bool isVideoLoaded()
    {
        return rewardedVideo.IsLoaded();
    }

    public bool isAdsLoaded()
    {
        return interstitialAd.IsLoaded();
    }
}
