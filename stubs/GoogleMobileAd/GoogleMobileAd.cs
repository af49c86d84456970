// Stand-in for Stan's Assets Google Mobile Ad (AdMob) facade (GoogleMobileAd): a plain stand-in, no ad network.
// Work happens in a frame hook, at the end of the frame: a banner created during a frame loads then (OnLoadedAction; shown
// then if ShowOnLoad). LoadInterstitialAd makes an interstitial ready at once (unless the host sets InterstitialFill
// false); ShowInterstitialAd shows the ready one, which the "user" closes at the end of that frame (OnInterstitialClosed).
// OnAdInAppRequest is never raised.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleMobileAd
{
    private sealed class Banner : GoogleMobileAdBanner
    {
        public bool showOnLoad = true;
        public bool loaded;
        public bool visible;

        public bool ShowOnLoad
        {
            set { showOnLoad = value; }
        }

        public event Action<GoogleMobileAdBanner> OnLoadedAction;

        public void Show()
        {
            visible = true;
        }

        public void Hide()
        {
            visible = false;
        }

        public void Load()
        {
            loaded = true;
            if (showOnLoad)
            {
                visible = true;
            }
            if (OnLoadedAction != null)
            {
                OnLoadedAction(this);
            }
        }
    }

    private static readonly List<Banner> banners = new List<Banner>();
    private static bool inited;
    private static bool interstitialReady;
    private static bool interstitialShowing;
    private static int interstitialsShown;

    static GoogleMobileAd()
    {
        EngineHost.AddFrameHook(OnFrame);
        EngineHost.AddResetHook(OnReset);
    }

    public static event Action<string> OnAdInAppRequest;

    public static event Action OnInterstitialClosed;

    /// <summary>Host: whether LoadInterstitialAd gets an ad (default true).</summary>
    public static bool InterstitialFill { get; set; } = true;

    /// <summary>Host: how many interstitials have been shown.</summary>
    public static int InterstitialsShown
    {
        get { return interstitialsShown; }
    }

    /// <summary>Host: true when some banner is shown.</summary>
    public static bool BannerVisible
    {
        get
        {
            foreach (Banner banner in banners)
            {
                if (banner.visible)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static bool IsInited
    {
        get { return inited; }
    }

    public static bool IsInterstitialReady
    {
        get { return interstitialReady; }
    }

    public static void Init()
    {
        inited = true;
    }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Banner banner = new Banner();
        banners.Add(banner);
        return banner;
    }

    public static void StartInterstitialAd()
    {
    }

    public static void LoadInterstitialAd()
    {
        if (InterstitialFill)
        {
            interstitialReady = true;
        }
    }

    public static void ShowInterstitialAd()
    {
        if (!interstitialReady)
        {
            return;
        }
        interstitialReady = false;
        interstitialShowing = true;
        interstitialsShown++;
    }

    public static void RecordInAppResolution(GADInAppResolution resolution)
    {
    }

    private static void OnFrame()
    {
        foreach (Banner banner in banners.ToArray())
        {
            if (!banner.loaded)
            {
                banner.Load();
            }
        }
        if (interstitialShowing)
        {
            interstitialShowing = false;
            if (OnInterstitialClosed != null)
            {
                OnInterstitialClosed();
            }
        }
    }

    private static void OnReset()
    {
        banners.Clear();
        inited = false;
        interstitialReady = false;
        interstitialShowing = false;
        interstitialsShown = 0;
        InterstitialFill = true;
        OnInterstitialClosed = null;
        OnAdInAppRequest = null;
    }
}
