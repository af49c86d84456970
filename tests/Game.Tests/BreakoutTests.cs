/*
 * Checks the breakout mini-game's tally and flow. Build sets up the scene with given ads and
 * best-score values, Tap starts play, and Break sends a ball collision to a block. Tests then read
 * labels, panels, the saved best score, banked coins, interstitials shown and the time scale.
 * Scoring seen here is 10 points and 1 coin per block. Coins are banked on a win or on confirmed
 * exit, but not when the last ball is lost.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BreakoutTests : EngineTest
{
    /// <summary>
    /// Set by Build; each test must call Build before using these.
    /// </summary>
    GameBreakManager game;
    Block[] blocks;
    Ball ball;

    static UILabel Label()
    {
        return Add<UILabel>("Label");
    }

    // The breakout scene: camera, ads, two blocks, a ball, and the manager with its panels and labels.
    void Build(int bestScore)
    {
        // Resets the ad counter, a static that would otherwise carry over between tests.
        LittleGameData.Game_BreakOut_Ads_Num = 0;
        // Seeds the saved best so the label and later update can be checked against it.
        PlayerPrefs.SetInt("GameBreakBestScore", bestScore);
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Add<MobileAdsManager>("Ads");
        blocks = new[] { Add<Block>("Block"), Add<Block>("Block") };
        ball = Add<Ball>("Ball");

        game = Add<GameBreakManager>("GameBreakManager");
        game.FeedbackText = Add<GUIText>("Feedback");
        game.GameNotStartedText = "Tap to start";
        game.GameFailedText = "Game over";
        game._objresult = new GameObject("Result");
        game._objmain = new GameObject("Main");
        game._objissure = new GameObject("Quit?");
        game.label_score = Label();
        game.label_best_score = Label();
        game.label_coin = Label();
        game.win_you_score = Label();
        game.win_you_coin = Label();
        game.win_best_score = Label();
        // One frame lets the manager start and show its not-started text.
        EngineHost.Frame();
    }

    void Tap()
    {
        // The button is held for exactly one frame, then released.
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        EngineHost.SetMouseButton(0, false);
    }

    void Break(Block block)
    {
        // The collision comes from the ball's object, as a real hit would.
        EngineHost.CollisionEnter2D(block.gameObject, new Collision2D(ball.gameObject));
        EngineHost.Frame();
    }

    // The player starts with PlayerPrefsKey's 200 coins.
    [Fact]
    public void BreakingEveryBlockCompletesTheLevelAndBanksTheCoins()
    {
        Build(15);
        Assert.Equal("Tap to start", game.FeedbackText.text);
        Assert.Equal("15", game.label_best_score.text);
        Tap();
        // The tap launches the ball at its launchVelocity and clears the feedback text.
        Assert.Equal(ball.launchVelocity, ball.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal("", game.FeedbackText.text);

        Break(blocks[0]);
        // A destroyed Unity object compares equal to null, so this shows the block was destroyed.
        Assert.True(blocks[0] == null);
        Assert.False(game._objresult.activeSelf);
        Break(blocks[1]);
        // An extra frame lets the completed level show the result panel.
        EngineHost.Frame();
        Assert.True(game._objresult.activeSelf);
        Assert.False(game._objmain.activeSelf);
        // Two blocks at 10 points and 1 coin each give 20 and 2, and 20 beats the seeded best of
        // 15.
        Assert.Equal("20", game.win_you_score.text);
        Assert.Equal("2", game.win_you_coin.text);
        Assert.Equal("20", game.win_best_score.text);
        Assert.Equal(20, PlayerPrefs.GetInt("GameBreakBestScore"));
        // 200 + 2 = 202.
        Assert.Equal(202, PlayerPrefsKey.GetGameCoins());

        // Escape on the result leaves through the interstitial.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.Equal(1, GoogleMobileAd.InterstitialsShown);
        Assert.Equal("SmallGamesScene", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(2, 0)]
    public void LosingTheLastBallFailsAfterAtMostTwoInterstitials(int adsBefore, int adsNow)
    {
        Build(0);
        // With 0 shown before, losing shows one interstitial; with 2 already shown, none.
        LittleGameData.Game_BreakOut_Ads_Num = adsBefore;
        Tap();
        Break(blocks[0]);
        // Moving the ball to y -7 counts as losing the last ball; two frames let the failure run.
        ball.transform.position = new Vector3(0, -7, 0);
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal(adsNow, GoogleMobileAd.InterstitialsShown);
        Assert.True(game._objresult.activeSelf);
        Assert.Equal("Game over", game.FeedbackText.text);
        // One block's 10 beats the seeded best of 0.
        Assert.Equal(10, PlayerPrefs.GetInt("GameBreakBestScore"));
        // A failed game banks nothing, so the start of 200 stays.
        Assert.Equal(200, PlayerPrefsKey.GetGameCoins());
        Assert.True(game != null);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ExitAsksThenEndsWithTheResultOrResumes(bool yes)
    {
        Build(0);
        Tap();
        Break(blocks[0]);
        game.ButtonIsExitGame();
        Assert.True(game._objissure.activeSelf);
        // The quit prompt pauses time.
        Assert.Equal(0f, Time.timeScale);

        if (yes)
        {
            game.ButtonYes();
            Assert.True(game._objresult.activeSelf);
            // Confirming banks the one block broken so far: 201.
            Assert.Equal(201, PlayerPrefsKey.GetGameCoins());
        }
        else
        {
            game.ButtonNo();
            // The velocity set while paused must survive the tap that resumes, without a relaunch.
            ball.GetComponent<Rigidbody2D>().velocity = new Vector2(-2, 5);
            Tap();
            Assert.Equal(1f, Time.timeScale);
            Assert.Equal(new Vector2(-2, 5), ball.GetComponent<Rigidbody2D>().velocity);
            Break(blocks[1]);
            EngineHost.Frame();
            // Both blocks are eventually banked: 202.
            Assert.Equal(202, PlayerPrefsKey.GetGameCoins());
        }
        Assert.False(game._objissure.activeSelf);
    }

    [Fact]
    public void ATapOnTheUiDoesNotLaunch()
    {
        Build(0);
        // A raycast hit on a UI collider makes the tap count as a UI press and not as a launch.
        EngineHost.SetRaycastHit(Add<BoxCollider>("Button"), Vector3.zero);
        Tap();
        Assert.Equal(Vector2.zero, ball.GetComponent<Rigidbody2D>().velocity);
    }
}
