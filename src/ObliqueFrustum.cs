using UnityEngine;

public class ObliqueFrustum : MonoBehaviour
{
    public float HorizOblique;
    public float VerticOblique;

    /// <summary>
    /// Entries [0,2] and [1,2] shift the frustum sideways and up without rotating the camera; 0
    /// keeps a standard symmetric frustum.
    /// </summary>
    void SetObliqueness(float horizObl, float vertObl) {
        Matrix4x4 mat = Camera.main.projectionMatrix;
        mat[0, 2] = horizObl;
        mat[1, 2] = vertObl;
        Camera.main.projectionMatrix = mat;
    }

    void Start() {
        SetObliqueness(HorizOblique, VerticOblique);
    }

    /// <summary>
    /// Runs on inspector edits only; Start applies the values in a built player.
    /// </summary>
    void OnValidate() {
        SetObliqueness(HorizOblique, VerticOblique);
    }

}
