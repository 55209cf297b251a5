// Stand-ins for the plug-ins and services the scripts call that cannot be had here: the DOTween
// animation component, the Unity Ads, AdMob and Chartboost ad services, and the truck's
// vehicle-physics controller. They show no ads and simulate no physics; each only keeps the state
// the scripts set and read.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A tween's progress runs from 0 to 1 over its duration, toward 1 when played forward and
    /// toward 0 when played backwards, in unscaled time so pages still move while the game is paused.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public float duration = 0.5f;
        public bool hasOnComplete;
        public float progress;
        public bool isPlaying;
        public bool isBackwards;

        public void DOPlayForward()
        {
            isPlaying = true;
            isBackwards = false;
        }

        public void DOPlayBackwards()
        {
            isPlaying = true;
            isBackwards = true;
        }

        public void DORestart()
        {
            progress = 0;
            DOPlayForward();
        }

        void Update()
        {
            if (isPlaying)
                progress = Math.Clamp(progress + (isBackwards ? -1 : 1) * Time.unscaledDeltaTime / duration, 0, 1);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // Set by the host: whether an ad is ready, and how the viewer ends one. At start none is ready.
        public static bool ready;
        public static ShowResult outcome = ShowResult.Finished;

        public static bool IsReady(string placementId = null)
        {
            return ready;
        }

        public static void Show()
        {
            Debug.Log("Unity Ads: video shown");
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: " + placementId + " " + outcome);
            options.resultCallback(outcome);
        }
    }
}

namespace ChartboostSDK
{
}

public class adMobManager : MonoBehaviour
{
    public static adMobManager instance;
    public string banner = "none";
    public int interstitialsShown;

    void Awake()
    {
        instance = this;
    }

    public void HideBanner()
    {
        Banner("hidden");
    }

    public void BannerGamePause()
    {
        Banner("pause");
    }

    public void BannerGamePlay()
    {
        Banner("play");
    }

    public void ShowInterAdPlay()
    {
        interstitialsShown++;
        Debug.Log("AdMob: interstitial shown");
    }

    void Banner(string state)
    {
        banner = state;
        Debug.Log("AdMob: banner " + state);
    }
}

public class ChartBoostOnE : MonoBehaviour
{
    public static ChartBoostOnE instance;
    public int interstitialsShown;

    void Awake()
    {
        instance = this;
    }

    public void CheckChartBoost()
    {
        interstitialsShown++;
        Debug.Log("Chartboost: interstitial shown");
    }
}

public class VehicleController : MonoBehaviour
{
    public bool engineRunning = true;
    public bool steeringWheelControl;
}
