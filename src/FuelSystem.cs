/*
 * Runs a fuel tank that drains while the player's engine runs, shows it on a UI fill image, and
 * opens pause prompts for filling up and for running dry. InitializeFuel empties the tank, sets
 * its capacity from the game mode and turns draining off. Closing the fill prompt with
 * NotiFiFuelFill(false) or NotiFiFuelFillCity(false) turns FuelInUse on, after which Update drains
 * FuelValue and FuelFillBar redraws and clamps it. Each prompt method sets Time.timeScale to 0
 * while shown and back to 1 when hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.EventSystems;

public class FuelSystem : MonoBehaviour
{
    public static FuelSystem instance;

    public bool FuelInUse = false;
    /// <summary>
    /// Latch so the empty state is handled once per drain; FuelPercentageAdd clears it.
    /// </summary>
    public bool FuelEmptyOnce = false;
    public bool FuelEmpty = false;

    [Header ("UI")]

    public Image FuelImage;
    public Button FuelAddButton;

    public GameObject FuelFillPrompt;
    public GameObject FuelFillEmpty;
    public GameObject FuelGameOver;

    [Header("Fuel Sytem")]
    public float FuelValue = 100;
    public float FuelMaxValue = 100;
    public float FuelSpeed = 0.5f;
    public float FuelPercent = 100;

    void Awake()
    {
        instance = this; 
    }

    void Start()
    {
        // InitializeFuel runs here only if FuelInUse was already true before Start, and it
        // switches FuelInUse off again.
        if (FuelInUse)
            InitializeFuel();
    }

    private void Update()
    {
        if (FuelInUse)
        {
            // Scaled deltaTime stops the drain while a prompt has timeScale at 0. Example:
            // FuelSpeed 0.5 empties a 240 tank after 480 seconds of engine time.
            if (PlayManager.instance.Controls.engineRunning)
                FuelValue -= FuelSpeed * Time.deltaTime;

            FuelFillBar();
        }
    }

    public void FuelFillBar()
    {
        // With an image, the fill gets a 0–1 fraction and FuelPercent keeps the 0–100 value set
        // inside FuelPercentage. Without an image, FuelPercent is overwritten with the fraction.
        // Example: FuelValue 50 and FuelMaxValue 200 give 25, so the fill is 0.25.
        if (FuelImage)
            FuelImage.fillAmount = FuelPercentage(FuelValue) / 100;
        else
            FuelPercent = FuelPercentage(FuelValue) / 100;

        // Clamping runs after the bar is drawn, so an overfilled tank is pulled back to capacity
        // during this call.
        if (FuelValue >= FuelMaxValue)
        {
            FuelValue = FuelMaxValue;
        }
        else if (FuelValue <= 0)
        {
            FuelValue = 0;

            if (!FuelEmptyOnce)
            {
                FuelEmptyOnce = true;
                FuelEmpty = true;

                if (PlayManager.instance.IsFreeMode)
                    NotiFiFuelEmpty(true);
            }
        }
    }

    float FuelPercentage()
    {
        FuelPercent = (FuelValue * 100) / FuelMaxValue;
        return FuelPercent;
    }

    public float FuelPercentage(float fuel)
    {
        FuelPercent = (fuel * 100) / FuelMaxValue;
        return FuelPercent;
    }

    public void FuelPercentageAdd(float percent)
    {
        // Adds a share of capacity with no clamp. For example, 50 with FuelMaxValue 200 adds 100,
        // and FuelFillBar clamps the result on a later call.
        FuelValue += (percent * FuelMaxValue) / 100;
        FuelEmpty = false;
        FuelEmptyOnce = false;
    }

    public void InitializeFuel()
    {
        FuelInUse = false;
        FuelValue = 0;

        // Capacity is 200 in free mode, otherwise twice the mission or level timer, so a 120 timer
        // gives 240. The tank always starts at 0.
        if (PlayerPrefs.GetInt("IsFreeMode") == 1)
        {
            FuelInUse = false;
            FuelValue = 0;
            FuelMaxValue = 200;
        }
        else if (SceneManager.GetActiveScene().name == "PlayOne")
        {
            FuelInUse = false;
            FuelValue = 0;
            FuelMaxValue = NewGameManager.instance._gmMissionsLevels[NewGameManager.instance._currentCityNo]._missions[NewGameManager.instance._currMissionIndex]._timers * 2;

        }
       else if (SceneManager.GetActiveScene().name == "PlayTwo")
        {
            FuelInUse = false;
            FuelValue = 0;
            FuelMaxValue = OffroadManager.Instance.LDetail[OffroadManager.Instance.CurrentLevel].Timer * 2;

        }
    }

    public void NotiFiFuelFill()
    {
        if (SceneManager.GetActiveScene().name != "PlayOne")
        {
        }
    }

    public void CheckAfterAd()
    {
        // Hides both fuel prompts and resumes time; the fill overload also turns draining on.
        NotiFiFuelFill(false);
        NotiFiFuelEmpty(false);
    }

    public void NotiFiFuelFillCity(bool Active)
    {
        PromptObject(FuelFillPrompt, Active);

        if (!Active)
            FuelInUse = true;

        // Every notify tween is restarted and played forward, whether the prompt opens or closes.
        foreach (DOTweenAnimation a in UIAnimation.instance.FuelNotify)
        {
            a.DORestart();
            a.DOPlayForward();
        }

        if (Active)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }

    public void NotiFiFuelFill(bool Active)
    {
        PromptObject(FuelFillPrompt, Active);

        if (!Active)
            FuelInUse = true;

        UIAnimation.instance.FuelNotifyPageOpen(Active);

        if (Active)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
       
    }

    public void NotiFiFuelEmpty(bool Active)
    {

        PromptObject(FuelFillEmpty, Active);
        UIAnimation.instance.FuelNotifyPageOpen(Active);

        if (Active)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }

    public void FuelEmptyOver(bool Active)
    {
        PromptObject(FuelGameOver, Active);
        UIAnimation.instance.FuelNotifyPageOpen(Active);

        if (Active)
            Time.timeScale = 0;
        else
            Time.timeScale = 1;
    }

  
   public void PromptObject( GameObject obj, bool Active)
    {
        obj.SetActive(Active);
    }
}
