using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Rewards of a city job; doubleReward marks those an ad has doubled.
/// </summary>
[System.Serializable]
public class JobReward
{
    public float _rewards;
    public float _earnedRewards;
    public bool doubleReward;
}

/// <summary>
/// Holds the panels, the truck and the money every scene shares, and switches panels, trailers and
/// scenes. In the off-road scene it starts the saved level.
/// </summary>
public class PlayManager : MonoBehaviour
{
    public static PlayManager instance;

    [Header("Panels")]
    public GameObject ExitPanel;
    public GameObject HomeGarage;
    public GameObject StorePanel;
    public GameObject InfoPanel;
    public GameObject SettingPanel;
    public GameObject PausePanel;
    public GameObject MiniMap;
    public GameObject SettingBack;
    public GameObject CityMapPanel;
    public GameObject JobPanel;
    public GameObject PlayPanel;
    public GameObject MinMapObj;
    public GameObject CompletePanel;
    public GameObject NoAdsPanel;
    public GameObject[] Panels;//switched by PanelSettings

    [Header("Player")]
    public GameObject playerIns;
    public Rigidbody PlayerRB;
    public VehicleController Controls;
    public GameObject[] Trailers;
    public TrailerManager TrailerM;

    [Header("Job")]
    public Slider GoodsDamageSlider;
    public Button DoubleClaim;
    public JobReward TotalRev, JobBonus, TimeBonus, DistBonus;

    [Header("State")]
    public bool IsFreeMode;
    public bool AdAvailable;
    public bool PauseGame;
    public bool SteeringGet;
    public int Gold;

    void Awake()
    {
        instance = this;
        // Free mode is saved under the same key FuelSystem and OffroadManager read.
        IsFreeMode = PlayerPrefs.GetInt("IsFreeMode") == 1;
    }

    void Start()
    {
        if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            OffroadManager.Instance.OnLevelStart();
        }
    }

    public void GetGold()
    {
        Gold = PlayerPrefs.GetInt("MyMoney");
    }

    public void SetGold()
    {
        PlayerPrefs.SetInt("MyMoney", Gold);
    }

    /// <summary>
    /// Shows the panel at num and hides the rest; an index past the end, such as 25, hides them all.
    /// </summary>
    public void PanelSettings(int num)
    {
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(i == num);
        }
    }

    public void ExitToGame()
    {
        PauseGame = false;
        Time.timeScale = 1;
    }

    public void NoAdsAvailableActive(bool Active)
    {
        NoAdsPanel.SetActive(Active);

        if (Active)
        {
            UIAnimation.instance.NoAdNotifiAnimate();
        }
    }

    public void TrailerSet(int num)
    {
        for (int i = 0; i < Trailers.Length; i++)
        {
            Trailers[i].SetActive(i == num);
        }

        TrailerM.Trailer = Trailers[num];
    }

    public void SceneFour()
    {
        SceneManager.LoadScene("PlayTwo");
    }
}
