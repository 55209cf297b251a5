/*
 * Plays levels through the example's command player and checks that rewarded ads pay only on a
 * finished view. Money is read from PlayerPrefs and the rest from component state. Further tests
 * check that fuel capacity and drain follow the level's timer, the engine, pause and free mode.
 */
using UnityEngine;
using Xunit;

public class AdAndFuelTests : SceneTest
{
    [Fact]
    public void RewardedAdsGrantOnlyWhenFinished()
    {
        OffroadManager road = StartLevel(0);
        WatchAd(0);
        Assert.Equal(200, PlayerPrefs.GetInt("MyMoney"));
        WatchAd(1);
        // Two finished ads add 200 and then 500 to the saved money.
        Assert.Equal(700, PlayerPrefs.GetInt("MyMoney"));
        Assert.True(Manager.AdAvailable);

        // Level completion has already paid the 150, so doubling adds another 150.
        road.TotalCash = 150;
        WatchAd(9);
        Assert.Equal(300, road.TotalCash);
        Assert.Equal(850, PlayerPrefs.GetInt("MyMoney"));

        FuelSystem fuel = FuelSystem.instance;
        fuel.NotiFiFuelFill(true);
        fuel.NotiFiFuelEmpty(true);
        // The fuel ad fills the tank, closes both prompts and lifts their pause.
        WatchAd(10);
        Assert.Equal(fuel.FuelMaxValue, fuel.FuelValue);
        Assert.False(fuel.FuelFillPrompt.activeSelf);
        Assert.False(fuel.FuelFillEmpty.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // Skipped and failed views leave the money at 850, and a failed view opens the no-ads
        // panel.
        WatchAd(0, "skipped");
        Assert.Equal(850, PlayerPrefs.GetInt("MyMoney"));

        WatchAd(0, "failed");
        Assert.Equal(850, PlayerPrefs.GetInt("MyMoney"));
        Assert.True(Manager.NoAdsPanel.activeSelf);

        WatchAd(0, "none");
        Assert.False(Manager.AdAvailable);

        // With ads removed, watching pays nothing and no ad counts as available.
        PlayerPrefs.SetInt("AdRemove", 1);
        WatchAd(0);
        Assert.Equal(850, PlayerPrefs.GetInt("MyMoney"));
        Assert.False(Manager.AdAvailable);
    }

    [Fact]
    public void FuelDrainsWhileTheEngineRunsAndTimeFlows()
    {
        StartLevel(0);
        FuelSystem fuel = FuelSystem.instance;
        // Level 0's 120 s timer gives a capacity of 240.
        Assert.Equal(2 * OffroadManager.Instance.LDetail[0].Timer, fuel.FuelMaxValue);
        fuel.FuelPercentageAdd(100);
        // Sixty frames of 1/60 s make one second, so the tank drops by FuelSpeed. Three-digit
        // precision absorbs the error of summing floats.
        Frames(60);
        Assert.Equal(fuel.FuelMaxValue - fuel.FuelSpeed, fuel.FuelValue, 3);

        // With the engine off, and then with the game paused, the next second burns no fuel.
        Manager.Controls.engineRunning = false;
        Frames(60);
        Assert.Equal(fuel.FuelMaxValue - fuel.FuelSpeed, fuel.FuelValue, 3);

        Manager.Controls.engineRunning = true;
        UI.GamePause();
        Frames(60);
        Assert.Equal(fuel.FuelMaxValue - fuel.FuelSpeed, fuel.FuelValue, 3);
    }

    [Fact]
    public void FreeModeFuelOpensTheEmptyPromptOnce()
    {
        PlayerPrefs.SetInt("IsFreeMode", 1);
        StartLevel(0);
        FuelSystem fuel = FuelSystem.instance;
        Assert.Equal(200, fuel.FuelMaxValue);

        // Free mode caps the tank at 200, and its first frame opens the empty prompt and stops
        // time.
        Frames(1);
        Assert.True(fuel.FuelFillEmpty.activeSelf);
        Assert.Equal(0, Time.timeScale);
        fuel.NotiFiFuelEmpty(false);
        // Five frames after closing the prompt, it has not reopened.
        Frames(5);
        Assert.False(fuel.FuelFillEmpty.activeSelf);

        fuel.FuelPercentageAdd(25);
        // 25 percent of 200 is 50.
        Assert.Equal(50, fuel.FuelValue);
    }

    [Fact]
    public void CityFuelCapacityIsTwiceTheMissionTimer()
    {
        Commands.Run("scene PlayOne");
        NewGameManager.instance._currentCityNo = 1;
        NewGameManager.instance._currMissionIndex = 2;
        // The indexes are set before the first frame runs the Starts. Mission 2 of city 1 has 240
        // s, so the capacity is 480.
        Frames(1);

        Assert.Equal(2 * NewGameManager.instance._gmMissionsLevels[1]._missions[2]._timers, FuelSystem.instance.FuelMaxValue);
    }
}
