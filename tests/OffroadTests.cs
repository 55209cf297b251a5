/*
 * Plays through the off-road scene: unlocking and loading levels, placing the truck, camera,
 * marker and trailer, retries, the payout, the countdown timer, the game-over prompts, the door
 * trigger and the camera's oblique projection. StartLevel saves Levelnum, loads PlayTwo and closes
 * the fuel prompt so that time runs, and the timer assertions show that 60 frames pass one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class OffroadTests : SceneTest
{
    [Fact]
    public void LevelSelectLocksLevelsAndLoadsTheChosenOne()
    {
        Load("Home");
        PlayerPrefs.SetInt("UnlockNum", 2);
        UI.UnlockLevel();
        for (int i = 0; i < UI.Level.Length; i++)
        {
            // UnlockNum 2 makes levels 0 to 2 playable and locks every level above them.
            Assert.Equal(i <= 2, UI.Level[i].interactable);
            Assert.Equal(i > 2, UI.LevelLock[i].activeSelf);
        }

        // Level 3 is saved and shown one-based as "LEVEL 4"; one frame later PlayTwo is running
        // it.
        UI.SetOffRaodLevel(3);
        Assert.Equal(3, PlayerPrefs.GetInt("Levelnum"));
        Assert.Equal("LEVEL 4", UI.LoadLevelText.text);

        Frames(1);
        Assert.Equal("PlayTwo", SceneManager.GetActiveScene().name);
        Assert.Equal(3, OffroadManager.Instance.CurrentLevel);
    }

    [Fact]
    public void LevelStartPlacesTruckCameraMarkerAndTrailerAndRetryResets()
    {
        OffroadManager road = StartLevel(3);
        GameObject truck = Manager.playerIns;
        Vector3 spawn = road.LevelSpawn[3].transform.position;
        Assert.Equal(spawn, truck.transform.position);
        // The camera sits 10 units above the spawn, and the one active trailer is the level's
        // TrailerNumber, which is also placed on the spawn.
        Assert.Equal(new Vector3(spawn.x, spawn.y + 10, spawn.z), road.CameraObject.transform.position);
        Assert.Equal(road.LDetail[3].DropPoint.position, road.CurrentDropObj.transform.position);
        GameObject trailer = Manager.Trailers[road.LDetail[3].TrailerNumber];
        Assert.Single(Manager.Trailers, t => t.activeSelf);
        Assert.True(trailer.activeSelf);
        Assert.Equal(spawn, trailer.transform.position);

        Vector3 checkpoint = new Vector3(7, 0, 7);
        road.LastPoint.transform.position = checkpoint;
        truck.transform.position = new Vector3(1, 2, 3);
        // With true, the truck returns to LastPoint; with no argument, it returns to the spawn and
        // LastPoint moves there as well.
        road.RetryLevel(true);
        Assert.Equal(checkpoint, truck.transform.position);

        road.RetryLevel();
        Assert.Equal(spawn, truck.transform.position);
        Assert.Equal(spawn, road.LastPoint.transform.position);

        // Level 25 comes down to 19, and that value is also saved back as Levelnum.
        StartLevel(25);
        Assert.Equal(19, OffroadManager.Instance.CurrentLevel);
        Assert.Equal(19, PlayerPrefs.GetInt("Levelnum"));
    }

    [Fact]
    public void LevelCompletePaysCashAndBonusesAndNextLevelRaisesIt()
    {
        OffroadManager road = StartLevel(0);
        Frames(60);
        road.OnLevelComplete();

        // Level 0: cash 500, timer 120 s with 1 s taken gives a time bonus of 119 * 500 / 120.
        Assert.Equal(995, PlayerPrefs.GetInt("MyMoney"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockNum"));
        Assert.Equal("500", road.CashText.text);
        // The 495.83 bonus is shown rounded as 496 and the total as 996, but only 995 is added to
        // MyMoney.
        Assert.Equal("496", road.TimeBonusText.text);
        Assert.Equal("996", road.TotalCashText.text);
        Assert.True(road.CompletePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);

        // After one frame the manager is running level 1, which NextLevel saved.
        road.NextLevel();
        Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Levelnum"));
        Assert.Equal(1, OffroadManager.Instance.CurrentLevel);
    }

    [Fact]
    public void TwoexDoublesTheLevelPayout()
    {
        OffroadManager road = StartLevel(0);
        // The pref is set before OnLevelComplete runs, and that call then marks the cash as "500 X
        // 2" and disables DoubleClaim.
        PlayerPrefs.SetInt("twoex", 2);
        Frames(60);
        road.OnLevelComplete();

        // 995 paid as usual, then the other half of the doubled 995.83 total.
        Assert.Equal(995 + 995, PlayerPrefs.GetInt("MyMoney"));
        Assert.False(Manager.DoubleClaim.interactable);
        Assert.Equal("500 X 2", road.CashText.text);
    }

    [Fact]
    public void TimerCountsDownWhileTimeRunsAndTimesOut()
    {
        StartLevel(0);
        TImerScript timer = TImerScript.instance;
        float start = timer.seconds;
        Frames(90);
        Assert.Equal(start - 1.5f, timer.seconds, 3);
        // From 120 s, 1.5 s gone leaves 118.5 s, which shows as "01:58" with the half second
        // dropped.
        Assert.Equal("01:58", timer.timerText.text);

        UI.GamePause();
        // While paused, timeScale is 0, so these frames take nothing off the timer.
        Frames(60);
        Assert.Equal(start - 1.5f, timer.seconds, 3);
        UI.GameContinue();

        timer.ConvertSecondsToMinutes(0.5f);
        // Half a second runs out within 40 frames, which stops the counter, opens the time-out
        // panel and stops time.
        Frames(40);
        Assert.False(timer.startCounter);
        Assert.True(UI.TimeOutPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);

        // Ad button 3 sets the timer to 60 s and restarts the counter; 60 frames then take one
        // second off.
        WatchAd(3);
        Assert.Equal(60, timer.seconds);
        Assert.True(timer.startCounter);
        Assert.False(UI.TimeOutPanel.activeSelf);
        Frames(60);
        Assert.Equal(59, timer.seconds, 3);
    }

    [Fact]
    public void GameOverPromptsStepThroughAndRetryFromTheCheckpoint()
    {
        OffroadManager road = StartLevel(0);
        Vector3 checkpoint = new Vector3(7, 0, 7);
        road.LastPoint.transform.position = checkpoint;

        // The first fall shows Step1 and pauses; passing false puts the truck at LastPoint and
        // resumes; the next fall shows Step2.
        UI.FallPageOpen(true);
        Assert.Equal(0, Time.timeScale);
        Assert.True(UI.FallPanel.activeSelf);
        Assert.All(Active(UI.Step1), Assert.True);
        Assert.All(Active(UI.Step2), Assert.False);

        UI.FallPageOpen(false);
        Assert.Equal(checkpoint, Manager.playerIns.transform.position);
        Assert.Equal(1, Time.timeScale);

        UI.FallPageOpen(true);
        Assert.All(Active(UI.Step1), Assert.False);
        Assert.All(Active(UI.Step2), Assert.True);

        Manager.GoodsDamageSlider.maxValue = 100;
        // With a max of 100, the slider ends at 50, half its maximum.
        UI.HealthPageOpen(false);
        Assert.Equal(50, Manager.GoodsDamageSlider.value);

        Commands.Run("set PlayManager.IsFreeMode true");
        // In free mode, after two time-out prompts in a row, Step1 shows and Step2 is hidden.
        UI.TimeOutPageOpen(true);
        UI.TimeOutPageOpen(true);
        Assert.All(Active(UI.Step1), Assert.True);
        Assert.All(Active(UI.Step2), Assert.False);
    }

    [Fact]
    public void DoorPlaysForwardOnTruckEnterAndBackOnLeave()
    {
        Load("PlayTwo");
        TriggerTag door = Find<TriggerTag>();
        // Entering with the mainTruck tag plays the door forward, and leaving plays it back; an
        // untagged truck or DoorActive set to false leaves it playing backwards.
        Commands.Run("enter TriggerTag");
        Assert.True(door.Target.isPlaying);
        Assert.False(door.Target.isBackwards);

        Commands.Run("leave TriggerTag");
        Assert.True(door.Target.isBackwards);

        Manager.playerIns.tag = "Untagged";
        Commands.Run("enter TriggerTag");
        Assert.True(door.Target.isBackwards);

        Manager.playerIns.tag = "mainTruck";
        Commands.Run("set TriggerTag.DoorActive false");
        Commands.Run("enter TriggerTag");
        Assert.True(door.Target.isBackwards);
    }

    [Fact]
    public void ObliquenessReachesTheProjectionAtStartAndOnInspectorEdit()
    {
        Load("PlayTwo");
        ObliqueFrustum frustum = Camera.main.gameObject.AddComponent<ObliqueFrustum>();
        frustum.HorizOblique = 0.1f;
        Frames(1);
        // After one frame the horizontal value sits in cell [0, 2]; later edits reach cells [0, 2]
        // and [1, 2] with no frame stepped.
        Assert.Equal(0.1f, Camera.main.projectionMatrix[0, 2]);

        Commands.Run("set ObliqueFrustum.HorizOblique 0.25");
        Commands.Run("set ObliqueFrustum.VerticOblique -0.5");

        Assert.Equal(0.25f, Camera.main.projectionMatrix[0, 2]);
        Assert.Equal(-0.5f, Camera.main.projectionMatrix[1, 2]);
    }
}
