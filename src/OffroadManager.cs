/*
 * Runs off-road job levels. Each LevelDetail holds one level's pick and drop points, reward
 * figures and time limit, and is indexed by CurrentLevel together with ActivateLevel and
 * LevelSpawn. OnLevelStart clears saved page flags and starts the countdown outside free mode,
 * then reads the saved level index and sets up the level: drop marker, spawn, checkpoint, trailer
 * and camera. OnLevelComplete pauses time, works out the time bonus and adds cash plus bonuses to
 * the saved money. NextLevel advances the index and sets the level up again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-level data set in the inspector. Timer is the time limit fed to the countdown, the time
/// bonus and FuelSystem's capacity.
/// </summary>
[System.Serializable]
public class LevelDetail
{
    public Transform PickPoint;//start point for job
    public Transform DropPoint;//end point of job

    public float Cash;
    public float Timer;
    public float TimeBonus;
    public float HealthBonus;
    /// <summary>
    /// Index passed to PlayManager.TrailerSet when the level loads.
    /// </summary>
    public int TrailerNumber;
    public int JobNumber;
    public string Distance;
}

public class OffroadManager : MonoBehaviour
{
    //static instance
    public static OffroadManager Instance;

    [Header("Off-Road Free Mode")]
    public bool IsFreeMode;

    [Header("Off-Road UI")]
    public Text CashText;//unlocked money
    public Text TimerText;//level play time with up counter
    public Text TimerText2;//level play time with down counter
    public Text TimerText3;//level play time with down counter before falling
    public Text DistanceText;
    public Text HealthBonusText;
    public Text TimeBonusText;

    public Text TotalCashText;//combined score on level complete

    public GameObject CompletePanel; //level complete panel
    public GameObject LoadPanel; //reload

    [Header("Off-Road Level")]
    public LevelDetail[] LDetail;
    public GameObject[] ActivateLevel;
    public GameObject[] LevelSpawn;
    public GameObject DropObject;
    public GameObject PickObject;

    public int CurrentLevel; //used to track which level is playing
    public float JobTimer; //used to track the elapsed job time

    public bool PickObjectActive;

    [Header("Off-Road RunTime")]
    public GameObject CurrentPlayer;
    public GameObject CurrentDropObj;
    public GameObject CurrentActiveLevel;
    public GameObject CurrentSpawn;

    /// <summary>
    /// Transform that RetryLevel(true) returns the player to; RetryLevel(false) first resets it to
    /// the spawn.
    /// </summary>
    public GameObject LastPoint; //checkpoint 
    public GameObject CameraObject;

    public float TotalCash;//combined score of CashText and TimeBonus

    public float TimeBonus;//TimeBonusText
    public float HealthBonus;//HealthBonusText

    public bool debugOn;

    [Header("Off-Road Horn")]
    public AudioSource Horn;

    [Header("Off-Road Optimizer")]
    public bool UseFrameCap = true;
    public bool UseFrameUtil = true;

    //========================Game-Start=============================================

    void Awake()
    {
        Instance = this;//static Instance 
    }

    // Use this for initialization
    void Start()
    {
        GameStart();
    }

    // Update is called once per frame
    void Update()
    {
        GameUpdate();
    }

    public void GameStart()
    {
        FrameRateCap();// optimise framerate cap
    }

    public void GameUpdate()
    {
        FrameRateUtil();//log DeltaTime for debug
    }

    public void FrameRateCap()//if on, caps FPS to 60
    {
        if (UseFrameCap)
            Application.targetFrameRate = 60;
    }

    public void FrameRateUtil()//used for debug
    {
        // Logs deltaTime on every 30th frame, and only when UseFrameUtil and debugOn are both set.
        if (UseFrameUtil && Time.frameCount % 30 == 0 && debugOn)
            Debug.Log(Time.deltaTime);
    }

    public void MissionTimer()
    {
        // Adds scaled time, so it stands still while timeScale is 0.
        JobTimer += Time.deltaTime;
    }
    //========================Game-Mission=============================================

    public void OnLevelStart()
    {
        // Free mode is only switched on here, never off, so a true inspector value stays.
        if (PlayerPrefs.GetInt("IsFreeMode") == 1)
            IsFreeMode = true;

        //set timer
        if (!IsFreeMode)
        {
            TImerScript.instance.ConvertSecondsToMinutes(LDetail[CurrentLevel].Timer);
            TImerScript.instance.startCounter = true;
        }

        // off road prefstring page reset 
        PlayerPrefs.SetInt("FallPageSave", 0);
        PlayerPrefs.SetInt("HealthPageSave", 0);
        PlayerPrefs.SetInt("TimeOutPageSave", 0);
        PlayerPrefs.SetInt("WorkerPageSave", 0);

        UIAnimation.instance.FallNum = 0;
        UIAnimation.instance.HealthNum = 0;
        UIAnimation.instance.TimeNum = 0;
        UIAnimation.instance.KillNum = 0;

        LevelStartInit();//initiate level variable
    }

    void LevelStartInit()
    {
        // On first run the saved index is created as 0 so later reads find it.
        if (PlayerPrefs.HasKey("Levelnum"))
            CurrentLevel = PlayerPrefs.GetInt("Levelnum");
        else
        {
            PlayerPrefs.SetInt("Levelnum", 0);
            CurrentLevel = 0;
        }
         
        InitInstanceLevel();// initiate the current level variable
    }

    void InitInstanceLevel()
    {
        // Any index of 19 or more is pulled back to 19, and that value is saved.
        if (CurrentLevel >= 19) // set max level
        {
            PlayerPrefs.SetInt("Levelnum", 19);
            CurrentLevel = 19;
        }

        CurrentPlayer = PlayManager.instance.playerIns;//initiate player
        CurrentSpawn = LevelSpawn[CurrentLevel];//initiate player spawn
        CurrentActiveLevel = ActivateLevel[CurrentLevel]; //set active level environment object

        if (!IsFreeMode)
        {
            // A new drop marker is instantiated on each call. RetryLevel below then moves the
            // player to the spawn and loads the trailer.
            CurrentDropObj = Instantiate(DropObject, LDetail[CurrentLevel].DropPoint.position, LDetail[CurrentLevel].DropPoint.rotation); // set drop off point

            if (PickObjectActive)
            {
                Instantiate(PickObject, LDetail[CurrentLevel].PickPoint.position, LDetail[CurrentLevel].PickPoint.rotation); // set dpick off point
            }

            if (!CurrentActiveLevel.activeInHierarchy)
            {
                CurrentActiveLevel.SetActive(true);
            }

            RetryLevel(); // load level and trailer
        }

        // reset checkpoint to spawn point
        LastPoint.transform.position = PlayManager.instance.playerIns.transform.position;
        LastPoint.transform.rotation = PlayManager.instance.playerIns.transform.rotation;

        // enable trailer
        if (IsFreeMode)
        {
            PlayManager.instance.TrailerSet(LDetail[CurrentLevel].TrailerNumber);
            PlayManager.instance.TrailerM.ResetTrailerTransform();
        }

        ResetCameraPos(); //reset camera to player position

        //set fuel pannel
        if (FuelSystem.instance.FuelInUse)
            FuelSystem.instance.NotiFiFuelFill(true);

        UIAnimation.instance.SwitchOverSteps(0);
    }

    void ResetCameraPos()
    {
        // The camera goes 10 units straight above the player; a player at y 2 puts it at y 12.
        Vector3 TPos = CurrentPlayer.transform.position;
        TPos.y += 10;

        CameraObject.transform.position = TPos;
    }

    void ActivateLevelObject()//used to activate level envirnoment object
    {
        RetryLevel();
        if (!CurrentActiveLevel.activeInHierarchy)
        {
            CurrentActiveLevel.SetActive(true);
        }
    }

    public void OnLevelComplete()
    {
        // Time stays frozen while the panel shows; CompleteToContinue sets timeScale back to 1.
        Time.timeScale = 0;
        TImerScript.instance.startCounter = false;
        CompletePanel.SetActive(true);
        CashText.text = LDetail[CurrentLevel].Cash.ToString();
        TimerText2.text = LDetail[CurrentLevel].Timer.ToString();

        if (DistanceText)
            DistanceText.text = LDetail[CurrentLevel].Distance;


        TimeBonusText.text = LDetail[CurrentLevel].TimeBonus.ToString();
        HealthBonusText.text = LDetail[CurrentLevel].HealthBonus.ToString();

        CurrentActiveLevel.SetActive(false);

        TimeBonusGet();
        HealthBonusGet();

        UIAnimation.instance.CompletePageOpen(true);

        int TNumber;

        TNumber = CurrentLevel;
        TNumber++;

        // Saves the next index as unlocked, so finishing level 3 stores 4.
        PlayerPrefs.SetInt("UnlockNum", TNumber);
        // Example: Cash 1000, TimeBonus 250 and HealthBonus 0 give TotalCash 1250, which is cast
        // to int and added to the saved MyMoney.
        TotalCash = (LDetail[CurrentLevel].Cash + TimeBonus)+ HealthBonus;

        PlayManager.instance.Gold = PlayerPrefs.GetInt("MyMoney");
        PlayManager.instance.Gold = PlayManager.instance.Gold + (int)TotalCash;
        PlayerPrefs.SetInt("MyMoney", PlayManager.instance.Gold);
        TotalCashText.text = TotalCash.ToString("f0");
        TimerText.text = TImerScript.instance.timerText.text;

        InvokeTimeTextM();

        // With twoex at 2 the claim button is disabled, and the other half of the doubled
        // TotalCash is added on top of the amount already saved above before SetGold runs.
        if (PlayerPrefs.GetInt("twoex")==2)
        {
            PlayManager.instance.DoubleClaim.interactable = false;
            Instance.TotalCash = Instance.TotalCash * 2;
            // TotalCash was just doubled, so half of it equals the first reward: 1250 becomes 2500
            // and another 1250 is added.
            PlayManager.instance.Gold = PlayManager.instance.Gold + (int)(Instance.TotalCash / 2);
            PlayManager.instance.SetGold();

            Instance.CashText.text = Instance.CashText.text + " X 2";
            Instance.TimeBonusText.text = Instance.TimeBonusText.text + " X 2";
            Instance.TotalCashText.text = Instance.TotalCash.ToString("f0");

        }
           

    }

    void InvokeTimeTextM()
    {
        TImerScript.instance.levelComplete = true;
        TImerScript.instance.ConvertSecondsToMinutes(TImerScript.instance._thetimetaken);

        if (debugOn)
            Debug.Log("Time Taken Updated Invoke " + TImerScript.instance.timerText.text);
    }

    public void TimeBonusGet()
    {
        float timer = LDetail[CurrentLevel].Timer;
        float TimerRun = TImerScript.instance._thetimetaken;

        // Remaining time is rounded to whole units before it is scaled into a 0–500 range.
        float TimeDifference = Mathf.RoundToInt(timer - TimerRun);

        // Example: Timer 120 and time taken 30 leave 90, and 90*500/120 gives 375. Abs treats an
        // overrun the same way, so taking 180 gives -60 and then 250.
        TimeDifference = (TimeDifference * 500) / timer;
        TimeBonus = Mathf.Abs(TimeDifference);

        // The cap only takes effect when the time taken is more than twice the limit.
        if (TimeBonus > 500)
            TimeBonus = 500;

        TimeBonusText.text = TimeBonus.ToString("f0");
    }

    public void HealthBonusGet()
    {
        HealthBonusText.text = HealthBonus.ToString(); 
    }

    public void CompleteToContinue()
    {
        Time.timeScale = 1;
        CompletePanel.SetActive(false);
    }

    //used to load the level from start
    public void RetryLevel()
    {
        RetryLevel(false);
    }

    public void RetryLevel(bool UseCheckPoint)
    {
        // A checkpoint retry puts the player back at LastPoint. Otherwise LastPoint is first reset
        // to the level spawn, so later checkpoint retries start there.
        if (UseCheckPoint)
        {
            CurrentPlayer.transform.position = LastPoint.transform.position;
            CurrentPlayer.transform.rotation = LastPoint.transform.rotation;
        }
        else
        {
            LastPoint.transform.position = CurrentSpawn.transform.position;
            LastPoint.transform.rotation = CurrentSpawn.transform.rotation;
            CurrentPlayer.transform.position = LastPoint.transform.position;
            CurrentPlayer.transform.rotation = LastPoint.transform.rotation;

        }

        ResetCameraPos();

        // Clearing velocity keeps the truck from carrying momentum into its new position.
        PlayManager.instance.PlayerRB.velocity = Vector3.zero;

        if(debugOn)
        Debug.Log("Load Trailer");

        // No trailer is set here for level 0.
        if (CurrentLevel != 0)
        {
            if (debugOn)
                Debug.Log("Load Trailer Done");
            {
                PlayManager.instance.TrailerSet(LDetail[CurrentLevel].TrailerNumber);
                PlayManager.instance.TrailerM.ResetTrailerTransform();
            }
        }
    }

    public void RetryLevelLoad()
    {
        ChartBoostOnE.instance.CheckChartBoost();
        UIAnimation.instance.SetOffRaodLevel(CurrentLevel);
    }

    public void NextLevel()
    {
        // The new index is not saved here; InitInstanceLevel saves it only when clamping.
        CurrentLevel++;

        if (debugOn)
            Debug.Log("next level" + CurrentLevel);

        // An interstitial ad is requested only when leaving from the open complete panel.
        if (CompletePanel.activeInHierarchy)
            adMobManager.instance.ShowInterAdPlay();

        UIAnimation.instance.SetOffRaodLevel(CurrentLevel);
        InitInstanceLevel();
        // Closing the panel last brings timeScale back to 1.
        CompleteToContinue();

    }

    public void LoadLevel()
    {
        Time.timeScale = 0;
    }

    //used to reload level
    void LoadLevelwait()
    {
        // Reloads from the spawn, resumes time and hides the load panel.
        RetryLevel();
        Time.timeScale = 1;
        LoadPanel.SetActive(false);
    }

    //used to play horn
    public void PlayHorn()
    {
        // The horn plays only when UIAnimation has audio turned on.
        if (UIAnimation.instance.AudioActive)
            Horn.Play();
    }
}
