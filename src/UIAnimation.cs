/*
 * Drives the game's menus and pop-ups by playing groups of DOTweenAnimation components forward or
 * backward and switching panels held by PlayManager.instance on and off, often depending on the
 * active scene's name. Awake publishes a static instance so buttons and other scripts can call the
 * transitions. Start resets the game-over counters and brings in the home page, and Update
 * re-applies the saved sound setting every frame and handles Escape. The transitions share
 * screenNum, Time.timeScale and PlayerPrefs keys such as "SoundActive", "Levelnum" and
 * "UnlockNum", and pages that pause the game set the time scale to 0 while their closing calls set
 * it back to 1. Several transitions also show or hide ads through adMobManager, UnityAdsExample or
 * ChartBoostOnE.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using ChartboostSDK;

public class UIAnimation : MonoBehaviour
{
    /// <summary>
    /// When true, UnlockLevel and SwitchOverSteps write the unlock value, loop index and the four
    /// prompt counters to the console.
    /// </summary>
    public bool debugOn;
    /// <summary>
    /// Assigned in Awake to whichever UIAnimation woke last, so a second instance in a scene
    /// replaces the first as the target of UIAnimation.instance calls.
    /// </summary>
    public static UIAnimation instance;
    /// <summary>
    /// FadePanel is played forward by GameStart and by the map and mode transitions, and backward
    /// by PageToHome.
    /// </summary>
    public DOTweenAnimation FadePanel, FadePanelReverce;
    public DOTweenAnimation[] Store;
    public DOTweenAnimation[] HomePage;
    public DOTweenAnimation InfoPanel;
    public bool UseLock = true;
    public DOTweenAnimation[] SettingsPage;
    public DOTweenAnimation FadeSettingPanel;
    public DOTweenAnimation[] CityMap;
    public DOTweenAnimation[] JobPage;
    public DOTweenAnimation[] JobCompletePage;
    /// <summary>
    /// Written by each transition: 0 after returning to the home page, 1 for the store, 2 for
    /// settings or pause, 3 for the city map, 4 for the job page and 5 for the job complete page.
    /// MapToGarage, GarageToMode and CityMapToMode leave it unchanged.
    /// </summary>
    public int screenNum;
    public DOTweenAnimation[] ExitMenu;
    public DOTweenAnimation[] NoAdNotifiPage;
    private bool ExitActive;

    [Header("Off Road UI")]
    public Sprite SoundON, SoundOFF;
    public Image SoundImage;
    public GameObject HideFingerOnMap;

    [Header("Off Road UI")]
    public DOTweenAnimation[]
        ModePage, LevelPage,
        FallPage, HealthPage,
        TimeOutPage, WorkerPage,
        CompletePage, FuelNotify, FuelEmpty;

    public GameObject
        ModePanel,
        LevelPanel,
        FallPanel,
        TimeOutPanel,
        HealthPanel,
        WorkerPanel,
        CompletePanel,
        FuelEmpty_Panel;

    public GameObject[]
        Step2, Step3, Step1;

    public Button[]
        IAPHide,
        Level;

    public GameObject[]
        LevelLock;
    public Text LoadLevelText;

    [Header("Garage Config")]

    public Image PowerBar;
    public Image SuspensionBar;
    public Image GripBar;
    public Image TorqueBar;
    public Text PowerBarText, SuspensionBarText, GripBarText, TorqueBarText;

    [Header("Garage truck animate")]
    public Button Next;
    public Button Prev;

    [Header("Loading")]
    public Image LoadingFill;
    public Text Progress_Text;

    [Header("Exit ads")]
    public bool UseServerAd;
    /// <summary>
    /// Last value drawn by ExitOnButton, from 1 to 5, which selects the one BgImg object left
    /// visible.
    /// </summary>
    public int rang;
    public GameObject BgImg1, BgImg2, BgImg3, BgImg4, BgImg5;


    /// <summary>
    /// When ticked in the Inspector, UnlockLevel makes every level button interactable whatever the
    /// saved unlock count.
    /// </summary>
    [Header("Test Unlock")]
    [SerializeField] public bool UnlockAll;
    #region Step Value On Game Over Promt
    /// <summary>
    /// FallNum, HealthNum, TimeNum and KillNum start at 0, and GameStart resets them. Each becomes
    /// 1 the first time its page opens or closes outside free mode, and from then on that page
    /// shows the second prompt step through SwitchOverSteps(1) instead of the first.
    /// </summary>
    [Header("Game Over Promt value")]
    public int FallNum;
    public int HealthNum, TimeNum, KillNum;

    #endregion

    [Header("Audio Setting")]
    public bool AudioActive = true;

    /// <summary>
    /// Awake runs before Start on objects loaded with the scene, so instance is already set when
    /// their Start methods use it.
    /// </summary>
    void Awake()
    {
        instance = this;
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

    /// <summary>
    /// Clears the four saved page flags and the in-memory counters, so every scene load begins with
    /// first-step prompts, then starts the main fade and applies the saved sound setting.
    /// </summary>
    public void GameStart()
    {
        PlayerPrefs.SetInt("FallPageSave", 0);
        PlayerPrefs.SetInt("HealthPageSave", 0);
        PlayerPrefs.SetInt("TimeOutPageSave", 0);
        PlayerPrefs.SetInt("WorkerPageSave", 0);

        FallNum = 0;
        HealthNum = 0;
        TimeNum = 0;
        KillNum = 0;
        FadePanel.DOPlayForward();

        // A saved 1 turns sound on; any other saved value turns it off. A missing key is written
        // as 1, so sound defaults to on.
        if (PlayerPrefs.HasKey("SoundActive"))
        {
            if (PlayerPrefs.GetInt("SoundActive") == 1)
            {
                SetSound(true);

                AudioActive = true;
            }
            else
            {
                AudioActive = false;

                SetSound(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("SoundActive", 1);

            SetSound(true);
        }

        // Each of the four named scenes runs HomeToPage. In any other scene the home page tweens
        // are not started here.
        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            HomeToPage();
        }
        else if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            HomeToPage();
        }
        else if (SceneManager.GetActiveScene().name == "garage")
        {
            HomeToPage();
        }
        else if (SceneManager.GetActiveScene().name == "Home")
        {
            HomeToPage();
        }
    }

    /// <summary>
    /// Called every frame from Update. Each call re-reads "SoundActive" and calls SetSound, which
    /// writes the key back and resets the volume and icon. A value stored under that key by any
    /// other code therefore takes effect on the next frame.
    /// </summary>
    public void GameUpdate()
    {
        if (PlayerPrefs.HasKey("SoundActive"))
        {
            if (PlayerPrefs.GetInt("SoundActive") == 1)
            {
                SetSound(true);

                AudioActive = true;
            }
            else
            {
                SetSound(false);

                AudioActive = false;
            }
        }
        else
        {
            PlayerPrefs.SetInt("SoundActive", 1);

            SetSound(true);
        }

        // Escape is ignored while ExitPanel is visible. Input.GetKey is true on every frame the
        // key is held, so this block runs again each frame until ExitPanel appears. Outside the
        // garage home screen nothing here shows ExitPanel, so the exit menu tweens keep replaying
        // for as long as Escape is held.
        if (!PlayManager.instance.ExitPanel.activeInHierarchy)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                // Only in the garage scene with HomeGarage visible does Escape reset every page,
                // play a skippable video and show ExitPanel.
                if (SceneManager.GetActiveScene().name == "garage" && PlayManager.instance.HomeGarage.activeInHierarchy)
                {
                    DoReset();

                    if (!PlayManager.instance.ExitPanel.activeInHierarchy)
                    {
                        UnityAdsExample.instance.SkipableVideo();
                        PlayManager.instance.ExitPanel.SetActive(true);
                    }
                }

                FadeSettingPanel.gameObject.SetActive(true);
                FadeSettingPanel.DOPlayForward();

                foreach (DOTweenAnimation exit in ExitMenu)
                {
                    if (!exit.gameObject.activeInHierarchy)
                    {
                        exit.gameObject.SetActive(true);
                    }
                    exit.DOPlayForward();
                }

                // hasOnComplete is a field on the DOTweenAnimation and is read in the same frame
                // the fade starts, so nothing here waits for the tween. When it is set and the
                // scene is PlayOne, time is frozen behind the exit menu.
                if (FadeSettingPanel.hasOnComplete == true)
                {
                    if (SceneManager.GetActiveScene().name == "PlayOne")
                    {
                        Time.timeScale = 0f;
                        Debug.Log("unknown read");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Button counterpart of the Escape path. In the garage scene it plays a skippable video first.
    /// When UseServerAd is set it shows one random ad background. In every scene it then resets all
    /// pages, shows ExitPanel and plays the settings fade and the exit menu.
    /// </summary>
    public void ExitOnButton()
    {

        if (SceneManager.GetActiveScene().name == "garage")
        {
            UnityAdsExample.instance.SkipableVideo();
        }
        if (UseServerAd == true)
        {

            // Random.Range with int arguments excludes the upper bound, so rang is 1 to 5. Each
            // value activates its BgImg and deactivates the other four; for example, rang 3 leaves
            // only BgImg3 active.
            rang = Random.Range(1, 6);
            print("rang" + rang);
            if (rang == 1)
            {
                BgImg1.SetActive(true);
                BgImg2.SetActive(false);
                BgImg3.SetActive(false);
                BgImg4.SetActive(false);
                BgImg5.SetActive(false);
            }
            if (rang == 2)
            {
                BgImg2.SetActive(true);
                BgImg1.SetActive(false);
                BgImg3.SetActive(false);
                BgImg4.SetActive(false);
                BgImg5.SetActive(false);
            }
            if (rang == 3)
            {
                BgImg3.SetActive(true);
                BgImg1.SetActive(false);
                BgImg2.SetActive(false);
                BgImg4.SetActive(false);
                BgImg5.SetActive(false);
            }
            if (rang == 4)
            {
                BgImg4.SetActive(true);
                BgImg1.SetActive(false);
                BgImg3.SetActive(false);
                BgImg2.SetActive(false);
                BgImg5.SetActive(false);
            }
            if (rang == 5)
            {
                BgImg5.SetActive(true);
                BgImg1.SetActive(false);
                BgImg2.SetActive(false);
                BgImg4.SetActive(false);
                BgImg3.SetActive(false);
            }
        }
        // In every scene the pages are reset and ExitPanel is shown if it was hidden.
        if (SceneManager.GetActiveScene().name == "Home")
        {
            DoReset();

            if (!PlayManager.instance.ExitPanel.activeInHierarchy)
            {
                PlayManager.instance.ExitPanel.SetActive(true);
            }
        }
        else
        {
            DoReset();

            if (!PlayManager.instance.ExitPanel.activeInHierarchy)
            {
                PlayManager.instance.ExitPanel.SetActive(true);
            }
        }
        FadeSettingPanel.gameObject.SetActive(true);
        FadeSettingPanel.DOPlayForward();

        foreach (DOTweenAnimation exit in ExitMenu)
        {
            if (!exit.gameObject.activeInHierarchy)
            {
                exit.gameObject.SetActive(true);
            }
            exit.DOPlayForward();
        }

        if (FadeSettingPanel.hasOnComplete == true)
        {
            if (SceneManager.GetActiveScene().name == "PlayOne")
            {
                Time.timeScale = 0f;
                Debug.Log("unknown read");
            }
        }
    }

    /// <summary>
    /// Calls PlayManager.PanelSettings(25), then DORestart on every tween of the home, store,
    /// settings, city map, job and job complete pages, so each plays again from its beginning. Most
    /// transitions call this first, so the page they open animates from its start state.
    /// </summary>
    public void DoReset()
    {
        PlayManager.instance.PanelSettings(25);

        foreach (DOTweenAnimation ani in HomePage)
        {
            ani.DORestart();
        }

        foreach (DOTweenAnimation store in Store)
        {
            store.DORestart();
        }

        foreach (DOTweenAnimation settings in SettingsPage)
        {
            settings.DORestart();
        }
        foreach (DOTweenAnimation cityMap in CityMap)
        {
            cityMap.DORestart();
        }
        foreach (DOTweenAnimation playInfo in JobPage)
        {
            playInfo.DORestart();
        }
        foreach (DOTweenAnimation completeJobPanelObj in JobCompletePage)
        {
            completeJobPanelObj.DORestart();
        }
    }

    /// <summary>
    /// Opens the store. It resets all pages, plays the home page backward and the store page
    /// forward (both only in the garage or Home scenes), shows the settings fade and activates
    /// StorePanel.
    /// </summary>
    public void GarageToStore()
    {
        DoReset();

        PlayManager.instance.PanelSettings(25);

        foreach (DOTweenAnimation ani in HomePage)
        {
            if (SceneManager.GetActiveScene().name == "garage")
            {
                ani.DOPlayBackwards();
            }
            if (SceneManager.GetActiveScene().name == "Home")
            {
                ani.DOPlayBackwards();
            }
        }

        FadeSettingPanel.gameObject.SetActive(true);
        FadeSettingPanel.DOPlayForward();

        if (!PlayManager.instance.StorePanel.activeInHierarchy)
        {
            PlayManager.instance.StorePanel.SetActive(true);
        }

        // Inactive store objects are switched on before playing, so their tweens are visible in
        // the scenes where they run.
        foreach (DOTweenAnimation store in Store)
        {
            if (!store.gameObject.activeInHierarchy)
            {
                store.gameObject.SetActive(true);
            }
            if (SceneManager.GetActiveScene().name == "garage")
            {
                store.DOPlayForward();
            }
            if (SceneManager.GetActiveScene().name == "Home")
            {
                store.DOPlayForward();
            }
        }

        screenNum = 1;
    }

    /// <summary>
    /// Closes the store back to the home page. Store tweens run backward in the garage, Home or
    /// PlayOne scenes, and the settings fade reverses. PanelSettings then gets a per-scene value
    /// that replaces the 25 set by DoReset: 0 in the garage, 16 in Home, 1 in PlayOne, and no call
    /// in other scenes.
    /// </summary>
    public void StoreToGarage()
    {
        DoReset();

        PlayManager.instance.PanelSettings(25);

        foreach (DOTweenAnimation store in Store)
        {
            if (SceneManager.GetActiveScene().name == "garage")
            {
                store.DOPlayBackwards();
            }
            if (SceneManager.GetActiveScene().name == "Home")
            {
                store.DOPlayBackwards();
            }
            if (SceneManager.GetActiveScene().name == "PlayOne")
            {
                store.DOPlayBackwards();
            }
        }

        FadeSettingPanel.DOPlayBackwards();

        // The fade object is hidden at once only when its hasOnComplete flag is set. Otherwise it
        // stays active while it plays backward.
        if (FadeSettingPanel.hasOnComplete == true)
        {
            FadeSettingPanel.gameObject.SetActive(false);
        }
        if (SceneManager.GetActiveScene().name == "garage")
        {
            PlayManager.instance.PanelSettings(0);
        }
        else if (SceneManager.GetActiveScene().name == "Home")
        {
            PlayManager.instance.PanelSettings(16);
        }
        else if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            PlayManager.instance.PanelSettings(1);
        }


        foreach (DOTweenAnimation ani in HomePage)
        {
            if (!ani.gameObject.activeInHierarchy)
            {
                ani.gameObject.SetActive(true);
            }
            ani.DOPlayForward();
        }

        screenNum = 0;
    }

    /// <summary>
    /// Restarts each home tween and plays it forward, so the home page enters from its start
    /// whatever state it was in. It does not call DoReset, so other pages keep their current tween
    /// state.
    /// </summary>
    public void HomeToPage()
    {
        screenNum = 0;

        foreach (DOTweenAnimation ani in HomePage)
        {
            ani.DORestart();
            ani.DOPlayForward();
        }
    }

    /// <summary>
    /// Resets all pages, makes sure every home object is active, then plays the home tweens and the
    /// main fade backward.
    /// </summary>
    public void PageToHome()
    {
        DoReset();

        foreach (DOTweenAnimation ani in HomePage)
        {
            if (!ani.gameObject.activeInHierarchy)
            {
                ani.gameObject.SetActive(true);
            }
            ani.DOPlayBackwards();
        }

        FadePanel.gameObject.SetActive(true);
        FadePanel.DOPlayBackwards();

        // FadePanel is hidden in this call only when its hasOnComplete flag is set.
        if (FadePanel.hasOnComplete == true)
        {
            FadePanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Activates PlayManager's info panel object and plays this class's InfoPanel tween forward.
    /// </summary>
    public void InfoActive()
    {
        if (PlayManager.instance.InfoPanel.activeInHierarchy)
        {
            PlayManager.instance.InfoPanel.SetActive(true);
        }
        else
        {
            PlayManager.instance.InfoPanel.SetActive(true);
        }

        InfoPanel.DOPlayForward();

        if (InfoPanel.hasOnComplete)
        {
            if (PlayManager.instance.InfoPanel.activeInHierarchy)
            {
                PlayManager.instance.InfoPanel.SetActive(true);
            }
            else
            {
                PlayManager.instance.InfoPanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens settings as a pause screen. It sets PauseGame, hides the home page objects, shows the
    /// settings fade and panel, and plays the settings tweens. In PlayOne it also shows PausePanel,
    /// hides the minimap and the settings back button, and switches the banner to its pause
    /// placement. Sets screenNum 2.
    /// </summary>
    public void GarageToSettings()
    {
        DoReset();

        PlayManager.instance.PauseGame = true;

        foreach (DOTweenAnimation ani in HomePage)
        {
            if (ani.gameObject.activeInHierarchy)
            {
                ani.gameObject.SetActive(false);
            }
            ani.DOPlayBackwards();
        }

        FadeSettingPanel.gameObject.SetActive(true);
        FadeSettingPanel.DOPlayForward();

        // PausePanel and the minimap change only when SettingPanel was hidden on entry.
        // miniMapActive(true) turns the minimap off.
        if (!PlayManager.instance.SettingPanel.activeInHierarchy)
        {
            PlayManager.instance.SettingPanel.SetActive(true);
            if (SceneManager.GetActiveScene().name == "PlayOne")
            {
                PlayManager.instance.PausePanel.SetActive(true);
                miniMapActive(true);
            }
        }

        foreach (DOTweenAnimation settings in SettingsPage)
        {
            settings.DOPlayForward();

            if (!settings.gameObject.activeInHierarchy)
            {
                settings.gameObject.SetActive(true);
            }
            if (SceneManager.GetActiveScene().name == "PlayOne")
            {
                // In PlayOne, any settings tween with hasOnComplete set freezes time and hides the
                // minimap as the loop reaches it.
                if (settings.hasOnComplete == true)
                {
                    Debug.Log("Done Pause");
                    Time.timeScale = 0f;

                    PlayManager.instance.MiniMap.SetActive(false);
                }
            }
        }

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            PlayManager.instance.SettingBack.SetActive(false);
            adMobManager.instance.BannerGamePause();
        }

        screenNum = 2;

        // Time.timeScale is 0 on return in every case. If it was still nonzero, OnCompletePause
        // flips it to 0; for example, 1 becomes 0.
        if (Time.timeScale != 0f)
        {
            OnCompletePause();
        }
    }

    /// <summary>
    /// Undoes GarageToSettings. It clears PauseGame and restores time scale 1 before starting the
    /// backward tweens, reverses the settings page and fade, and brings the home page back. In
    /// PlayOne the fade object is hidden at once and the minimap turned back on. PausePanel is
    /// hidden only when the fade's hasOnComplete flag is set.
    /// </summary>
    public void SettingsToGarage()
    {
        PlayManager.instance.PauseGame = false;
        Time.timeScale = 1;
        foreach (DOTweenAnimation settings in SettingsPage)
        {
            settings.DOPlayBackwards();
        }

        FadeSettingPanel.DOPlayBackwards();

        if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            FadeSettingPanel.gameObject.SetActive(false);
            miniMapActive(false);
        }

        if (FadeSettingPanel.hasOnComplete == true)
        {
            FadeSettingPanel.gameObject.SetActive(false);
            if (SceneManager.GetActiveScene().name == "PlayOne")
            {
                PlayManager.instance.PausePanel.SetActive(false);
            }
        }

        foreach (DOTweenAnimation ani in HomePage)
        {
            if (!ani.gameObject.activeInHierarchy)
            {
                ani.gameObject.SetActive(true);
            }
            ani.DOPlayForward();
        }

        screenNum = 0;
    }

    /// <summary>
    /// Shows the city map panel with the finger hint hidden, plays the home page out and the map
    /// in, and starts the main fade.
    /// </summary>
    public void GarageToCityMap()
    {
        PlayManager.instance.CityMapPanel.SetActive(true);

        HideOnMap(false);


        foreach (DOTweenAnimation ani in HomePage)
        {
            ani.DOPlayBackwards();
        }

        FadePanel.gameObject.SetActive(true);
        FadePanel.DOPlayForward();

        // FadePanel is hidden in the same call only when its hasOnComplete flag is set.
        if (FadePanel.hasOnComplete == true)
        {
            FadePanel.gameObject.SetActive(false);
        }

        foreach (DOTweenAnimation map in CityMap)
        {
            if (!map.gameObject.activeInHierarchy)
            {
                map.gameObject.SetActive(true);
            }
            map.DOPlayForward();
        }

        screenNum = 3;
    }

    /// <summary>
    /// Plays the map out and the store page in over the fade, and leaves screenNum unchanged. The
    /// map panel is closed and the finger hint shown again only when FadePanel's hasOnComplete flag
    /// is set.
    /// </summary>
    public void MapToGarage()
    {
        foreach (DOTweenAnimation map in CityMap)
        {
            map.DOPlayBackwards();
        }

        FadePanel.gameObject.SetActive(true);
        FadePanel.DOPlayForward();

        if (FadePanel.hasOnComplete == true)
        {
            FadePanel.gameObject.SetActive(false);
            PlayManager.instance.CityMapPanel.SetActive(false);

            HideOnMap(true);
        }

        foreach (DOTweenAnimation store in Store)
        {
            store.DOPlayForward();
        }
    }

    /// <summary>
    /// Same as MapToGarage, except that it brings back the home page instead of the store and sets
    /// screenNum 0.
    /// </summary>
    public void CityMapToGarage()
    {
        foreach (DOTweenAnimation map in CityMap)
        {
            map.DOPlayBackwards();
        }

        FadePanel.gameObject.SetActive(true);
        FadePanel.DOPlayForward();

        if (FadePanel.hasOnComplete == true)
        {
            FadePanel.gameObject.SetActive(false);

            HideOnMap(true);

            PlayManager.instance.CityMapPanel.SetActive(false);
        }

        foreach (DOTweenAnimation ani in HomePage)
        {
            if (!ani.gameObject.activeInHierarchy)
            {
                ani.gameObject.SetActive(true);
            }
            ani.DOPlayForward();
        }

        screenNum = 0;
    }

    /// <summary>
    /// Hides the banner, plays the home page out and shows the job panel with its tweens.
    /// JobPage[0] is indexed, so JobPage needs at least one element or this throws.
    /// </summary>
    public void GameToJobPage()
    {
        adMobManager.instance.HideBanner();
        foreach (DOTweenAnimation ani in HomePage)
        {
            ani.DOPlayBackwards();
        }

        PlayManager.instance.JobPanel.SetActive(true);

        foreach (DOTweenAnimation jobInfo in JobPage)
        {
            jobInfo.DOPlayForward();
        }

        if (JobPage[0].hasOnComplete == true)
        {
            PlayManager.instance.JobPanel.SetActive(true);
        }

        screenNum = 4;
    }

    /// <summary>
    /// Turns steering back on only when the saved "ControlsSet" is 1; otherwise SteeringGet keeps
    /// its value. It then closes the job panel, shows the play panel and minimap, replays the home
    /// page and shows the gameplay banner.
    /// </summary>
    public void JobPageToGame()
    {
        if (PlayerPrefs.GetInt("ControlsSet") == 1)
        {
            PlayManager.instance.SteeringGet = true;
        }

        foreach (DOTweenAnimation jobInfo in JobPage)
        {
            jobInfo.DOPlayBackwards();
        }

        PlayManager.instance.JobPanel.SetActive(false);

        PlayManager.instance.PlayPanel.SetActive(true);
        PlayManager.instance.MinMapObj.SetActive(true);

        foreach (DOTweenAnimation ani in HomePage)
        {
            ani.DOPlayForward();
        }

        screenNum = 0;

        adMobManager.instance.BannerGamePlay();
    }

    /// <summary>
    /// Hides the banner and turns steering input off while the job complete page is shown, then
    /// plays that page in and the home page out.
    /// </summary>
    public void CompleteJob()
    {
        adMobManager.instance.HideBanner();
        PlayManager.instance.SteeringGet = false;

        PlayManager.instance.CompletePanel.SetActive(true);

        foreach (DOTweenAnimation comPanel in JobCompletePage)
        {
            comPanel.DOPlayForward();
        }

        foreach (DOTweenAnimation ani in HomePage)
        {
            ani.DOPlayBackwards();
        }

        screenNum = 5;
    }

    /// <summary>
    /// Reverses CompleteJob. Steering returns only when "ControlsSet" is 1, and every home object
    /// is activated before its tween plays forward.
    /// </summary>
    public void CompleteToGame()
    {
        if (PlayerPrefs.GetInt("ControlsSet") == 1)
        {
            PlayManager.instance.SteeringGet = true;
        }

        PlayManager.instance.CompletePanel.SetActive(false);

        foreach (DOTweenAnimation comPanel in JobCompletePage)
        {
            comPanel.DOPlayBackwards();
        }

        PlayManager.instance.PlayPanel.SetActive(true);
        PlayManager.instance.MinMapObj.SetActive(true);

        foreach (DOTweenAnimation pan in HomePage)
        {
            pan.gameObject.SetActive(true);
            pan.DOPlayForward();
        }

        screenNum = 0;
    }

    /// <summary>
    /// The flag is inverted: true hides the minimap and false shows it. Pause paths pass true when
    /// opening and false when closing.
    /// </summary>
    public void miniMapActive(bool Active)
    {
        if (Active)
        {
            PlayManager.instance.MiniMap.SetActive(false);
        }
        else
        {
            PlayManager.instance.MiniMap.SetActive(true);
        }
    }

    public void OnCompletePause()
    {
        // Flips time: 0 becomes 1 and any other value becomes 0. GarageToSettings calls this last
        // only when the loop there has not already set 0.
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
        }
        else
        {
            Time.timeScale = 0f;
        }
    }

    /// <summary>
    /// Plays the home page out and the mode page in. FadePanel is activated but not played here,
    /// and it is hidden again in the same call when its hasOnComplete flag is set. screenNum is
    /// unchanged.
    /// </summary>
    public void GarageToMode()
    {
        foreach (DOTweenAnimation ani in HomePage)
        {
            ani.DOPlayBackwards();
        }

        FadePanel.gameObject.SetActive(true);

        if (FadePanel.hasOnComplete == true)
        {
            FadePanel.gameObject.SetActive(false);

        }
        ModePanel.SetActive(true);
        foreach (DOTweenAnimation gMode in ModePage)
        {
            gMode.DOPlayForward();
        }
    }

    /// <summary>
    /// Hides the banner and calls ChartBoostOnE.CheckChartBoost before closing the mode panel and
    /// bringing back the home page.
    /// </summary>
    public void ModeToGarage()
    {
        adMobManager.instance.HideBanner();

        ChartBoostOnE.instance.CheckChartBoost();

        foreach (DOTweenAnimation gMode in ModePage)
        {
            gMode.DOPlayBackwards();
        }

        ModePanel.SetActive(false);

        foreach (DOTweenAnimation ani in HomePage)
        {
            if (!ani.gameObject.activeInHierarchy)
            {
                ani.gameObject.SetActive(true);
            }
            ani.DOPlayForward();
        }

        screenNum = 0;
    }

    /// <summary>
    /// Goes straight from the mode page to the city map without the fade. It hides the finger hint
    /// and switches on any inactive map objects before playing them.
    /// </summary>
    public void ModeToMap()
    {
        adMobManager.instance.HideBanner();
        foreach (DOTweenAnimation gMode in ModePage)
        {
            gMode.DOPlayBackwards();
        }

        ModePanel.SetActive(false);

        PlayManager.instance.CityMapPanel.SetActive(true);

        HideOnMap(false);

        foreach (DOTweenAnimation map in CityMap)
        {
            if (!map.gameObject.activeInHierarchy)
            {
                map.gameObject.SetActive(true);
            }
            map.DOPlayForward();
        }
        screenNum = 3;
    }

    /// <summary>
    /// Plays the map out over the fade and reopens the mode page. The map panel closes and the
    /// finger hint returns only when FadePanel's hasOnComplete flag is set.
    /// </summary>
    public void CityMapToMode()
    {
        adMobManager.instance.HideBanner();

        foreach (DOTweenAnimation map in CityMap)
        {
            map.DOPlayBackwards();
        }

        FadePanel.gameObject.SetActive(true);
        FadePanel.DOPlayForward();

        if (FadePanel.hasOnComplete == true)
        {
            FadePanel.gameObject.SetActive(false);
            PlayManager.instance.CityMapPanel.SetActive(false);

            HideOnMap(true);
        }

        ModePanel.SetActive(true);
        foreach (DOTweenAnimation gMode in ModePage)
        {
            gMode.DOPlayForward();
        }
    }

    /// <summary>
    /// Toggle for the sound button. A saved 1 turns sound off and any other saved value turns it
    /// on. A missing key is first written as 1 and sound is turned on. For example, a saved 0 leads
    /// to SetSound(true): volume 1, key 1 and the ON sprite.
    /// </summary>
    public void SetSound()
    {
        if (PlayerPrefs.HasKey("SoundActive"))
        {
            if (PlayerPrefs.GetInt("SoundActive") == 1)
            {
                SetSound(false);
            }
            else
            {
                SetSound(true);
            }
        }
        else
        {
            PlayerPrefs.SetInt("SoundActive", 1);

            SetSound(true);
        }
    }

    /// <summary>
    /// Applies and saves the setting in one step. AudioListener.volume is the global volume, set to
    /// 1 or 0, "SoundActive" gets 1 or 0, and SoundImage shows the matching sprite. Every call
    /// writes SoundImage.sprite, so SoundImage must be assigned.
    /// </summary>
    public void SetSound(bool Active)
    {
        if (Active)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }

        if (Active)
        {
            PlayerPrefs.SetInt("SoundActive", 1);

            SoundImage.sprite = SoundON;
        }
        else
        {
            PlayerPrefs.SetInt("SoundActive", 0);

            SoundImage.sprite = SoundOFF;
        }
    }

    /// <summary>
    /// Pause with no scene checks. It resets pages, pauses the banner, shows PausePanel and the
    /// settings tweens, sets PauseGame and screenNum 2, and always ends with time scale 0.
    /// </summary>
    public void GamePause()
    {
        DoReset();

        adMobManager.instance.BannerGamePause();
        PlayManager.instance.PausePanel.SetActive(true);
        PlayManager.instance.PauseGame = true;

        foreach (DOTweenAnimation ani in HomePage)
        {
            if (ani.gameObject.activeInHierarchy)
            {
                ani.gameObject.SetActive(false);
            }
            ani.DOPlayBackwards();
        }

        FadeSettingPanel.gameObject.SetActive(true);
        FadeSettingPanel.DOPlayForward();

        if (!PlayManager.instance.PausePanel.activeInHierarchy)
        {
            PlayManager.instance.PausePanel.SetActive(true);
        }

        foreach (DOTweenAnimation settings in SettingsPage)
        {
            settings.DOPlayForward();

            if (!settings.gameObject.activeInHierarchy)
            {
                settings.gameObject.SetActive(true);
            }
        }

        screenNum = 2;

        Time.timeScale = 0f;
    }

    /// <summary>
    /// PlayManager.ExitToGame runs first. Then the gameplay banner returns, time scale goes back to
    /// 1, and PausePanel is swapped for PlayPanel.
    /// </summary>
    public void GameContinue()
    {
        PlayManager.instance.ExitToGame();

        adMobManager.instance.BannerGamePlay();

        Time.timeScale = 1f;
        PlayManager.instance.PausePanel.SetActive(false);
        PlayManager.instance.PlayPanel.SetActive(true);
    }

    /// <summary>
    /// Passes the flag straight to PlayManager's Controls.steeringWheelControl.
    /// </summary>
    public void SteeringActive(bool Active)
    {
        PlayManager.instance.Controls.steeringWheelControl = Active;
    }

    /// <summary>
    /// Saves the zero-based level index under "Levelnum" and, when LoadLevelText is assigned, shows
    /// it one-based (num 0 gives "LEVEL 1"). It then asks PlayManager to load the level through
    /// SceneFour.
    /// </summary>
    public void SetOffRaodLevel(int num)
    {
        PlayerPrefs.SetInt("Levelnum", num);

        if (LoadLevelText != null)
        {
            LoadLevelText.text = "LEVEL " + (PlayerPrefs.GetInt("Levelnum") + 1).ToString();
        }

        PlayManager.instance.SceneFour();
    }

    public void UnlockLevel()
    {
        // GetInt returns 0 for a missing key, so by default only the first level button is
        // unlocked.
        int Value = PlayerPrefs.GetInt("UnlockNum");
        if (LoadLevelText != null)
        {
            LoadLevelText.text = "LEVEL " + (PlayerPrefs.GetInt("Levelnum") + 1).ToString();
        }

        if (debugOn)
        {
            Debug.Log("lock mathod call" + PlayerPrefs.GetInt("Levelnum") + " Variable val = " + Value);
        }
        // A button is open when its index is at most the saved count; for example, UnlockNum 2
        // opens buttons 0, 1 and 2 and locks the rest. A saved "UnlockAllLevel" of 1, or
        // UnlockAll, then overrides each button. LevelLock must have at least as many entries as
        // Level.
        for (int i = 0; i < Level.Length; i++)
        {
            if (debugOn)
            {
                Debug.Log(i);
            }

            if (i <= Value)
            {
                Level[i].interactable = true;
                LevelLock[i].SetActive(false);
            }
            else
            {
                Level[i].interactable = false;
                LevelLock[i].SetActive(true);
            }

            if (PlayerPrefs.GetInt("UnlockAllLevel") == 1)
            {
                Level[i].interactable = true;
                LevelLock[i].SetActive(false);
            }

            if (UnlockAll)
            {
                Level[i].interactable = true;
                LevelLock[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows or hides the level panel and refreshes the locks on every call. Opening in Home also
    /// requests the rewarded ad for button index 11 and hides the banner. LoadLevelText is shown on
    /// open in every scene but hidden on close only in Home.
    /// </summary>
    public void LevelPageOpen(bool Active)
    {
        LevelPanel.SetActive(Active);

        UnlockLevel();

        if (Active)
        {
            if (SceneManager.GetActiveScene().name == "Home")
            {
                UnityAdsExample.instance.buttonIndexShow(11);
                UnityAdsExample.instance.ShowRewardedAd();
                adMobManager.instance.HideBanner();
            }
            LoadLevelText.gameObject.SetActive(true);

            foreach (DOTweenAnimation levelP in LevelPage)
            {
                levelP.DOPlayForward();
            }
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "Home")
            {
                LoadLevelText.gameObject.SetActive(false);
            }
            foreach (DOTweenAnimation levelP in LevelPage)
            {
                levelP.DOPlayBackwards();
            }
        }
    }

    /// <summary>
    /// Opening freezes time and plays the home page out. Closing retries the level through
    /// OffroadManager, restores time and replays the home page. The call always ends in
    /// FuelNotifyPageOpen with the same flag, which sets the time scale again and plays the fuel
    /// notice.
    /// </summary>
    public void FallPageOpen(bool Active)
    {
        FallPanel.SetActive(Active);

        if (Active == true)
        {
            adMobManager.instance.HideBanner();

            Time.timeScale = 0;

            foreach (DOTweenAnimation ani in HomePage)
            {
                ani.DOPlayBackwards();
            }
        }
        else
        {
            OffroadManager.Instance.RetryLevel(true);

            Time.timeScale = 1;

            foreach (DOTweenAnimation ani in HomePage)
            {
                ani.DOPlayForward();
            }
        }

        // The first call with FallNum 0 shows step one and, outside free mode, sets FallNum to 1.
        // Later calls show step two. For example, the first open shows Step1 and the close that
        // follows already switches to Step2.
        if (FallNum == 0)
        {
            if (!PlayManager.instance.IsFreeMode)
            {
                FallNum = 1;
            }

            SwitchOverSteps(0);
        }
        else if (FallNum == 1)
        {
            SwitchOverSteps(1);
        }

        FuelNotifyPageOpen(Active);
    }

    /// <summary>
    /// Hides the banner, then shows or hides the complete panel. Opening freezes time and plays the
    /// page in; closing restores time and plays it out.
    /// </summary>
    public void CompletePageOpen(bool Active)
    {
        adMobManager.instance.HideBanner();

        CompletePanel.SetActive(Active);

        if (Active == true)
        {
            Time.timeScale = 0;

            foreach (DOTweenAnimation ani in CompletePage)
            {
                ani.DOPlayForward();
            }
        }
        else
        {
            Time.timeScale = 1;

            foreach (DOTweenAnimation ani in CompletePage)
            {
                ani.DOPlayBackwards();
            }
        }
    }

    /// <summary>
    /// Sets the time scale to match the flag, then DoAnimateUI shows or hides PausePanel, sets the
    /// same time scale again and plays the settings tweens.
    /// </summary>
    public void GamePause(bool Active)
    {
        if (Active == true)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

        DoAnimateUI(Active, PlayManager.instance.PausePanel, SettingsPage);
    }

    public void HealthPageOpen(bool Active)
    {
        if (Active == true)
        {
            adMobManager.instance.HideBanner();

            Time.timeScale = 0;

            foreach (DOTweenAnimation ani in HomePage)
            {
                ani.DORestart();
                ani.DOPlayBackwards();
            }
        }
        else
        {
            // Closing refills the goods damage slider to half its range; for example, a maxValue
            // of 100 sets it to 50.
            PlayManager.instance.GoodsDamageSlider.value = PlayManager.instance.GoodsDamageSlider.maxValue / 2;

            foreach (DOTweenAnimation ani in HomePage)
            {
                ani.DORestart();
                ani.DOPlayForward();
            }
            Time.timeScale = 1;
        }

        // HealthNum picks the prompt step in the same way as FallNum does in FallPageOpen.
        if (HealthNum == 0)
        {
            if (!PlayManager.instance.IsFreeMode)
            {
                HealthNum = 1;
            }

            SwitchOverSteps(0);
        }
        else if (HealthNum == 1)
        {
            SwitchOverSteps(1);
        }

        DoAnimateUI(Active, HealthPanel, HealthPage);

        FuelNotifyPageOpen(Active);
    }

    /// <summary>
    /// Same flow as HealthPageOpen, with TimeNum, TimeOutPanel and TimeOutPage, and without the
    /// slider reset.
    /// </summary>
    public void TimeOutPageOpen(bool Active)
    {
        if (Active == true)
        {
            adMobManager.instance.HideBanner();

            Time.timeScale = 0;

            foreach (DOTweenAnimation ani in HomePage)
            {
                ani.DORestart();
                ani.DOPlayBackwards();
            }
        }
        else
        {
            foreach (DOTweenAnimation ani in HomePage)
            {
                ani.DORestart();
                ani.DOPlayForward();
            }
            Time.timeScale = 1;
        }

        if (TimeNum == 0)
        {
            if (!PlayManager.instance.IsFreeMode)
            {
                TimeNum = 1;
            }

            SwitchOverSteps(0);
        }
        else if (TimeNum == 1)
        {
            SwitchOverSteps(1);
        }

        DoAnimateUI(Active, TimeOutPanel, TimeOutPage);

        FuelNotifyPageOpen(Active);
    }

    /// <summary>
    /// Same flow as FallPageOpen, but the prompt step is chosen by KillNum and the panel is
    /// animated through DoAnimateUI. Closing retries the level through OffroadManager.
    /// </summary>
    public void WorkerPageOpen(bool Active)
    {
        if (Active == true)
        {
            adMobManager.instance.HideBanner();

            Time.timeScale = 0;

            foreach (DOTweenAnimation ani in HomePage)
            {
                ani.DORestart();
                ani.DOPlayBackwards();
            }
        }
        else
        {
            OffroadManager.Instance.RetryLevel(true);

            foreach (DOTweenAnimation ani in HomePage)
            {
                ani.DORestart();
                ani.DOPlayForward();
            }
            Time.timeScale = 1;
        }

        if (KillNum == 0)
        {
            if (!PlayManager.instance.IsFreeMode)
            {
                KillNum = 1;
            }

            SwitchOverSteps(0);
        }
        else if (KillNum == 1)
        {
            SwitchOverSteps(1);
        }

        DoAnimateUI(Active, WorkerPanel, WorkerPage);

        FuelNotifyPageOpen(Active);
    }

    /// <summary>
    /// The time scale and the home page direction follow Active. The FuelNotify tweens restart and
    /// play forward on both opening and closing.
    /// </summary>
    public void FuelNotifyPageOpen(bool Active)
    {
        if (Active == true)
        {
            Time.timeScale = 0;

            foreach (DOTweenAnimation ani in HomePage)
            {
                ani.DORestart();
                ani.DOPlayBackwards();
            }
        }
        else
        {
            foreach (DOTweenAnimation ani in HomePage)
            {
                ani.DORestart();
                ani.DOPlayForward();
            }
            Time.timeScale = 1;
        }

        foreach (DOTweenAnimation ani in FuelNotify)
        {
            ani.DORestart();
            ani.DOPlayForward();
        }
    }

    /// <summary>
    /// Shared open and close helper: it sets Panel's active state, sets the time scale to 0 on open
    /// and 1 on close, and plays Objects forward or backward to match. Panel and Objects must be
    /// non-null.
    /// </summary>
    public void DoAnimateUI(bool Active, GameObject Panel, DOTweenAnimation[] Objects)
    {
        Panel.SetActive(Active);

        if (Active == true)
        {
            Time.timeScale = 0;

            foreach (DOTweenAnimation ani in Objects)
            {
                ani.DOPlayForward();
            }
        }
        else
        {
            Time.timeScale = 1;

            foreach (DOTweenAnimation ani in Objects)
            {
                ani.DOPlayBackwards();
            }
        }
    }

    /// <summary>
    /// Makes every button in IAPHide non-interactable.
    /// </summary>
    public void IAPDone()
    {
        foreach (Button IAPbtn in IAPHide)
        {
            IAPbtn.interactable = false;
        }
    }

    /// <summary>
    /// True activates the finger hint object and false deactivates it.
    /// </summary>
    public void HideOnMap(bool active)
    {
        HideFingerOnMap.SetActive(active);
    }

    /// <summary>
    /// The inputs are fractions from 0 to 1, as Image.fillAmount expects. Each label is built from
    /// the float's text and then loses its first two characters; for example, 0.55 gives "0.55%",
    /// then "55%".
    /// </summary>
    public void SetVehicleBar(float power, float torque, float grip, float suspension)
    {
        PowerBar.fillAmount = power;
        TorqueBar.fillAmount = torque;
        GripBar.fillAmount = grip;
        SuspensionBar.fillAmount = suspension;

        PowerBarText.text = power.ToString() + "%";
        TorqueBarText.text = torque.ToString() + "%";
        GripBarText.text = grip.ToString() + "%";
        SuspensionBarText.text = suspension.ToString() + "%";

        // Dropping two characters assumes a one-digit whole part and a separator, such as "0." or
        // a comma under other cultures. A value like 0.5 yields "5%".
        PowerBarText.text = PowerBarText.text.Substring(2);
        TorqueBarText.text = TorqueBarText.text.Substring(2);
        GripBarText.text = GripBarText.text.Substring(2);
        SuspensionBarText.text = SuspensionBarText.text.Substring(2);
    }

    /// <summary>
    /// Fills the bars with a fixed preset for vehicle indexes 0 to 6; any other index leaves them
    /// unchanged. For example, num 3 shows power 65%, torque 85%, grip 65% and suspension 87%.
    /// </summary>
    public void VehicleBar(int num)
    {
        if (num == 0)
        {
            SetVehicleBar(0.55F, 0.35F, 0.85F, 0.69F);
        }
        else if (num == 1)
        {
            SetVehicleBar(0.45F, 0.45F, 0.55F, 0.52F);
        }
        else if (num == 2)
        {
            SetVehicleBar(0.55F, 0.75F, 0.45F, 0.62F);
        }
        else if (num == 3)
        {
            SetVehicleBar(0.65F, 0.85F, 0.65F, 0.87F);
        }
        else if (num == 4)
        {
            SetVehicleBar(0.68F, 0.85F, 0.88F, 0.94F);
        }
        else if (num == 5)
        {
            SetVehicleBar(0.75F, 0.78F, 0.65F, 0.76F);
        }
        else if (num == 6)
        {
            SetVehicleBar(0.77F, 0.71F, 0.81F, 0.87F);
        }
    }

    /// <summary>
    /// Reads "MyMoney" (0 when the key is missing), caches it in PlayManager.Gold and returns it.
    /// </summary>
    public int getMoney()
    {
        PlayManager.instance.Gold = PlayerPrefs.GetInt("MyMoney");

        return PlayManager.instance.Gold;
    }

    /// <summary>
    /// Shows one group of game-over prompt objects. 0 shows only Step1. 1 hides Step1 and shows
    /// Step3 in free mode or Step2 otherwise. 2 shows only Step3. Any other value changes nothing.
    /// </summary>
    public void SwitchOverSteps(int StepNum)
    {
        if (debugOn)
        {
            Debug.Log(FallNum + " - " + HealthNum + " - " + TimeNum + " - " + KillNum);
        }

        if (StepNum == 0) //Step 1
        {
            foreach (GameObject step1 in Step1)
            {
                step1.SetActive(true);
            }

            foreach (GameObject step2 in Step2)
            {
                step2.SetActive(false);
            }

            foreach (GameObject step3 in Step3)
            {
                step3.SetActive(false);
            }
        }
        else if (StepNum == 1) //Step 2
        {
            foreach (GameObject step1 in Step1)
            {
                step1.SetActive(false);
            }

            if (PlayManager.instance.IsFreeMode)
            {
                foreach (GameObject step3 in Step3)
                {
                    step3.SetActive(true);
                }

                foreach (GameObject step2 in Step2)
                {
                    step2.SetActive(false);
                }
            }
            else
            {
                foreach (GameObject step2 in Step2)
                {
                    step2.SetActive(true);
                }

                foreach (GameObject step3 in Step3)
                {
                    step3.SetActive(false);
                }
            }
        }
        else if (StepNum == 2) //Step 3
        {
            foreach (GameObject step1 in Step1)
            {
                step1.SetActive(false);
            }

            foreach (GameObject step2 in Step2)
            {
                step2.SetActive(false);
            }

            foreach (GameObject step3 in Step3)
            {
                step3.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Restarts each no-ad notice tween from its beginning, so the notice replays on every call.
    /// </summary>
    public void NoAdNotifiAnimate()
    {
        foreach (DOTweenAnimation noAd in NoAdNotifiPage)
        {
            noAd.DORestart();
        }
    }


}//Main
