using UnityEngine;

/// <summary>
/// Keeps the active trailer and puts it back at the truck's hitch point.
/// </summary>
public class TrailerManager : MonoBehaviour
{
    public GameObject Trailer;
    public Transform HitchPoint;

    public void ResetTrailerTransform()
    {
        Trailer.transform.position = HitchPoint.position;
        Trailer.transform.rotation = HitchPoint.rotation;
    }
}
