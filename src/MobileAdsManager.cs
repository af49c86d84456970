/*
 * Sets up and controls ads for a scene: a Google Mobile Ads smart banner, an interstitial, and
 * Unity Ads initialization from the other half of this partial class. Awake publishes the instance
 * in the static main field, initializes the Google SDK if needed, creates the banner and starts
 * loading the first interstitial. ShowInterstitialAds remembers a target scene in NextSceneName.
 * That scene loads right away when no interstitial is ready, or otherwise after the ad closes, at
 * which point the next interstitial is requested.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public partial class MobileAdsManager : MonoBehaviour {
    GoogleMobileAdBanner banner;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened manager.
    /// </summary>
    public static MobileAdsManager main;

    public bool BannerAdsIsTop;
    public bool ShowBannerAdsOnStart = true;
    string NextSceneName = string.Empty;

    private void Awake()
    {
        main = this;

        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
        }

        InitBannerAds();
        InitInterstitalAds();
        InitUnityAds();
    }

    private void InitBannerAds()
    {
        if (BannerAdsIsTop)
        {
            banner = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
        }
        else
        {
            banner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
        }
        banner.OnLoadedAction += OnBannerLoadedAction;
        // The banner is not shown automatically; OnBannerLoadedAction decides from
        // ShowBannerAdsOnStart.
        banner.ShowOnLoad = false;
    }

    private void InitInterstitalAds()
    {
        GoogleMobileAd.OnAdInAppRequest += OnAdInAppRequest;

        GoogleMobileAd.StartInterstitialAd();
        GoogleMobileAd.LoadInterstitialAd();
    }

    private void OnAdInAppRequest(string obj)
    {
        GoogleMobileAd.RecordInAppResolution(GADInAppResolution.GADInAppResolutionBackground);
    }

    private void OnBannerLoadedAction(GoogleMobileAdBanner banner)
    {
        // Unsubscribing here limits the automatic show to the first load.
        banner.OnLoadedAction -= OnBannerLoadedAction;
        if (ShowBannerAdsOnStart)
        {
            banner.Show();
        }
    }

    public void ShowBannerAds()
    {
        if (banner != null)
        {
            banner.Show();
        }
    }

    public void HideBannerAds()
    {
        if (banner != null)
        {
            banner.Hide();
        }
    }

    public void ShowInterstitialAds(string nextScene = "")
    {
        NextSceneName = nextScene;
        if (GoogleMobileAd.IsInterstitialReady)
        {
            // Subscribed for each show and removed again in OnInterstitialClosed, so the handler
            // runs once per displayed ad.
            GoogleMobileAd.OnInterstitialClosed += OnInterstitialClosed;
            GoogleMobileAd.ShowInterstitialAd();
        }
        else if (!NextSceneName.Equals(string.Empty))
        {
            SceneManager.LoadScene(NextSceneName);
        }
    }

    public bool IsInterstitialReady()
    {
        return GoogleMobileAd.IsInterstitialReady;
    }

    private void OnInterstitialClosed()
    {
        GoogleMobileAd.OnInterstitialClosed -= OnInterstitialClosed;
        GoogleMobileAd.LoadInterstitialAd();
        // An empty NextSceneName leaves the current scene in place.
        if (!NextSceneName.Equals(string.Empty))
        {
            SceneManager.LoadScene(NextSceneName);
        }
    }

    public void OnDestroy()
    {
        banner.OnLoadedAction -= OnBannerLoadedAction;
        GoogleMobileAd.OnAdInAppRequest -= OnAdInAppRequest;
        HideBannerAds();
    }

}
