using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton for XP, currencies and the selected bird and level; duplicates from
/// reloaded scenes are destroyed.
/// </summary>
public class DataHandler : MonoBehaviour
{

    //In Depth
    //This script is responsible for handling the game data. The birds, levels and enemies. When updated, it saves the data everytime so its ready for next save.

    #region VARIABLES
    public static DataHandler instance; //Instance to utilize in other Scripts

    #region XP
    public int XP;
    #endregion

    #region CURRENCY
    public int[] credits = new int[2]; //0 = Gold, 1 = Diamond
    #endregion
    
    #region ADVERTISEMENTS
    public bool stealFoodEnabled; //To make sure adds only shows up in stealing food mode - when another bird is attacked
    #endregion

    #region SELECTED_OBJECTS
    public int birdToGetUnlocked = -1; //What bird to get unlocked after lvl up
    public static DataBirds.BirdClass selectedBird; //Selected bird
    public static DataLevels.LevelClass selectedLevel;//Selected level
    #endregion

    #region STATS_ENEMIES

    string[] birdNames; //The bird names

    #endregion

    #endregion

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this);
            instance = this;
            
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start ()
    {  
        Initialize();
	}

    void Initialize () {
        // Checking the boost uses the time stored by the last save, not the current time.
        CheckXPBoost();

        for (int i = 0; i < credits.Length; i++)
        {
            credits[i] = PlayerPrefs.GetInt("Credits_" + i);
        }
    }
    /// <summary>
    /// Carries leftover XP into the new level and raises the next goal by birdID plus 250, for
    /// example a goal of 500 for bird 2 becomes 752.
    /// </summary>
    void LevelUp(int xpOver)
    {
        PlayerPrefs.SetInt(selectedBird.birdName + "_XP", xpOver);//Set the xp over max level to the bird and not zero

        int currLevel = selectedBird.birdLevel;
        int nextLevelCost = selectedBird.birdNextLevelCost;

        PlayerPrefs.SetInt(selectedBird.birdName + "_Level", currLevel + 1); //Bumps the level up one
        PlayerPrefs.SetInt(selectedBird.birdName + "_NextLevelXP", nextLevelCost += (selectedBird.birdID + 250)); //Increments each level by the bird ID to get a better next level goal

        selectedBird.birdLevel = PlayerPrefs.GetInt(selectedBird.birdName + "_Level");
        selectedBird.birdNextLevelCost = PlayerPrefs.GetInt(selectedBird.birdName + "_NextLevelXP");
        selectedBird.birdXP = PlayerPrefs.GetInt(selectedBird.birdName + "_XP");

        if(selectedBird.birdLevel == selectedBird.nextBirdUnlockLevel) //Checks if the next level is the next unlock level
        {
            if(selectedBird.birdName == "Sparrow") //If we're playing with Sparrow, Pigeon unlocks & City map
            {
                PlayerPrefs.SetString("Pigeon_IsUnlocked", "Unlocked");
                PlayerPrefs.SetString("City_Lock", "Unlocked");
            }
            if (selectedBird.birdName == "Pigeon")//If we're playing with Pigeon, Seagulls unlocks & Beach map
            {
                PlayerPrefs.SetString("Seagull_IsUnlocked", "Unlocked");
                PlayerPrefs.SetString("Beach_Lock", "Unlocked");
            }
            if (selectedBird.birdName == "Seagull")
            {
                PlayerPrefs.SetString("Pterodactyl_IsUnlocked", "Unlocked");
                PlayerPrefs.SetString("City_Lock", "Unlocked");
                PlayerPrefs.SetString("Beach_Lock", "Unlocked");
                    //All the maps unlocked
            }
        }

        DataSaver.instance.Save(selectedBird);

        //Updates the daily mission progress
        for (int i = 0; i < 3; i++)
        {
            if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "levelup")
            {
                DailyMissionHandler.instance.UpdateMission("levelup");
            }
        }

        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            GameplayDataHandler.instance.UpdateUI();
        }
    }
     public void AddXP(int amount) //Add XP to the currently selected bird
    {
        PlayerPrefs.SetInt(selectedBird.birdName + "_XP", PlayerPrefs.GetInt(selectedBird.birdName + "_XP") + amount); //Gives the bird xp

        selectedBird.birdXP = PlayerPrefs.GetInt(selectedBird.birdName + "_XP"); //Gets the new xp amount

        // Only one level is gained per call, even when the leftover XP exceeds the new goal.
        if (selectedBird.birdLevel != selectedBird.birdMaxLevel && selectedBird.birdXP >= selectedBird.birdNextLevelCost)//Checks for level up by comparing - checks for leveling beyond xp if true, keeps that number
        {
            int xpOver = selectedBird.birdXP - selectedBird.birdNextLevelCost;//Get the xp passed level up so it doesnt lose it, XP + goal = current level XP, sets the XP as this + goal
            Debug.Log("Leveling up!");
            LevelUp(xpOver);
        }
        else
        {
            DataSaver.instance.Save(selectedBird); //Saves the xp regardless

            if(SceneManager.GetActiveScene().buildIndex != 0)
            {
                GameplayDataHandler.instance.UpdateUI();
            }
        }        
    }
    //Granting the XPBoost after purchase with IAP

    public void StartXPBoost(int amount)
    {
        DateTime startTime = DateTime.Now;

        PlayerPrefs.SetInt("XPBoost_boosted", 1);          //Boolean, 1 = True, 0 = False
        PlayerPrefs.SetString("XPBoost_startTime", startTime.ToString());
        PlayerPrefs.SetString("XPBoost_endTime", startTime.AddDays(amount).ToString());
    }

    void CheckXPBoost()
    {
        if (PlayerPrefs.GetInt("XPBoost_boosted") == 1)
        {
            string startingTime = PlayerPrefs.GetString("XPBoost_startTime");
            string currentTime = PlayerPrefs.GetString("XPBoost_currDay");
            string endTime = PlayerPrefs.GetString("XPBoost_endTime");

            DateTime startTimeParse = DateTime.Parse(startingTime);
            DateTime currentTimeParse = DateTime.Parse(currentTime);
            DateTime endTimeParse = DateTime.Parse(endTime);

            // Elapsed time is measured up to the last save, so a boost ends only after a save past
            // its end time.
            TimeSpan ts = currentTimeParse - startTimeParse;
            TimeSpan ts2 = endTimeParse - startTimeParse;

            Debug.Log("Time remaining: " + (ts2 - ts));

            if (ts > ts2)
            {
                StopXPBoost();
            }
        }
    }

    void StopXPBoost()
    {
        PlayerPrefs.SetString("XPBoost_endTime", "NONE");
        PlayerPrefs.SetInt("XPBoost_boosted", 0);
    }

    #region CURRENCY

    /// <summary>
    /// Type 0 is gold and 1 is diamonds; nothing checks the balance, so subtracting can make it
    /// negative.
    /// </summary>
    public void AddCredits(int type, int amount)
    {
        credits[type] += amount;
        DataSaver.instance.Save(selectedBird);
    }
    public void SubstractCredits(int type, int amount)
    {
        credits[type] -= amount;
        DataSaver.instance.Save(selectedBird);
    }

    #endregion
}
