/*
 * Opens and closes a DOTween-animated door as an object tagged mainTruck enters and leaves this
 * trigger. Target plays forward on entry and backward on exit.
 */
using UnityEngine;
using DG.Tweening;

public class TriggerTag : MonoBehaviour
{
    public DOTweenAnimation Target;
    public bool DoorOn;
    public bool DoorActive = true;

    void Start()
    {
        DoorOn = false;
    }

    private void OnEnable()
    {
        // When FreeModeOn is 1, the trigger is switched on each time this object is enabled;
        // otherwise DoorActive keeps its inspector value.
        if (PlayerPrefs.GetInt("FreeModeOn") == 1)
            DoorActive = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (DoorActive && other.gameObject.tag == "mainTruck")
        {
            DoorOn = true;
            PlayAnime();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (DoorActive && other.gameObject.tag == "mainTruck")
        {
            DoorOn = false;
            PlayAnime();
        }
    }

    void PlayAnime()
    {
        if (DoorOn)
        {
            Target.DOPlayForward();
        }
        else
        {
            Target.DOPlayBackwards();
        }
    }

}
