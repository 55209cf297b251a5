/*
 * Checks the menu scripts by loading a scene, calling the UIAnimation and PlayManager methods that
 * buttons would call, stepping frames and asserting on panels, screen numbers, PlayerPrefs, audio
 * and time scale. xUnit builds a new instance for each fact, so the base constructor clears
 * PlayerPrefs and resets timeScale first, and any pref read later was written by the scene or by
 * the test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void SplashHidesAfterTenSecondsAndStaysHiddenOnReload()
    {
        Load("Home");
        Assert.True(Find<SpleshPrompt>().splashScreen.activeSelf);

        // The timer test counts 90 frames as 1.5 s, so 580 frames is about 9.7 s and the splash
        // still shows; 30 more frames pass ten seconds.
        Frames(580);
        Assert.True(Find<SpleshPrompt>().splashScreen.activeSelf);

        Frames(30);
        Assert.False(Find<SpleshPrompt>().splashScreen.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Splashads"));

        // Nothing clears PlayerPrefs between the two loads, so the saved Splashads value carries
        // into this one.
        Load("Home");
        Assert.False(Find<SpleshPrompt>().splashScreen.activeSelf);
    }

    [Fact]
    public void SplashHidesAtOnceWhenARewardedAdIsReady()
    {
        Load("Home");
        // One frame is far short of ten seconds, so the ad outcome alone has to close the splash.
        Commands.Run("ad finished");
        Frames(1);

        Assert.False(Find<SpleshPrompt>().splashScreen.activeSelf);
    }

    [Fact]
    public void MenuPagesSwitchPanelsAndScreenNumber()
    {
        Load("garage");
        UI.GarageToStore();
        Assert.True(Manager.StorePanel.activeSelf);
        Assert.Equal(1, UI.screenNum);
        Assert.All(UI.Store, page => Assert.False(page.isBackwards));
        Assert.All(UI.HomePage, page => Assert.True(page.isBackwards));

        UI.StoreToGarage();
        // Only panel 0 stays active in the garage; in Home the same round trip leaves only panel
        // 16.
        Assert.Equal(new[] { 0 }, ActivePanels());
        Assert.Equal(0, UI.screenNum);
        Assert.All(UI.Store, page => Assert.True(page.isBackwards));

        UI.InfoActive();
        Assert.True(Manager.InfoPanel.activeSelf);

        UI.GarageToCityMap();
        Assert.True(Manager.CityMapPanel.activeSelf);
        Assert.Equal(3, UI.screenNum);
        UI.CityMapToGarage();
        Assert.Equal(0, UI.screenNum);

        UI.GarageToMode();
        Assert.True(UI.ModePanel.activeSelf);
        UI.ModeToMap();
        Assert.False(UI.ModePanel.activeSelf);
        Assert.Equal(3, UI.screenNum);

        Load("Home");
        UI.GarageToStore();
        UI.StoreToGarage();
        Assert.Equal(new[] { 16 }, ActivePanels());
    }

    /// <summary>
    /// Returns the indices of active panels in ascending order, so a one-element result means
    /// exactly one panel is active.
    /// </summary>
    static int[] ActivePanels()
    {
        return Enumerable.Range(0, Manager.Panels.Length).Where(i => Manager.Panels[i].activeSelf).ToArray();
    }

    [Fact]
    public void SetSoundTogglesTheSavedSettingVolumeAndIcon()
    {
        Load("garage");
        // GetInt gives 0 for a missing key and prefs start cleared, so loading the garage wrote
        // this 1.
        Assert.Equal(1, PlayerPrefs.GetInt("SoundActive"));

        UI.SetSound();
        Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundActive"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Same(UI.SoundOFF, UI.SoundImage.sprite);
        Assert.False(UI.AudioActive);

        // No frame is stepped after this call, so the second toggle sets the pref, the volume and
        // the icon within the call itself.
        UI.SetSound();
        Assert.Equal(1, PlayerPrefs.GetInt("SoundActive"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Same(UI.SoundON, UI.SoundImage.sprite);
    }

    [Fact]
    public void PauseStopsTimeAndContinueResumesPlay()
    {
        Load("PlayOne");
        UI.GamePause();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Manager.PausePanel.activeSelf);
        Assert.True(Manager.PauseGame);
        Assert.Equal(2, UI.screenNum);

        UI.GameContinue();
        Assert.Equal(1, Time.timeScale);
        Assert.False(Manager.PausePanel.activeSelf);
        Assert.True(Manager.PlayPanel.activeSelf);
        Assert.False(Manager.PauseGame);

        // With this flag set on the first settings page, opening settings stops time and returning
        // to the garage restores it.
        UI.SettingsPage[0].hasOnComplete = true;
        UI.GarageToSettings();
        Assert.Equal(0, Time.timeScale);
        UI.SettingsToGarage();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EscapeOpensTheExitPanelOnlyOnTheGarageHomePage()
    {
        Load("Home");
        Commands.Run("key Escape");
        Frames(1);
        Assert.False(Manager.ExitPanel.activeSelf);

        Load("garage");
        Assert.False(Manager.ExitPanel.activeSelf);
        Commands.Run("key Escape");
        Frames(1);
        Assert.True(Manager.ExitPanel.activeSelf);

        Commands.Run("set UIAnimation.UseServerAd true");
        UI.ExitOnButton();
        GameObject[] backgrounds = { UI.BgImg1, UI.BgImg2, UI.BgImg3, UI.BgImg4, UI.BgImg5 };
        // Exactly one of the five backgrounds shows, and it is the one at rang - 1, so rang runs
        // from 1 to 5.
        Assert.Single(backgrounds, b => b.activeSelf);
        Assert.True(backgrounds[UI.rang - 1].activeSelf);
    }

    [Fact]
    public void GarageBarsShowTheVehicleStatsAndMoneyIsRead()
    {
        Load("garage");
        UI.VehicleBar(0);

        // Each bar shows its fill, and its text is that fill times 100 with a percent sign: 0.55
        // gives "55%".
        Assert.Equal(new[] { 0.55f, 0.35f, 0.85f, 0.69f },
            new[] { UI.PowerBar.fillAmount, UI.TorqueBar.fillAmount, UI.GripBar.fillAmount, UI.SuspensionBar.fillAmount });
        Assert.Equal(new[] { "55%", "35%", "85%", "69%" },
            new[] { UI.PowerBarText.text, UI.TorqueBarText.text, UI.GripBarText.text, UI.SuspensionBarText.text });

        PlayerPrefs.SetInt("MyMoney", 1234);
        // getMoney returns the saved MyMoney value and also copies it into Gold.
        Assert.Equal(1234, UI.getMoney());
        Assert.Equal(1234, Manager.Gold);
    }

    [Fact]
    public void CityJobPagesAndTheDoubledJobReward()
    {
        Load("PlayOne");
        UI.JobPage[0].hasOnComplete = true;
        UI.GameToJobPage();
        Assert.True(Manager.JobPanel.activeSelf);
        Assert.Equal(4, UI.screenNum);

        UI.JobPageToGame();
        Assert.False(Manager.SteeringGet);
        Assert.False(Manager.JobPanel.activeSelf);
        Assert.True(Manager.PlayPanel.activeSelf);

        PlayerPrefs.SetInt("ControlsSet", 1);
        // Steering stayed off while ControlsSet was missing; with it set to 1, the same call turns
        // steering on.
        UI.JobPageToGame();
        Assert.True(Manager.SteeringGet);

        UI.CompleteJob();
        Assert.False(Manager.SteeringGet);
        Assert.True(Manager.CompletePanel.activeSelf);
        Assert.Equal(5, UI.screenNum);

        UI.CompleteToGame();
        Assert.True(Manager.SteeringGet);
        Assert.False(Manager.CompletePanel.activeSelf);
        Assert.Equal(0, UI.screenNum);

        Manager.TotalRev._rewards = 40;
        Manager.TotalRev._earnedRewards = 12.6f;
        Manager.Gold = 100;
        // Ad button 4 doubles _rewards from 40 to 80, sets all three bonuses to double and adds
        // the 12.6 earned to Gold, so 100 becomes 113 rather than 112, and that total is saved as
        // MyMoney.
        WatchAd(4);
        Assert.Equal(80, Manager.TotalRev._rewards);
        Assert.True(Manager.JobBonus.doubleReward && Manager.TimeBonus.doubleReward && Manager.DistBonus.doubleReward);
        Assert.Equal(113, Manager.Gold);
        Assert.Equal(113, PlayerPrefs.GetInt("MyMoney"));
        Assert.False(Manager.DoubleClaim.interactable);
    }
}
