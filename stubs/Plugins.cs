// Stand-ins for the plug-ins and services the scripts call that cannot be had here: the DOTween
// animation component, the Unity Ads, AdMob and Chartboost ad services, and the truck's
// vehicle-physics controller. They show no ads and simulate no physics; each only keeps the state
// the scripts set and read.
using System;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Keeps whether a tween plays and in which direction.
    /// </summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool hasOnComplete;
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
            DOPlayForward();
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
        Debug.Log("AdMob: interstitial shown");
    }

    void Banner(string state)
    {
        Debug.Log("AdMob: banner " + state);
    }
}

public class ChartBoostOnE : MonoBehaviour
{
    public static ChartBoostOnE instance;

    void Awake()
    {
        instance = this;
    }

    public void CheckChartBoost()
    {
        Debug.Log("Chartboost: interstitial shown");
    }
}

public class VehicleController : MonoBehaviour
{
    public bool engineRunning = true;
    public bool steeringWheelControl;
}
