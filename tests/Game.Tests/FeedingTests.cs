/*
 * Plays the dragon feeding game end to end through a test host. Build loads the Feeding scene and
 * wires a GameManager, DragonControl and Spawner by hand. It registers the prefabs they clone, so
 * copies appear as "Name(Clone)" and can be counted. The start button's click calls StartGame on
 * all three in the order added. Tests then move time, the pointer and collisions forward and read
 * the texts, panels, saved high score, interstitial count and time scale. Escape handling and the
 * main menu's high score are checked on their own.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FeedingTests : EngineTest
{
    Feeding.GameManager game;
    DragonControl dragon;
    Spawner spawner;
    Button startButton;

    /// <summary>
    /// Registers go under its own name so the game can spawn it. The resulting clones are counted
    /// by name with Count.
    /// </summary>
    static GameObject Asset(GameObject go)
    {
        EngineHost.RegisterPrefab(go.name, go);
        return go;
    }

    /// <summary>
    /// The pop-up text prefab keeps a RectTransform, a Text and an AudioSource on one object.
    /// </summary>
    static GameObject TextPrefab(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<RectTransform>();
        go.AddComponent<Text>();
        go.AddComponent<AudioSource>();
        return go;
    }

    static Text Label()
    {
        return Add<Text>("Text");
    }

    // The feeding scene: camera, ads, game manager with its panels and texts, the dragon, a fruit spawner and
    // the start button that starts all three.
    void Build()
    {
        // Loading Feeding first makes it the active scene, which the Escape cases expect to see
        // reloaded.
        SceneManager.LoadScene("Feeding");
        EngineHost.Frame();
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraController>();
        cam.transform.position = new Vector3(0, 0, -10);
        Add<MobileAdsManager>("Ads");

        game = Add<Feeding.GameManager>("GameManager");
        game.gameObject.AddComponent<AudioSource>();
        game.AudioSet = game.GetComponent<AudioSource>();
        game.musicPlayer = Add<AudioSource>("Music").gameObject;
        game.canvas = Add<Canvas>("Canvas");
        game.Panel_Menu = new GameObject("Panel_Menu");
        // The four panels are set by field name through reflection and start hidden. Panel_Menu
        // alone is left shown.
        foreach (string panel in new[] { "Panel_Help", "Panel_HighScore", "Panel_Pause", "Panel_Lose" })
        {
            GameObject go = new GameObject(panel);
            go.SetActive(false);
            typeof(Feeding.GameManager).GetField(panel).SetValue(game, go);
        }
        game.scoreText = Label();
        game.comboText = Label();
        game.timeText = Label();
        game.HighScoreText = Label();
        GameObject scoreUp = TextPrefab("ScoreUp");
        scoreUp.AddComponent<ScoreUp>();
        game.scoreUpPrefab = Asset(scoreUp);
        game.timeAddUpPrefab = Asset(TextPrefab("TimeAddUp"));
        GameObject beat = new GameObject("HighScoreBeat");
        beat.AddComponent<AudioSource>();
        beat.AddComponent<HighScoreBeat>();
        game.highScoreBeatPrefeb = Asset(beat);
        game.gameOverTimesUpPrefab = Asset(new GameObject("TimesUp"));

        dragon = Add<DragonControl>("Dragon");
        dragon.gameObject.AddComponent<Rigidbody2D>();
        dragon.gameObject.AddComponent<AudioSource>();
        dragon.transform.localPosition = new Vector3(0, -3, 0);
        // A single null clip gives the eat sound an entry to pick without a real asset.
        dragon.sndDragonEat = new AudioClip[] { null };
        dragon.gameManager = game;
        game.dragon = dragon.gameObject;

        GameObject fruit = new GameObject("Fruit");
        fruit.AddComponent<SpriteRenderer>();
        fruit.AddComponent<CircleCollider2D>();
        // The fruit prefab carries one sprite, F01. Touch hands the dragon objects with their own
        // sprite names, F01, F02 or F13.
        fruit.AddComponent<Fruit>().sprites = new[] { new Sprite { name = "F01" } };
        fruit.AddComponent<Rigidbody2D>();
        fruit.AddComponent<InstanceSpeed>().speed = new Vector2(0, -3);
        spawner = Add<Spawner>("Spawner");
        spawner.transform.localPosition = new Vector3(0, 6, 0);
        spawner.prefabs = new[] { Asset(fruit) };
        spawner.gameManager = game;

        startButton = Add<Button>("Start");
        startButton.onClick.AddListener(game.StartGame);
        startButton.onClick.AddListener(dragon.StartGame);
        startButton.onClick.AddListener(spawner.StartGame);
        // A frame lets every new component start before a test clicks.
        EngineHost.Frame();
    }

    /// <summary>
    /// Fakes the dragon touching a new object of that name through a 2D trigger. The optional
    /// sprite name sets which fruit it is.
    /// </summary>
    GameObject Touch(string name, string sprite = null)
    {
        GameObject go = new GameObject(name);
        if (sprite != null)
        {
            go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        }
        EngineHost.TriggerEnter2D(dragon.gameObject, go.AddComponent<CircleCollider2D>());
        return go;
    }

    /// <summary>
    /// Counts live objects of that name anywhere, clones included.
    /// </summary>
    static int Count(string name)
    {
        return Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == name);
    }

    [Fact]
    public void DragonFeedingRunsFromTheStartButtonToTheLosePanel()
    {
        // The saved best is 2, so the score of 4 below beats it.
        PlayerPrefs.SetInt("highScore", 2);
        Build();
        EngineHost.Click(startButton.gameObject);
        Assert.False(game.Panel_Menu.activeSelf);
        // By 2.1 s two whole seconds have ticked off the clock and one fruit has spawned.
        EngineHost.Run(2.1f);
        Assert.Equal("<color=#FFFFFFFF>43</color>", game.timeText.text);
        Assert.Equal(1, Count("Fruit(Clone)"));
        Assert.Equal(1, Count("Fruit(Clone)"));

        // The dragon heads for the pointer at ten times the gap, and stops at its edge.
        EngineHost.MousePosition = new Vector3(640 + 30, 360, 10);
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        Assert.Equal(3f, dragon.GetComponent<Rigidbody2D>().velocity.x, 3);
        EngineHost.MousePosition = new Vector3(640 + 500, 360, 10);
        // Placed at x 3, past the edge, the dragon is pulled back to 2.2 and stopped, although the
        // pointer is far to the right.
        dragon.transform.localPosition = new Vector3(3, -3, 0);
        EngineHost.Frame();
        Assert.Equal(Vector2.zero, dragon.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(2.2f, dragon.transform.localPosition.x);
        EngineHost.SetMouseButton(0, false);

        // F01 twice builds X2, then F02 drops back to X1. A score of 4 fits one point times the
        // combo, 1 + 2 + 1, and the last pop-up's +1.
        Touch("Fruit", "F01");
        Touch("Fruit", "F01");
        Assert.Equal("<color=#FF7B07FF>X2</color>", game.comboText.text);
        Touch("Fruit", "F02");
        Assert.Equal("4", game.scoreText.text);
        Assert.Equal("<color=#FFED00FF>X1</color>", game.comboText.text);
        // Beating the saved 2 saves 4 and spawns the banner once.
        Assert.Equal(4, PlayerPrefs.GetInt("highScore"));
        Assert.Equal(1, Count("HighScoreBeat(Clone)"));

        // The last Text under the canvas is the newest pop-up. It rises for about 0.3 s, then
        // holds while fading to alpha 0, and is destroyed by 0.9 s.
        Text pop = game.canvas.GetComponentsInChildren<Text>().Last();
        Assert.Equal("<color=#FFED00FF>+1</color>", pop.text);
        EngineHost.Run(0.3f);
        float stoppedAt = pop.transform.localPosition.y;
        EngineHost.Run(0.35f);
        Assert.Equal(stoppedAt, pop.transform.localPosition.y);
        Assert.Equal(0f, pop.alpha);
        EngineHost.Run(0.25f);
        Assert.True(pop == null);

        // An object named TimeAddItem, with no sprite, raises the shown time.
        Touch("TimeAddItem");
        Assert.Equal("<color=#FFFFFFFF>45</color>", game.timeText.text);

        GameObject explosion = new GameObject("Explosion");
        explosion.AddComponent<GFXExplotion>();
        // On contact the bomb is destroyed, one explosion appears, play stops and the dragon
        // falls.
        GameObject bomb = new GameObject("Bomb");
        bomb.AddComponent<Bomb>().explosion = Asset(explosion);
        EngineHost.TriggerEnter2D(dragon.gameObject, bomb.AddComponent<CircleCollider2D>());
        EngineHost.Frame();
        Assert.True(bomb == null);
        Assert.Equal(1, Count("Explosion(Clone)"));
        Assert.False(dragon.canPlay);
        Assert.True(dragon.GetComponent<Rigidbody2D>().velocity.y < 0f);

        // The host's physics lets the dragon fall off the screen.
        dragon.transform.localPosition = new Vector3(0, -11, 0);
        EngineHost.Frame();
        EngineHost.Frame();
        // Once below y −11 the dragon is removed and the camera has left y 0. After four seconds
        // one interstitial has shown, along with the lose panel.
        Assert.True(dragon == null);
        Assert.NotEqual(0f, Camera.main.transform.position.y);
        EngineHost.Run(4f);
        Assert.Equal(1, GoogleMobileAd.InterstitialsShown);
        Assert.True(game.Panel_Lose.activeSelf);
        Assert.True(game.GameIsOver);
    }

    [Fact]
    public void TimeUpEndsTheGameAndTheSpawnersStopAfterTheSpawnInFlight()
    {
        // No interstitial is ready in this test, so none is counted even at game over.
        GoogleMobileAd.InterstitialFill = false;
        Build();
        // With a 2-second clock, by 2.1 s the text reads 0 and TimesUp has spawned once. A fixed
        // 1.5 s delay gives exactly one fruit, at an x between −2 and 1.75.
        game.time = 2;
        spawner.delayRange = new Vector2(1.5f, 1.5f);
        EngineHost.Click(startButton.gameObject);
        EngineHost.Run(2.1f);
        Assert.Equal("<color=#FF3000FF>0</color>", game.timeText.text);
        Assert.Equal(1, Count("TimesUp(Clone)"));
        Assert.Equal(1, Count("Fruit(Clone)"));
        Assert.InRange(Object.FindObjectOfType<Fruit>().transform.localPosition.x, -2f, 1.75f);

        EngineHost.Run(4f);
        Assert.True(game.Panel_Lose.activeSelf);
        Assert.Equal(0, GoogleMobileAd.InterstitialsShown);
        // One spawn was already waiting when the game ended.
        int spawned = Count("Fruit(Clone)");
        // Over the next 5 s only that one more fruit arrives.
        EngineHost.Run(5f);
        Assert.Equal(spawned + 1, Count("Fruit(Clone)"));
    }

    [Fact]
    public void AFirstEverGameSavesItsScoreWithoutTheBanner()
    {
        // With no saved best, the first point saves 1 and spawns no banner.
        Build();
        EngineHost.Click(startButton.gameObject);
        Touch("Fruit", "F13");
        Assert.Equal(1, PlayerPrefs.GetInt("highScore"));
        Assert.Equal(0, Count("HighScoreBeat(Clone)"));
    }

    [Theory]
    [InlineData("Panel_Help", "Panel_Menu")]
    [InlineData("Panel_HighScore", "Panel_Menu")]
    [InlineData("Panel_Menu", "SmallGamesScene")]
    [InlineData("Panel_Lose", "Feeding")]
    [InlineData("Panel_Pause", "Feeding")]
    [InlineData(null, "Panel_Pause")]
    public void EscapeWalksThePanelsBack(string open, string expected)
    {
        // Menu is hidden first so each case starts from only the panel it opens, or from none in
        // the null case. Pause is opened through ShowPause and a frame rather than a bare
        // SetActive.
        Build();
        game.Panel_Menu.SetActive(false);
        if (open == "Panel_Pause")
        {
            game.ShowPause();
            EngineHost.Frame();
        }
        else if (open != null)
        {
            ((GameObject)typeof(Feeding.GameManager).GetField(open).GetValue(game)).SetActive(true);
        }
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();

        // Help and HighScore return to the menu at time scale 1 without an ad. With nothing open,
        // Escape pauses at scale 0 and shows one interstitial. The scene cases destroy the game
        // and leave scale 1: the menu goes to SmallGamesScene, while Lose and Pause reload
        // Feeding.
        if (expected.StartsWith("Panel"))
        {
            Assert.True(((GameObject)typeof(Feeding.GameManager).GetField(expected).GetValue(game)).activeSelf);
            Assert.Equal(open == null ? 0f : 1f, Time.timeScale);
            Assert.Equal(open == null ? 1 : 0, GoogleMobileAd.InterstitialsShown);
        }
        else
        {
            Assert.True(game == null);
            Assert.Equal(expected, SceneManager.GetActiveScene().name);
            Assert.Equal(1f, Time.timeScale);
        }
    }

    [Fact]
    public void AGameStartedFromTheMenuAfterPauseRunsItsTimerOnce()
    {
        // After start, pause, back and a second start, the clock must still tick once a second,
        // reading 43 at 2.1 s, with one fruit spawned.
        Build();
        EngineHost.Click(startButton.gameObject);
        game.ShowPause();
        EngineHost.Frame();
        game.PauseBack();
        EngineHost.Click(startButton.gameObject);
        EngineHost.Run(2.1f);
        Assert.Equal("<color=#FFFFFFFF>43</color>", game.timeText.text);
        Assert.Equal(1, Count("Fruit(Clone)"));
    }

    [Fact]
    public void TheMainMenuShowsTheSavedHighScore()
    {
        // On the first frame the saved 17 is appended to the label's existing text.
        PlayerPrefs.SetInt("highScore", 17);
        MainManager menu = Add<MainManager>("Menu");
        menu.highScoreText = Label();
        menu.highScoreText.text = "Best: ";
        menu.debugConsoleText = Label();
        EngineHost.Frame();
        Assert.Equal("Best: 17", menu.highScoreText.text);
    }
}
