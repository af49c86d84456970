/*
 * Checks that adding a FlurryManager starts exactly one session, takes its Android key from the
 * build identifier with case-sensitive matching, and leaves the iOS key empty with full logging.
 */
using Analytics;
using UnityEngine;
using Xunit;

public class AnalyticsTests : EngineTest
{
    [Theory]
    [InlineData("com.zone.talking.pets.cat", "FLURRY_API_KEY_CAT")]
    [InlineData("com.zone.talking.pets.Cat", "")]
    public void FlurryManagerStartsASessionWithTheBuildsKey(string identifier, string key)
    {
        EngineHost.Identifier = identifier;

        Add<FlurryManager>("FlurryManager");

        Assert.Equal(1, Flurry.SessionsStarted);
        Assert.Equal(key, Flurry.AndroidApiKey);
        Assert.Equal(string.Empty, Flurry.IOSApiKey);
        Assert.Equal(LogLevel.All, Flurry.CurrentLogLevel);
    }
}
