using UnityEngine;

/// <summary>
/// Holds per-category mission values set in the inspector.
/// </summary>
public class DataMissions : MonoBehaviour {

    public static DataMissions instance;

    public int[] poopMissions;
    public int[] killsMissions;
    public int[] deathsMissions;
    public int[] foodMissions;

    private void Awake()
    {
        instance = this;
    }
}
