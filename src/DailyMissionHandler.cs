/*
 * Manages three daily mission slots, numbered 0–2, whose state lives in PlayerPrefs under keys
 * ending in the slot index. Initialize loads the mission templates for the chosen language, one
 * template per line. It then either rebuilds the saved slots' titles or, on first run, rolls three
 * new missions. Gameplay code reports events through UpdateMission with a type string, and each
 * matching slot's progress rises by one. When a slot reaches its goal, MissionCompleted pays a
 * credit and stores a one-day window. CheckTime, called after loading, replaces a completed
 * mission once the saved progress date passes that window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.UI;

public class DailyMissionHandler : MonoBehaviour{

    public static DailyMissionHandler instance;

    /// <summary>
    /// Template lines from the translation file, indexed the same way as missionTypes; a template
    /// may contain the placeholders NUMBER and LEVEL.
    /// </summary>
    public List<string> missions;
    public string[] missionTypes, poopEnemyNames;
    /// <summary>
    /// Read from PlayerPrefs key DailyMission_Active and added into most of the goal formulas in
    /// NewMission.
    /// </summary>
    public int currentMission;
    public string currentMissionType;

    public string[] levelNames = new string[3];

    public string[] currentMissionTypes = new string[3];
    public string[] currentMissionLevels = new string[3];
    public int[] currentMissionProgress = new int[3], currentMissionGoals = new int[3];
    public string[] currentMissionTitles = new string[3];

    private string poopMission_Enemy;

    private void Awake()
    {
        instance = this;
    }
	/// <summary>
	/// This is a coroutine: the first-run branch waits 0.3 seconds between slots, so it only runs
	/// to the end when started with StartCoroutine.
	/// </summary>
	public IEnumerator Initialize() {

        missions.Clear();

        TextAsset pickedFile = null;

        // Without a stored Language the English file is loaded; the resource path is Translations/
        // followed by the language and _DailyMissions.
        if (!PlayerPrefs.HasKey("Language"))
        {
            pickedFile = Resources.Load("Translations/" + "English" + "_DailyMissions") as TextAsset;
        }
        else
        {
            pickedFile = Resources.Load("Translations/" + PlayerPrefs.GetString("Language") + "_DailyMissions") as TextAsset;
        }

        // Each line becomes one template, so a template's index is its line number counted from 0.
        string[] missionTexts = pickedFile.text.Split(new char[] { '\n' });

        for (int i = 0; i < missionTexts.Length; i++)
        {
            missions.Add(missionTexts[i]);
        }
        

        // The DailyMission flag is only set after the first-run loop has rolled all three slots.
        if (PlayerPrefs.HasKey("DailyMission"))
        {
            for (int i = 0; i < 3; i++)
            {
                currentMissionTypes[i] = PlayerPrefs.GetString("DailyMission_Type_" + i);
                currentMissionLevels[i] = PlayerPrefs.GetString("DailyMission_Level_" + i);
                currentMissionGoals[i] = PlayerPrefs.GetInt("DailyMission_Goal_" + i);
                currentMissionProgress[i] = PlayerPrefs.GetInt("DailyMission_Progress_" + i);

                Debug.Log("Mission_" + i + " : " + currentMissionProgress[i]);

                currentMissionTitles[i] = PlayerPrefs.GetString("DailyMission_RightTitle_" + i);

                // The title is rebuilt from the stored template index and the current template
                // file, not taken from the stored title, so it follows the loaded language.
                string str = missions[PlayerPrefs.GetInt("DailyMission_ID_" + i)];
                // Example: a template "Collect NUMBER food" with goal 40 becomes "Collect 40
                // food".
                string missionText = str.Replace("NUMBER", currentMissionGoals[i].ToString());

                if (str.Contains("LEVEL"))
                {
                    missionText = missionText.Replace("LEVEL", currentMissionLevels[i]);
                    PlayerPrefs.SetString("DailyMission_Level_" + i, currentMissionLevels[i]);
                }

                currentMissionTitles[i] = missionText;
                PlayerPrefs.SetString("DailyMission_RightTitle_" + i, missionText);
            }

            currentMission = PlayerPrefs.GetInt("DailyMission_Active");
            currentMissionType = PlayerPrefs.GetString("DailyMission_Type");
            // Runs after the slots are loaded, so a mission rolled here overwrites the loaded
            // slot.
            CheckTime();
        }
        else
        {
            int currMission = 0;

            while (currMission < 3)
            {
                NewMission(currMission);
                yield return new WaitForSeconds(0.3f);
                currMission++;
            }
            PlayerPrefs.SetInt("DailyMission", 1);
        }
    }
    /// <summary>
    /// Slot 0 draws a template index from 0–3, slot 1 from 5–7 and slot 2 from 9–11, because the
    /// integer form of Random.Range excludes its upper bound.
    /// </summary>
    void NewMission(int _mission)
    {
        int mission = 0;

        if(_mission == 0) mission = UnityEngine.Random.Range(0, 4);

        if (_mission == 1) mission = UnityEngine.Random.Range(5, 8);

        if (_mission == 2) mission = UnityEngine.Random.Range(9, 12);

        if (mission == 12 && PlayerPrefs.GetInt("CanStealFood") == 0) mission = UnityEngine.Random.Range(0, missions.Count);

        // Clearing the completed flag lets UpdateMission pay out for this slot again.
        PlayerPrefs.SetInt("DailyMission_Completed_" + _mission, 0);
        PlayerPrefs.SetInt("DailyMission_ID_" + _mission, mission);
        currentMissionTypes[_mission] = missionTypes[mission];

        string type = currentMissionTypes[_mission];

        // Example: type food with currentMission 2 gives 25–49 plus 10, so the goal is 35–59. A
        // type that matches none of these lines keeps the slot's previous goal.
        if (type == "food") currentMissionGoals[_mission] = UnityEngine.Random.Range(25, 50) + currentMission * 5;

        if (type == "poop" || type == "animalpoop") currentMissionGoals[_mission] = UnityEngine.Random.Range(50, 100) + currentMission * 5;

        if (type == "evade") currentMissionGoals[_mission] = UnityEngine.Random.Range(15, 50) + currentMission * 5;

        if (type == "levelup") currentMissionGoals[_mission] = UnityEngine.Random.Range(3, 8);

        if(type == "boost" || type == "poison") currentMissionGoals[_mission] = UnityEngine.Random.Range(20, 100) + currentMission * 5;

        if(type == "addons" || type == "upgrade") currentMissionGoals[_mission] = UnityEngine.Random.Range(1, 5) + currentMission;

        if (type == "level_poop") currentMissionGoals[_mission] = UnityEngine.Random.Range(50, 120) + currentMission * 5;

        if (type == "level_food") currentMissionGoals[_mission] = UnityEngine.Random.Range(15, 30) + currentMission * 3;

        if (type == "fly") currentMissionGoals[_mission] = UnityEngine.Random.Range(7000, 15000) + currentMission * 1000;

        if (type == "flyboosted") currentMissionGoals[_mission] = UnityEngine.Random.Range(12000, 20000) + currentMission * 1000;

        if (type == "stealfood") currentMissionGoals[_mission] = UnityEngine.Random.Range(15, 30 + currentMission * 3);

        currentMissionProgress[_mission] = 0;

        PlayerPrefs.SetString("DailyMission_Type_" + _mission, currentMissionTypes[_mission]);
        PlayerPrefs.SetInt("DailyMission_Goal_" + _mission, currentMissionGoals[_mission]);
        PlayerPrefs.SetInt("DailyMission_Progress_" + _mission, 0);

        string str = missions[mission];
        string missionText = str.Replace("NUMBER", currentMissionGoals[_mission].ToString());
        // A level is chosen at random and used only if its _Lock pref is "Unlocked". Otherwise the
        // first entry of levelNames is used, with no second draw.
        if(str.Contains("LEVEL"))
        {
            int levelIndex = UnityEngine.Random.Range(0, levelNames.Length);
            if (PlayerPrefs.GetString(levelNames[levelIndex] + "_Lock") == "Unlocked")
            {
                missionText = missionText.Replace("LEVEL", levelNames[levelIndex]);
                currentMissionLevels[_mission] = levelNames[levelIndex];
                PlayerPrefs.SetString("DailyMission_Level_" + _mission, currentMissionLevels[_mission]);
            }
            else
            {
                missionText = missionText.Replace("LEVEL", levelNames[0]);
                currentMissionLevels[_mission] = levelNames[0];
                PlayerPrefs.SetString("DailyMission_Level_" + _mission, currentMissionLevels[_mission]);
            }
        }
        currentMissionTitles[_mission] = missionText;
        PlayerPrefs.SetString("DailyMission_RightTitle_" + _mission, missionText);

        // After the first-run loop, currentMissionType holds the type of slot 2, the last slot
        // rolled.
        currentMissionType = currentMissionTypes[_mission];
        PlayerPrefs.SetString("DailyMission_Type_"+_mission, currentMissionType);
    }
    /// <summary>
    /// Matches the type stored in PlayerPrefs, so every slot with that type advances. Progress
    /// keeps counting past the goal. The completed flag limits MissionCompleted to one call per
    /// slot until NewMission clears the flag.
    /// </summary>
    public void UpdateMission(string mission)
    {
        for (int i = 0; i < 3; i++)
        {
            if(PlayerPrefs.GetString("DailyMission_Type_" + i) == mission)
            {
                currentMissionProgress[i]++;
                PlayerPrefs.SetInt("DailyMission_Progress_" + i, currentMissionProgress[i]);
                if(currentMissionProgress[i] >= currentMissionGoals[i] && PlayerPrefs.GetInt("DailyMission_Completed_" + i) != 1)
                {
                    PlayerPrefs.SetInt("DailyMission_Completed_" + i, 1);
                    MissionCompleted(i);
                }

                // Outside build index 0 the gameplay UI is refreshed after each matching slot.
                if(SceneManager.GetActiveScene().buildIndex != 0)
                {
                    GameplayDataHandler.instance.UpdateUI();
                }
            }                 
        }
        // Saves once per call, even when no slot matched.
        DataSaver.instance.Save(DataHandler.selectedBird);
    }

    /// <summary>
    /// Pays one credit of type 1 whichever slot finished, and shows the completion panel outside
    /// build index 0. It then stores the completion time and the time one day later as
    /// DateTime.ToString text, which CheckTime parses back.
    /// </summary>
    void MissionCompleted(int _mission)
    {
        int prize = 1;

        DataHandler.instance.AddCredits(1, prize);

        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            GameplayDataHandler.instance.mission_PrizeText.text = "You recieved " + prize + " diamonds!";

            GameplayDataHandler.instance.mission_TaskText.text = "You completed the daily mission!";

            GameplayDataHandler.instance.mission_Panel.GetComponent<Animation>().Play();
        }

        DateTime dt = DateTime.Now;
        DateTime dateLater = dt.AddDays(1);

        PlayerPrefs.SetString("DailyMission_StartDate_" + _mission, dt.ToString());
        PlayerPrefs.SetString("DailyMission_EndDate_" + _mission, dateLater.ToString());

    }
    /// <summary>
    /// For each completed slot, compares the time from completion to the last saved progress date
    /// against the stored window. Example: a mission completed at 10:00 has a window ending at
    /// 10:00 the next day; a save at 11:00 that day gives 25 hours against 24, so NewMission rolls
    /// a replacement. Equal spans trigger neither branch.
    /// </summary>
    public void CheckTime()
    {
        for (int i = 0; i < 3; i++)
        {
            if(PlayerPrefs.GetInt("DailyMission_Completed_" + i) == 1)
            {
                string startDate = PlayerPrefs.GetString("DailyMission_StartDate_" + i);
                string progressDate = PlayerPrefs.GetString("DailyMission_ProgressDate_" + i);
                string endDate = PlayerPrefs.GetString("DailyMission_EndDate_" + i);

                // converting strings to dates
                DateTime startDateParseNew = DateTime.Parse(startDate);
                // DataSaver.SaveStats writes ProgressDate on each save while the slot is
                // completed, so this date only advances when something saves.
                DateTime progressDateParseNew = DateTime.Parse(progressDate);
                DateTime endDateParseNew = DateTime.Parse(endDate);

                TimeSpan ts = progressDateParseNew - startDateParseNew;
                TimeSpan ts2 = endDateParseNew - startDateParseNew;

                Debug.Log("Diff: " + ts);
                Debug.Log("Total: " + ts2);

                if (ts > ts2)
                {
                    NewMission(i);
                }
                else if (ts < ts2)
                {
                    Debug.Log("Same mission!");
                }
            }
        }
    }
}
