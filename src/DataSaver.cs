/*
 * Writes game state to PlayerPrefs. Each Save stores the current time under XPBoost_currDay and
 * writes the credit balances. In build index 0 it then writes XP, attribute and level data for
 * every bird plus every level's lock state; elsewhere it writes only the bird passed in. The
 * XPBoost_currDay stamp and the DailyMission_ProgressDate stamps from SaveStats serve as "now" for
 * DataHandler.CheckXPBoost and DailyMissionHandler.CheckTime, so those timers only advance when a
 * save runs.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DataSaver : MonoBehaviour {


    #region VARIABLES
    public static DataSaver instance;

    #endregion

    private void Awake()
    {
        instance = this;
    }

    private void OnApplicationQuit()
    {
        // If any of the three daily mission goals is zero, every PlayerPrefs key is deleted before
        // the save below writes the current in-memory state back.
        for (int i = 0; i < 3; i++)
        {
            if(DailyMissionHandler.instance.currentMissionGoals[i] == 0) //If not saved
            {
                PlayerPrefs.DeleteAll(); //Delete save data - Glitch where it would offset it with -1
            }
        }

        if (SceneManager.GetActiveScene().buildIndex != 0) //Checks if we're not in the main menu
        {
            Save(DataHandler.selectedBird); //If we're not in the main t menu, save data on exiting app
        }
        else
        {
            Save(null); //If null - save every bird, else save one
        }
    }

	
    /// <summary>
    /// Passing null is only valid in build index 0, because the other branch builds each key from
    /// the bird's name.
    /// </summary>
    public void Save(DataBirds.BirdClass bird)
    {
        PlayerPrefs.SetString("XPBoost_currDay", DateTime.Now.ToString());
        SaveCredits();

        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            for (int i = 0; i < DataBirds.instance.birdList.Count; i++)
            {
                SaveXP(DataBirds.instance.birdList[i]);
                SaveAttributes(DataBirds.instance.birdList[i]);
                SaveLevels(DataBirds.instance.birdList[i]);
                SaveStats();
            }

            for (int i = 0; i < DataLevels.instance.levelList.Count; i++)
            {
                SaveLevelUnlocks(DataLevels.instance.levelList[i]);
            }
        }
        else // Save one instance of a bird if not in the main menu
        {
            SaveXP(bird);
            SaveAttributes(bird);
            SaveLevels(bird);
            SaveStats();
        }
    }

    void SaveCredits()
    {
        for (int i = 0; i < DataHandler.instance.credits.Length; i++)
        {
            PlayerPrefs.SetInt("Credits_" + i, DataHandler.instance.credits[i]);
        }
    }

    /// <summary>
    /// Stores the bird's XP and its three attribute next-level costs in agility, armor, stomach
    /// order, under the same keys DataBirds reads back.
    /// </summary>
    void SaveXP(DataBirds.BirdClass bird)
    {
        PlayerPrefs.SetInt(bird.birdName + "_XP", bird.birdXP);
        PlayerPrefs.SetInt(bird.birdName + "_AgilityXPNextLevel", bird.attributeNextLevelCost[0]);
        PlayerPrefs.SetInt(bird.birdName + "_ArmorXPNextLevel", bird.attributeNextLevelCost[1]);
        PlayerPrefs.SetInt(bird.birdName + "_StomachXPNextLevel", bird.attributeNextLevelCost[2]);
    }

    /// <summary>
    /// Takes the lock state from the in-memory LevelClass, so a _Lock pref set elsewhere is
    /// overwritten by the value loaded at startup.
    /// </summary>
    void SaveLevelUnlocks(DataLevels.LevelClass level)
    {
        PlayerPrefs.SetString(level.levelName + "_Lock", level.isUnlocked);
        Debug.Log("Saving level " + level.levelName + " " + PlayerPrefs.GetString(level.levelName + "_Lock", level.isUnlocked));
    }

    void SaveAttributes(DataBirds.BirdClass bird)
    {
        PlayerPrefs.SetInt(bird.birdName + "_Agility", bird.attributes[0]);
        PlayerPrefs.SetInt(bird.birdName + "_Armor", bird.attributes[1]);
        PlayerPrefs.SetInt(bird.birdName + "_Stomach", bird.attributes[2]);
    }

    void SaveLevels(DataBirds.BirdClass bird)
    {
        PlayerPrefs.SetInt(bird.birdName + "_Level", bird.birdLevel);
        PlayerPrefs.SetInt(bird.birdName + "_NextLevelXP", bird.birdNextLevelCost);

        PlayerPrefs.SetInt(bird.birdName + "_AgilityLevel", bird.attributeLevels[0]);
        PlayerPrefs.SetInt(bird.birdName + "_ArmorLevel", bird.attributeLevels[1]);
        PlayerPrefs.SetInt(bird.birdName + "_StomachLevel", bird.attributeLevels[2]);

        for (int i = 0; i < bird.attributeLevels.Length; i++)
        {
            Debug.Log(bird.attributeLevels[i]);
        }
    }

    /// <summary>
    /// Stamps the current time as the progress date of each completed daily mission; CheckTime
    /// measures the elapsed time from completion up to this stamp.
    /// </summary>
    void SaveStats()
    {
        for (int i = 0; i < 3; i++)
        {
            if(PlayerPrefs.GetInt("DailyMission_Completed_" + i) == 1)
            {
                PlayerPrefs.SetString("DailyMission_ProgressDate_" + i, DateTime.Now.ToString());
            }
        }
    }
}
