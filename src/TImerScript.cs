using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the level clock down and the time taken up while startCounter is on, and opens the
/// time-out page when the clock reaches zero.
/// </summary>
public class TImerScript : MonoBehaviour
{
    public static TImerScript instance;

    public Text timerText;
    public bool startCounter;
    public bool levelComplete;
    public int minutes;
    public float seconds;//whole remaining time
    public float _thetimetaken;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (startCounter)
        {
            _thetimetaken += Time.deltaTime;
            ConvertSecondsToMinutes(seconds - Time.deltaTime);

            if (seconds <= 0)
            {
                startCounter = false;
                ConvertSecondsToMinutes(0);
                UIAnimation.instance.TimeOutPageOpen(true);
            }
        }
    }

    public void ConvertSecondsToMinutes(float time)
    {
        seconds = time;
        minutes = (int)time / 60;
        timerText.text = minutes.ToString("00") + ":" + ((int)time % 60).ToString("00");
    }
}
