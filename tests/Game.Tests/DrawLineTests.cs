/*
 * Checks the line-drawing mini game. Escape opens an exit prompt that pauses the game manager and
 * turns off the camera. No resumes, and Yes shows the result. A later Escape banks the coins,
 * shows an interstitial ad and returns to the small games scene. The second test checks that
 * DrawLinePath lays out a closed regular polygon.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DrawLineTests : EngineTest
{
    [Fact]
    public void EscapeAsksNoResumesYesShowsTheResultAndLeavingBanksTheCoins()
    {
        Add<MobileAdsManager>("Ads");
        UIEvents ui = Add<UIEvents>("UI");
        ui._obj_result = new GameObject("Result");
        ui._obj_result.SetActive(false);
        ui._obj_isexit = new GameObject("Exit?");
        ui._obj_isexit.SetActive(false);
        ui._manager = Add<GameDrawLine.GameManager>("GameManager");
        ui.PlayerCamera = Add<Camera>("Camera");
        // These are the coins of the current round, which leaving should add to the saved game
        // coins.
        GameDrawLineData.Current_Coin = 7;
        EngineHost.Frame();

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        Assert.True(ui._obj_isexit.activeSelf);
        // is_rune false is the paused state; the camera is turned off together with it.
        Assert.False(ui._manager.is_rune);
        Assert.False(ui.PlayerCamera.enabled);
        ui.ButtonNo();
        Assert.False(ui._obj_isexit.activeSelf);
        Assert.True(ui._manager.is_rune);
        Assert.True(ui.PlayerCamera.enabled);

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        ui.ButtonYes();
        Assert.False(ui._obj_isexit.activeSelf);
        Assert.True(ui._obj_result.activeSelf);

        // One second passes after the result appears before Escape is pressed again.
        EngineHost.Run(1f);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Frame();
        // The banked total reaches 207 with the round's 7 coins added, and the start time is set
        // to the current time.
        Assert.Equal(207, PlayerPrefsKey.GetGameCoins());
        Assert.Equal(Time.time, LittleGameData.Game_Start_Time);
        Assert.Equal(1, GoogleMobileAd.InterstitialsShown);
        Assert.Equal("SmallGamesScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void DrawLinePathDrawsAClosedCircle()
    {
        // DrawLinePath is added to the object that has the LineRenderer, which it draws into.
        DrawLinePath path = Add<LineRenderer>("Path").gameObject.AddComponent<DrawLinePath>();
        path.n = 6;
        path.r = 2f;
        EngineHost.Frame();

        // n = 6 gives 7 points, because the last one repeats the first to close the loop.
        Assert.Equal(7, path.LR.positionCount);
        // The first point lies on the z axis at radius 2.
        Assert.Equal(new Vector3(0, 0, 2), path.LR.GetPosition(0));
        Assert.True(Vector3.Distance(path.LR.GetPosition(0), path.LR.GetPosition(6)) < 1e-5f);
        for (int i = 0; i < 6; i++)
        {
            Vector3 p = path.LR.GetPosition(i);
            Assert.Equal(2f, new Vector2(p.x, p.z).magnitude, 4);
            // For a hexagon the side equals the radius: 2 × 2 × sin(30°) = 2.
            Assert.Equal(2f, Vector3.Distance(p, path.LR.GetPosition(i + 1)), 4);
        }
    }
}
