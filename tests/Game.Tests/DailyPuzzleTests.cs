/*
 * Checks the daily puzzle button through one full cycle. While the next puzzle time is in the
 * future, the button is disabled and shows a countdown. Once that time has come, the button is
 * enabled. Clicking it then opens the game screen and moves the next puzzle to tomorrow.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using WordGame;
using Xunit;

public class DailyPuzzleTests : EngineTest
{
    [Fact]
    public void DailyPuzzleButtonCountsDownThenStartsThePuzzleOnTheGameScreen()
    {
        GameManager game = Add<GameManager>("GameManager");
        UIScreenController screens = Add<UIScreenController>("UIScreenController");
        // TimeSpan.Hours leaves out the whole day: the countdown reads 02:05:xx.
        game.NextDailyPuzzleAt = DateTime.Now + new TimeSpan(1, 2, 5, 30);
        DailyPuzzleButton daily = Add<DailyPuzzleButton>("DailyPuzzleButton");
        Text time = Add<Text>("Time");
        time.transform.SetParent(daily.transform);
        // timeText is private, so reflection puts the child label into the button before its first
        // frame.
        typeof(DailyPuzzleButton).GetField("timeText", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(daily, time);
        Button button = daily.GetComponent<Button>();

        EngineHost.Frame();
        EngineHost.Click(daily.gameObject);

        Assert.StartsWith("02:05:", time.text);
        Assert.True(time.gameObject.activeSelf);
        Assert.False(button.interactable);
        // A click on the disabled button changes no screen.
        Assert.Null(screens.CurrentScreenId);

        // Setting the time to now makes the next frame's update switch the button from countdown
        // to ready.
        game.NextDailyPuzzleAt = DateTime.Now;
        EngineHost.Frame();
        Assert.False(time.gameObject.activeSelf);
        Assert.True(button.interactable);

        EngineHost.Click(daily.gameObject);
        EngineHost.Frame();

        Assert.Equal("game", screens.CurrentScreenId);
        // Starting the puzzle sets the next one to midnight at the start of tomorrow, so the
        // button goes back to counting down.
        Assert.Equal(DateTime.Today.AddDays(1), game.NextDailyPuzzleAt);
        Assert.False(button.interactable);
        Assert.True(time.gameObject.activeSelf);
    }
}
