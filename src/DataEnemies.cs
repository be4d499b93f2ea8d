/*
 * Holds enemy names and audio clips set in the inspector, reached through a static instance
 * assigned in Awake.
 */
using UnityEngine;

public class DataEnemies : MonoBehaviour {

    #region ENEMIES

    public static DataEnemies instance;

    public string[] enemyTypes;

    public string[] humanEnemyTypes;

    public AudioClip[] womenClips, menClips, dogClips, catClips, chickenClips;

    public AudioClip throwClip, shootClip;


        #endregion


    private void Awake()
    {
        instance = this;
    }
}
