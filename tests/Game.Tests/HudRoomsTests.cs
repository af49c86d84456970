/*
 * Runs the pet home HUD. Build makes the needs bars, level display and five room cameras and
 * players, with only the outdoor pair active, plus the bathroom UI. Each test then drives UIHUD's
 * room-opening calls, full sleep and time. Room changes and shown ads are counted in
 * PlayerPrefsKey and reset by Build. When an interstitial falls due on a change, the room switch
 * waits for the next frame. EngineHost.Identifier selects the per-pet behaviour, and a last test
 * pans a lone room camera by dragging.
 */
using UnityEngine;
using Xunit;

public class HudRoomsTests : EngineTest
{
    PLayerStateManager pet;
    UIHUD hud;
    UILabel coins;
    /// <summary>
    /// The outdoor Panel_Menu, shown only while outdoors.
    /// </summary>
    GameObject menu;
    /// <summary>
    /// The bathroom close-up camera, which leaving the bathroom hides.
    /// </summary>
    GameObject closeup;
    // By PLayerStateManager.Room: outdoor, living room, kitchen, bedroom, bathroom.
    GameObject[] cameras = new GameObject[5];
    GameObject[] players = new GameObject[5];

    // A need's button: its low-value background, its bar and its percentage label.
    static Transform Bar(string name)
    {
        Transform button = new GameObject(name).transform;
        new GameObject("SpriteProgressBg").transform.parent = button;
        Fill("SpriteProgress").transform.parent = button;
        UILabel label = Add<UILabel>("CurrentValue");
        // The fade is a disabled TweenAlpha to 0, so its start shows up as the label's alpha.
        TweenAlpha fade = label.gameObject.AddComponent<TweenAlpha>();
        fade.enabled = false;
        fade.to = 0;
        label.transform.parent = button;
        return button;
    }

    /// <summary>
    /// A fill sprite with a disabled TweenFill. Bars animate fillAmount, which is why tests run
    /// time before reading them.
    /// </summary>
    static UISprite Fill(string name)
    {
        UISprite sprite = Add<UISprite>(name);
        sprite.gameObject.AddComponent<TweenFill>().enabled = false;
        return sprite;
    }

    // The home scene: ads, the pet's needs, the outdoor UI, the HUD, the five rooms (the pet outdoors) and the bathroom UI.
    void Build(GameObject bedroomPlayer = null)
    {
        // Both counters are static and reset here, so each test starts with no room changes and no
        // ads shown.
        PlayerPrefsKey.changeRoomNumber = 0;
        PlayerPrefsKey.changeRoomShowAdsNumber = 0;
        Add<MobileAdsManager>("MobileAdsManager");
        pet = Add<PLayerStateManager>("PLayerStateManager");
        OutDoorUIController outdoor = Add<OutDoorUIController>("UI_OutDoor");
        outdoor.coinlabel = coins = Add<UILabel>("Coins");
        menu = new GameObject("Panel_Menu");
        menu.transform.parent = outdoor.transform;
        hud = Add<UIHUD>("UIHUD");
        hud.button_outdoor = Bar("Button_OutDoor");
        hud.button_indoor = Bar("Button_InDoor");
        hud.button_kitchenroom = Bar("Button_Kitchen");
        hud.button_bedroom = Bar("Button_BedRoom");
        hud.button_bathroom = Bar("Button_BathRoom");
        hud.current_level = Add<UILabel>("Level");
        hud.pro_currentExp = Fill("LevelBar");
        hud._panelfullsleep = new GameObject("Panel_FullSleep");
        hud._panelfullsleep.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            cameras[i] = new GameObject("Camera" + i);
            cameras[i].AddComponent<LivingRoomCameraController>();
            // Room 3 can take a caller's object as its player.
            players[i] = i == 3 && bedroomPlayer != null ? bedroomPlayer : new GameObject("Player" + i);
            cameras[i].SetActive(i == 0);
            players[i].SetActive(i == 0);
        }
        hud.outdoor_camera = cameras[0];
        hud.outdoor_player = players[0];
        hud.livingroom_camera = cameras[1];
        hud.livingroom_player = players[1];
        hud.kitchen_camera = cameras[2];
        hud.kitchen_player = players[2];
        hud.bedroom_camera = cameras[3];
        hud.bedroom_player = players[3];
        hud.bathroom_camera = cameras[4];
        hud.bathroom_player = players[4];
        hud.bathroom_statetrgger = new GameObject("StateTrigger");
        hud.bathroom_statetrgger.SetActive(false);
        BathRoomUIControl bath = Add<BathRoomUIControl>("UI_BathRoom");
        bath.mainplayer = players[4];
        bath.maincamera = cameras[4];
        bath.closeups = new[] { closeup = new GameObject("Camera_Tooth") };
        bath.buttonback = new GameObject("Button_Back");
        bath.menu = new GameObject("Menu_Bath");
        bath.menu.transform.parent = cameras[4].transform;
        EngineHost.Frame();
    }

    /// <summary>
    /// Exactly one room's camera and player are active. The outdoor menu shows only in room 0 and
    /// the StateTrigger only in room 4.
    /// </summary>
    void AssertRoom(int room)
    {
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(i == room, cameras[i].activeSelf);
            Assert.Equal(i == room, players[i].activeSelf);
        }
        Assert.Equal(room == 0, menu.activeSelf);
        Assert.Equal(room == 4, hud.bathroom_statetrgger.activeSelf);
    }

    /// <summary>
    /// The label must be the rounded percent, so a fill of 0.2 reads "20%". Low means the
    /// background is showing.
    /// </summary>
    static void AssertBar(Transform button, float fill, bool low)
    {
        Assert.Equal(fill, button.Find("SpriteProgress").GetComponent<UISprite>().fillAmount, 3);
        Assert.Equal((int)System.Math.Round(fill * 100) + "%", button.Find("CurrentValue").GetComponent<UILabel>().text);
        Assert.Equal(low, button.Find("SpriteProgressBg").gameObject.activeSelf);
    }

    [Fact]
    public void TheHudShowsTheNeedsAndEachRoomOpensAfterTheAdsTurn()
    {
        PlayerPrefsKey.SetStateHappyData(20);
        PlayerPrefsKey.SetStateSleepData(80);
        PlayerPrefsKey.SetGameCurrentExpData(9);
        // After 5 s the bars settle: 20 happiness is low and 80 sleep is not. 9 experience shows
        // level 1 at 0.2, which is 9 of 45, and coins start at 200.
        Build();
        EngineHost.Run(5);
        AssertBar(hud.button_outdoor, 0.2f, true);
        AssertBar(hud.button_bedroom, 0.8f, false);
        Assert.Equal("1", hud.current_level.text);
        Assert.Equal(0.2f, hud.pro_currentExp.fillAmount, 3);
        Assert.Equal("200", coins.text);

        // The label fades when the bar's tween ends, though its last step misses 0.05 by a rounding.
        pet.ChangeValueHappy(-15);
        EngineHost.Run(4);
        Assert.Equal(0, hud.button_outdoor.Find("CurrentValue").GetComponent<UILabel>().alpha);

        // After no ads the first change is due, as (0 + 2)(0 + 1) / 2 = 1. The ad shows and the
        // room stays outdoor until the next frame. Sleep 80 with 200 coins offers full sleep.
        hud.OpenBedRoomScene();
        Assert.Equal(1, GoogleMobileAd.InterstitialsShown);
        AssertRoom(0);
        EngineHost.Frame();
        AssertRoom(3);
        Assert.True(hud._panelfullsleep.activeSelf);

        // Full sleep costs 50 coins, fills sleep and moves the experience bar from 9/45 to 29/45.
        hud.ButtonFullSleep();
        Assert.Equal("150", coins.text);
        Assert.False(hud._panelfullsleep.activeSelf);
        EngineHost.Run(3);
        AssertBar(hud.button_bedroom, 1, false);
        Assert.Equal(29f / 45, hud.pro_currentExp.fillAmount, 3);

        // After an ad the next one waits for three room changes; opening the room already open is not one.
        hud.OpenLivingRoomScene();
        AssertRoom(1);
        // A camera nudged right stays put when its own room is reopened, but it is back at zero
        // after another room opens.
        cameras[1].transform.localPosition = Vector3.right;
        hud.OpenLivingRoomScene();
        Assert.Equal(Vector3.right, cameras[1].transform.localPosition);
        hud.OpenKitchenScene();
        AssertRoom(2);
        Assert.Equal(Vector3.zero, cameras[1].transform.localPosition);
        // This is the third counted change after one ad, meeting (1 + 2)(1 + 1) / 2 = 3.
        hud.OpenBathRoomScene();
        Assert.Equal(2, GoogleMobileAd.InterstitialsShown);
        EngineHost.Frame();
        AssertRoom(4);

        // Going outdoors hides a bathroom close-up left open.
        closeup.SetActive(true);
        hud.OpenOutDoorScene();
        AssertRoom(0);
        Assert.False(closeup.activeSelf);
    }

    [Theory]
    [InlineData(88, 50, true)]
    [InlineData(88.5f, 200, false)]
    [InlineData(50, 49, false)]
    public void TheBedroomOffersFullSleepWhenSleepyAndAffordable(float sleep, int coinsHeld, bool offered)
    {
        // Full sleep is offered at sleep 88 with 50 coins, but not at 88.5, nor with 49 coins, one
        // short of what it charged above.
        PlayerPrefsKey.SetStateSleepData(sleep);
        PlayerPrefs.SetInt("GameCoins", coinsHeld);
        Build();

        hud.OpenBedRoomScene();
        EngineHost.Frame();

        Assert.Equal(offered, hud._panelfullsleep.activeSelf);
    }

    // After n ads, the next needs (n + 2)(n + 1) / 2 room changes, and a ready interstitial.
    [Theory]
    [InlineData(true, 3, 8, false)]
    [InlineData(false, 0, 0, false)]
    public void AnAdShowsOnlyWhenReadyAndEnoughRoomsHaveChanged(bool fill, int adsShown, int changes, bool ad)
    {
        // With 3 ads shown the next needs 5 × 4 / 2 = 10 changes, and this kitchen change is only
        // the ninth. Without fill nothing shows, though the first change is due. Either way the
        // room switches at once.
        GoogleMobileAd.InterstitialFill = fill;
        Build();
        PlayerPrefsKey.changeRoomShowAdsNumber = adsShown;
        PlayerPrefsKey.changeRoomNumber = changes;

        hud.OpenKitchenScene();

        Assert.Equal(ad ? 1 : 0, GoogleMobileAd.InterstitialsShown);
        AssertRoom(ad ? 0 : 2);
        EngineHost.Frame();
        AssertRoom(2);
    }

    // A giraffe build hands the room's pet to the conversation and moves the settings button.
    [Fact]
    public void AGiraffeBuildTalksThroughThePetOfTheRoom()
    {
        // The identifier selects the giraffe path, and PetScene is disposed at the end. Its mic
        // object stands in as the bedroom player.
        EngineHost.Identifier = "com.zone.talking.pets.giraffe";
        using (PetScene scene = new PetScene())
        {
            Build(scene.mic.gameObject);
            hud.plc = scene.plc;
            hud.SettingButton = new GameObject("Button_Setting").transform;

            // In the bedroom, plc gets the room's mic and ani and the settings button sits at y
            // 110. Outdoors, _micctl is cleared and the button returns to 250.
            hud.OpenBedRoomScene();
            EngineHost.Frame();
            Assert.Same(scene.mic, scene.plc._micctl);
            Assert.Same(scene.ani, scene.plc._Aniset);
            Assert.Equal(110, hud.SettingButton.localPosition.y);

            hud.OpenOutDoorScene();
            Assert.Null(scene.plc._micctl);
            Assert.Equal(250, hud.SettingButton.localPosition.y);
        }
    }

    [Fact]
    public void ADalmatianBuildClosesTheWeatherIndoors()
    {
        EngineHost.Identifier = "com.zone.talking.pets.dalmatian";
        Build();
        // Opening an indoor room hides the weather object.
        CongnizeWeatherDal weather = Add<CongnizeWeatherDal>("Weather");
        weather.weathers = new[] { new GameObject("Rain") };

        hud.OpenKitchenScene();
        EngineHost.Frame();

        Assert.False(weather.weathers[0].activeSelf);
    }

    // Dragging 300 px left pans the room's camera right, at most 2 units; not while CanMove is off.
    [Theory]
    [InlineData(true, 2)]
    [InlineData(false, 0)]
    public void DraggingPansTheRoomCameraWithinItsRange(bool canMove, float x)
    {
        LivingRoomCameraController cam = Add<LivingRoomCameraController>("Camera");
        cam.CanMove = canMove;
        // The press at x 600 and the frame at x 300 make a 300 px drag to the left.
        EngineHost.MousePosition = new Vector3(600, 300, 0);
        EngineHost.SetMouseButton(0, true);
        EngineHost.Frame();
        EngineHost.MousePosition = new Vector3(300, 300, 0);
        EngineHost.Frame();

        Assert.Equal(x, cam.transform.localPosition.x, 3);
    }
}
