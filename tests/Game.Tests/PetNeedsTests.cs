/*
 * Tests PLayerStateManager's needs and levels. The manager reads the saved needs, experience,
 * level and exit time when it is added, so each test writes those preferences first. It lowers the
 * needs for the time away and again about each minute, and it turns rises into experience that can
 * raise the level. AssertNeeds checks every need both as the manager holds it and as it is saved.
 */
using System;
using UnityEngine;
using Xunit;

public class PetNeedsTests : EngineTest
{
    // The exit time as PlayerPrefsKey.SaveExitTime writes it ("month-seconds"), some minutes back.
    static void SaveExitTime(int minutesAgo)
    {
        DateTime now = DateTime.Now;
        // The seconds are counted from day, hour, minute and second; ten minutes back, for
        // example, subtracts 600.
        int seconds = PlayerPrefsKey.timeChangeToSecond(now.Day, now.Hour, now.Minute, now.Second);
        PlayerPrefsKey.SetGameExitTimeData(now.Month + "-" + (seconds - minutesAgo * 60));
    }

    static void SaveNeeds(float value)
    {
        PlayerPrefsKey.SetStateHappyData(value);
        PlayerPrefsKey.SetStateCleanData(value);
        PlayerPrefsKey.SetStateHungerData(value);
        PlayerPrefsKey.SetStateIntelligenceData(value);
        PlayerPrefsKey.SetStateSleepData(value);
    }

    // Happy, clean, hunger, intelligence, sleep: as the pet holds them and as saved.
    static void AssertNeeds(PLayerStateManager pet, params float[] needs)
    {
        float[] held = { pet.PlayerValueHappy, pet.PlayerValueClean, pet.PlayerValueHunger, pet.PlayerValueIntelligence, pet.PlayerValueSleep };
        float[] saved = { PlayerPrefsKey.GetStateHappyData(), PlayerPrefsKey.GetStateCleanData(), PlayerPrefsKey.GetStateHungerData(), PlayerPrefsKey.GetStateIntelligenceData(), PlayerPrefsKey.GetStateSleepData() };
        for (int i = 0; i < needs.Length; i++)
        {
            Assert.Equal(needs[i], held[i], 3);
            Assert.Equal(needs[i], saved[i], 3);
        }
    }

    [Fact]
    public void NeedsDropForTheTimeAwayAndEachMinuteAndRisesLevelThePetUp()
    {
        SaveNeeds(50);
        PlayerPrefsKey.SetGameCurrentExpData(40);
        SaveExitTime(10);
        UIUpgrade upgrade = Add<UIUpgrade>("UIUpgrade");
        upgrade._game_obj = new GameObject("Panel_Upgrade");
        upgrade._game_obj.SetActive(false);
        PLayerStateManager pet = Add<PLayerStateManager>("PLayerStateManager");

        // Ten minutes away lowers each need from 50 by 10 times 0.15, 0.3, 0.2, 0.15 and 0.5.
        AssertNeeds(pet, 48.5f, 47, 48, 48.5f, 45);
        Assert.Equal(0, PlayerPrefsKey.getSurplusTimeCount());

        SaveExitTime(2);
        EngineHost.Run(59);
        AssertNeeds(pet, 48.5f, 47, 48, 48.5f, 45);
        EngineHost.Run(1.1f);
        // The tick just after a minute lowers the needs by twice those per-minute amounts (48.5 to
        // 48.2, 45 to 44), with the exit time saved two minutes back.
        AssertNeeds(pet, 48.2f, 46.4f, 47.6f, 48.2f, 44);

        // Hunger goes from 47.6 to 57.6, well inside the bounds, so all 10 count as experience.
        // Together with the saved 40 that makes 50, which passes level 1's cost of 45 and leaves
        // level 2 with 5; the upgrade panel shows and coins become 255.
        pet.ChangeValueHunger(10);
        Assert.Equal(2, pet.CurrentLevel);
        Assert.Equal(5f, pet.CurrentExp, 3);
        Assert.True(upgrade._game_obj.activeSelf);
        Assert.Equal(200 + 55, PlayerPrefsKey.GetGameCoins());
        Assert.Equal(2, PlayerPrefsKey.GetGameCurrentLevelData());
        Assert.Equal(5f, PlayerPrefsKey.GetGameCurrentExpData(), 3);
    }

    // Outside the bedroom the saved sleep flag is cleared, but the time away still counts as asleep.
    [Fact]
    public void AsleepSleepRisesWhileAMonthAwayEmptiesTheOtherNeeds()
    {
        SaveNeeds(50);
        PlayerPrefsKey.SetStatePLayerIsSleepData(true);
        // The saved month is one ahead, with 12 wrapping to 1, and second 0. That exit time takes
        // the needs all the way to their bounds.
        PlayerPrefsKey.SetGameExitTimeData(DateTime.Now.Month % 12 + 1 + "-0");

        PLayerStateManager pet = Add<PLayerStateManager>("PLayerStateManager");

        AssertNeeds(pet, 0, 0, 0, 0, 100);
        // Sleep's rise from 50 to 100 counts as 50 experience: past level 1's 45, it leaves level
        // 2 with 5.
        Assert.Equal(2, pet.CurrentLevel);
        Assert.Equal(5f, pet.CurrentExp);
        Assert.False(PlayerPrefsKey.GetStatePLayerIsSleepData());
    }

    // Only the part of a change that the 0..100 bounds let through is a rise, and only rises are experience.
    [Theory]
    [InlineData(95, 20, 100, 5)]
    [InlineData(50, -10, 40, 0)]
    public void OnlyRealRisesBecomeExperience(float happy, float change, float expected, float exp)
    {
        PlayerPrefsKey.SetStateHappyData(happy);
        PLayerStateManager pet = Add<PLayerStateManager>("PLayerStateManager");

        pet.ChangeValueHappy(change);

        Assert.Equal(expected, pet.PlayerValueHappy);
        Assert.Equal(exp, pet.CurrentExp);
    }

    // Level 1 costs 45; past level 20 every level costs 2400.
    [Theory]
    [InlineData(1, 40, 5, 1, 45)]
    [InlineData(25, 2390, 20, 26, 10)]
    public void TheLevelRisesOnlyPastItsCost(int level, float exp, float rise, int newLevel, float newExp)
    {
        PlayerPrefsKey.SetGameCurrentLevelData(level);
        PlayerPrefsKey.SetGameCurrentExpData(exp);
        PlayerPrefsKey.SetStateHappyData(0);
        PLayerStateManager pet = Add<PLayerStateManager>("PLayerStateManager");

        pet.ChangeValueHappy(rise);

        Assert.Equal(newLevel, PlayerPrefsKey.GetGameCurrentLevelData());
        Assert.Equal(newExp, PlayerPrefsKey.GetGameCurrentExpData());
    }
}
