/*
 * Checks that PlayerPrefsKey.SetNotification schedules at most one reminder per day through
 * NotificationManager and records the day in the notificationDay preference. The last argument
 * chooses the small icon. A second call on the same day is dropped. A call made after the stored
 * day has changed cancels the earlier reminder before scheduling the new one.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;

public class ReminderTests : EngineTest
{
    [Fact]
    public void OneReminderADayWithTheIconOfItsTag()
    {
        // 3600 seconds becomes the one-hour Delay asserted below, and tag 9 is expected to give
        // NotificationIcon.Message.
        PlayerPrefsKey.SetNotification("Talking Pet", "I am hungry!", 3600, 9);
        // The day is still the same, so this second reminder is expected not to be scheduled.
        PlayerPrefsKey.SetNotification("Talking Pet", "Play with me!", 60, 0);

        NotificationManager.Notification sent = Assert.Single(NotificationManager.Scheduled);
        Assert.Equal("I am hungry!", sent.Message);
        Assert.Equal(TimeSpan.FromHours(1), sent.Delay);
        Assert.Equal(NotificationIcon.Message, sent.SmallIcon);
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("notificationDay"));
    }

    // The day last sent may be yesterday or, after New Year, a later day of last year.
    [Theory]
    [InlineData(-1)]
    [InlineData(1)]
    public void ANewDaysReminderCancelsTheOlderOne(int lastDay)
    {
        PlayerPrefsKey.SetNotification("Talking Pet", "I am hungry!", 3600, 0);
        PlayerPrefs.SetInt("notificationDay", DateTime.Now.DayOfYear + lastDay);

        PlayerPrefsKey.SetNotification("Talking Pet", "Play with me!", 60, 4);

        // The old reminder is cancelled, and only the new one stays scheduled, with tag 4 giving
        // the Coin icon.
        Assert.Equal("I am hungry!", Assert.Single(NotificationManager.Cancelled).Message);
        Assert.Equal(NotificationIcon.Coin, Assert.Single(NotificationManager.Scheduled).SmallIcon);
    }
}
