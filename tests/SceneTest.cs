using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs, loads its scene through the example's builder and
/// drives it with the example's commands and the scripts' public methods, as a player would.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Commands.Run("ad none");
        SpleshPrompt.startup = false;
    }

    protected static PlayManager Manager
    {
        get { return PlayManager.instance; }
    }

    protected static UIAnimation UI
    {
        get { return UIAnimation.instance; }
    }

    protected static void Load(string scene)
    {
        Commands.Run("scene " + scene);
        Frames(1);
    }

    protected static void Frames(int count)
    {
        Commands.Run("frames " + count);
    }

    protected static T Find<T>() where T : Component
    {
        return (T)Object.FindObjectOfType(typeof(T));
    }

    // Loads the off-road level and closes the fuel prompt it opens with, so time runs.
    protected static OffroadManager StartLevel(int level)
    {
        PlayerPrefs.SetInt("Levelnum", level);
        Load("PlayTwo");
        FuelSystem.instance.NotiFiFuelFill(false);
        return OffroadManager.Instance;
    }

    // A rewarded ad pressed on button index, which the viewer ends as outcome.
    protected static void WatchAd(int index, string outcome = "finished")
    {
        Commands.Run("ad " + outcome);
        UnityAdsExample.instance.buttonIndexShow(index);
        UnityAdsExample.instance.ShowRewardedAd();
    }

    protected static bool[] Active(GameObject[] objects)
    {
        return objects.Select(o => o.activeSelf).ToArray();
    }
}
