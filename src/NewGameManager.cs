using UnityEngine;

[System.Serializable]
public class MissionDetail
{
    public float _timers;//seconds
}

[System.Serializable]
public class CityMissions
{
    public MissionDetail[] _missions;
}

/// <summary>
/// The city jobs: per city its missions, and which city and mission is being played.
/// </summary>
public class NewGameManager : MonoBehaviour
{
    public static NewGameManager instance;

    public int _currentCityNo;
    public int _currMissionIndex;
    public CityMissions[] _gmMissionsLevels;

    void Awake()
    {
        instance = this;
    }
}
