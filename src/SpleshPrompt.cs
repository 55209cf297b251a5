/*
 * Shows the splash object until a ten-second timer runs out or a "rewardedVideo" ad is ready,
 * whichever comes first, then sets "Splashads" to 1; OnDestroy sets it back to 0.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class SpleshPrompt : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene reloads; once true, later Start calls hide the splash at once.
    /// </summary>
    public static bool startup = false;
    public GameObject splashScreen;
    private float timer = 10f;

    void Start()
    {
        Debug.Log("Splash:" + PlayerPrefs.GetInt("Splashads"));
        if (!startup)
            splashScreen.SetActive(true);
        else
            splashScreen.SetActive(false);
    }

    void Update()
    {
        if (timer >= 0)
            timer -= Time.deltaTime;

        if (timer <= 0 && startup == false)
        {
            splashScreen.SetActive(false);
            timer = 0;
            startup = true;
            PlayerPrefs.SetInt("Splashads", 1);
        }
        if (Advertisement.IsReady("rewardedVideo") && startup == false && splashScreen!=null)
        {
            splashScreen.SetActive(false);
            startup = true;
            PlayerPrefs.SetInt("Splashads", 1);
        }
    }
    private void OnDestroy()
    {
        PlayerPrefs.SetInt("Splashads", 0);
    }
    public void Nothanks()
    {
        startup = true;
    }

    public void Yes_sure()
    {
        startup = true;
    }


}
