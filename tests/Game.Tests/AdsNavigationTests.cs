/*
 * Drives the game's ad and navigation components through EngineHost's frame loop and checks the
 * results: banner and interstitial state on GoogleMobileAd, the active scene, the coin balance
 * from PlayerPrefsKey, the opened URL and which objects are active. Each test builds its objects,
 * sets the fake ad fill or readiness, advances time with Frame or Run, and then asserts.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AdsNavigationTests : EngineTest, IDisposable
{
    // MoreCloseTime is the game's own static: put it back for the tests that follow.
    public new void Dispose()
    {
        PlayerPrefsKey.MoreCloseTime = 0;
        base.Dispose();
    }

    static CommonGamesControl Hub()
    {
        CommonGamesControl hub = Add<CommonGamesControl>("CommonGamesControl");
        hub.AudioSet = hub.gameObject.AddComponent<AudioSource>();
        hub.ClickButtonSound = EngineHost.CreateAudioClip("Click", 0.2f);
        return hub;
    }

    /// <summary>
    /// Stays empty until a requested load has been carried out at the end of a frame.
    /// </summary>
    static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    // The small-games hub: the banner, the more-apps panel at start, and a game loaded once a tap
    // is no longer the one that closed the panel.
    [Fact]
    public void TheHubShowsTheBannerAndMoreAppsAndLoadsAGame()
    {
        Add<MobileAdsManager>("MobileAdsManager");
        CommonGamesControl hub = Hub();
        MoreAppFullScene more = Add<MoreAppFullScene>("MoreAppFullScene");
        more.MorePanel = new GameObject("MorePanel");
        more.Games = new[] { new GameObject("Game0"), new GameObject("Game1"), new GameObject("Game2") };
        more.IsShowInStart = true;

        EngineHost.Frame();
        Assert.True(GoogleMobileAd.BannerVisible);
        Assert.True(more.MorePanel.activeSelf);
        // Exactly one of the three game tiles is shown, and its index in Games picks the URL that
        // ClickLink must open.
        GameObject game = Assert.Single(more.Games, g => g.activeSelf);
        more.ClickLink();
        Assert.Equal(G.more_game_url[Array.IndexOf(more.Games, game)], EngineHost.OpenedURL);

        EngineHost.Run(1);
        more.CloseMorePanel();
        Assert.False(more.MorePanel.activeSelf);
        // Timing: the panel closes at 1 s, and nothing has loaded 0.4 s after the first
        // LoadSmallGames call. A second call 0.6 s after closing loads the scene on the next
        // frame.
        hub.LoadSmallGames("SceneGameBreak");
        EngineHost.Run(0.4f);
        Assert.Equal("", Scene());
        EngineHost.Run(0.2f);
        hub.LoadSmallGames("SceneGameBreak");
        EngineHost.Frame();
        Assert.Equal("SceneGameBreak", Scene());
        Assert.False(GoogleMobileAd.BannerVisible);
    }

    [Fact]
    public void TheBannerShowsOnLoadOnlyIfAsked()
    {
        Add<MobileAdsManager>("MobileAdsManager").ShowBannerAdsOnStart = false;
        EngineHost.Frame();
        Assert.False(GoogleMobileAd.BannerVisible);
    }

    // Back (the button, or Escape) loads the previous scene when the interstitial closes, or at
    // once when none is ready; a closed one is followed by a new request. With nothing saved it is
    // the living room.
    [Theory]
    [InlineData(true, false)]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public void BackGoesToThePreviousSceneThroughTheInterstitial(bool ready, bool escape)
    {
        // Cases: ready with the button shows one interstitial and ends in the saved SceneGames.
        // Ready with Escape has nothing saved and ends in SceneLivingRoom. No fill with the button
        // shows none and loads SceneGames at once.
        GoogleMobileAd.InterstitialFill = ready;
        if (!escape)
            PlayerPrefs.SetString("PreviousScene", "SceneGames");
        Add<MobileAdsManager>("MobileAdsManager");
        CommonGamesControl hub = Hub();
        EngineHost.Run(1);

        if (escape)
            EngineHost.PressKey(KeyCode.Escape);
        else
            hub.BackToScene();
        // One frame is enough: within it the interstitial shows and closes, and the load runs at
        // its end.
        EngineHost.Frame();

        Assert.Equal(ready ? 1 : 0, GoogleMobileAd.InterstitialsShown);
        Assert.Equal(ready, GoogleMobileAd.IsInterstitialReady);
        Assert.Equal(escape ? "SceneLivingRoom" : "SceneGames", Scene());
    }

    [Theory]
    [InlineData(false, 210)]
    [InlineData(true, 200)]
    public void AFinishedRewardedVideoGivesTenCoinsOrTheCoinAnimation(bool animation, int coins)
    {
        AdsVideo box = Add<AdsVideo>("AdsVideo");
        box.IsReward = true;
        box.CoinText = Add<UILabel>("Coins");
        if (animation)
        {
            box.GiveCoinAni = new GameObject("GiveCoinAni");
            box.GiveCoinAni.SetActive(false);
        }
        EngineHost.Frame();
        Assert.Equal("200", box.CoinText.text);

        EngineHost.Click(box.gameObject);

        Assert.Equal(coins, PlayerPrefsKey.GetGameCoins());
        Assert.Equal(coins.ToString(), box.CoinText.text);
        Assert.Equal(animation, box.GiveCoinAni != null && box.GiveCoinAni.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TheRewardButtonsShowOnlyWhenAVideoIsReady(bool ready)
    {
        EngineHost.AdsReady = ready;
        AdsVideo box = Add<AdsVideo>("AdsVideo");
        box.IsReward = true;
        GameObject panel = new GameObject("Panel_FreeBoost");
        // Built inactive so FreeBoostStart starts up only at SetActive(true), after rewardButton
        // has been assigned.
        panel.SetActive(false);
        FreeBoostStart boost = panel.AddComponent<FreeBoostStart>();
        boost.rewardButton = new GameObject("Button_Reward");

        panel.SetActive(true);
        EngineHost.Frame();

        Assert.Equal(ready, box.gameObject.activeSelf);
        Assert.Equal(ready, boost.rewardButton.activeSelf);
    }

    // The load box polls at about 1, 3, 5 and 7 s; the fourth poll still looks, then it stops.
    [Theory]
    [InlineData(6, true)]
    [InlineData(7.5f, false)]
    public void TheLoadBoxPollsForAVideoAndTakesTapsOnceShown(float readyAt, bool shown)
    {
        // Ready at 6 s, the poll near 7 s finds the video and shows ChildBox, so the later tap
        // pays 10, giving 210. Ready at 7.5 s, every poll has already passed, so the box stays
        // hidden and the balance stays 200.
        EngineHost.AdsReady = false;
        AdsVideo box = Add<AdsVideo>("AdsVideo");
        box.IsLoad = true;
        box.ChildBox = new GameObject("Box");
        box.ChildBox.SetActive(false);
        EngineHost.Run(readyAt);
        EngineHost.AdsReady = true;
        // This tap comes right after the video becomes ready, before any poll has shown the box,
        // so the balance stays 200.
        EngineHost.Click(box.gameObject);
        Assert.Equal(200, PlayerPrefsKey.GetGameCoins());

        // Runs on to 10 s in total, past the last poll in both cases.
        EngineHost.Run(10 - readyAt);
        EngineHost.Click(box.gameObject);

        Assert.Equal(shown, box.ChildBox.activeSelf);
        Assert.Equal(shown ? 210 : 200, PlayerPrefsKey.GetGameCoins());
    }
}
