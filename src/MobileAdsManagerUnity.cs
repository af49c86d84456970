public partial class MobileAdsManager
{
    /// <summary>
    /// Called from Awake; initializes Unity Ads with its configured game id unless this has already
    /// happened, as AdsVideo.Start may also do.
    /// </summary>
    private void InitUnityAds()
    {
        if (!UnityEngine.Advertisements.Advertisement.isInitialized)
        {
            UnityEngine.Advertisements.Advertisement.Initialize(UnityEngine.Advertisements.Advertisement.gameId);
        }
    }

    //Video Ads is available
    public bool isVideoAdReady()
    {
        // Checks the "video" placement, the one ShowAd shows.
        return UnityEngine.Advertisements.Advertisement.IsReady("video");
    }

    //Show Video Ads
    public void ShowAd()
    {
        // Does nothing when the "video" placement is not ready.
        if (UnityEngine.Advertisements.Advertisement.IsReady("video"))
        {
            UnityEngine.Advertisements.Advertisement.Show("video");
        }
    }

    /// <summary>
    /// Shows the "rewardedVideo" placement only when it is ready, passing ShowOptions that carry a
    /// result callback.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            var options = new UnityEngine.Advertisements.ShowOptions { resultCallback = result => { if (result == UnityEngine.Advertisements.ShowResult.Finished) { }; } };
            UnityEngine.Advertisements.Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Unlike ShowAd, this skips the readiness check and calls Show directly.
    /// </summary>
    public void ShowVideoAd()
    {
        UnityEngine.Advertisements.Advertisement.Show("video");
    }

    public bool isRewardedAdReady()
    {
        // Checks the "rewardedVideo" placement, the one ShowRewardedAd shows.
        return UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo");
    }
}
