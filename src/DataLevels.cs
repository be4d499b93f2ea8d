/*
 * Builds levelList from the inspector's levelTypes, giving each level its icon from
 * Resources/Icons and a lock state. The first run sets levelsInstantiated, unlocks only index 0
 * and writes a _Lock pref for every level; later runs read those prefs back. Both branches then
 * select the first level and ask the main menu to show map 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataLevels : MonoBehaviour {

    public static DataLevels instance;

    #region LEVELS
    public string[] levelTypes = new string[3]; //The levels, name, icon, goldCost, diamondCost

    public int[] levelGoldPrices = new int[3];

    public int[] levelDiamondPrices = new int[3];
    #endregion

    public List<LevelClass> levelList = new List<LevelClass>();

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        Initialize();
    }

    public void Initialize()
    {
        if (PlayerPrefs.GetInt("levelsInstantiated") != 0)
        {
            for (int i = 0; i < levelTypes.Length; i++)
            {
                LevelClass levelType = new LevelClass();
                levelType.levelName = levelTypes[i];
                levelType.levelIconSprite = Resources.Load<Sprite>("Icons/" + levelType.levelName + "_Sprite");
                // Any stored value other than exactly "Unlocked", including a missing key, counts
                // as locked.
                if (PlayerPrefs.GetString(levelType.levelName + "_Lock") != "Unlocked")
                {
                    levelType.isUnlocked = "Locked";
                }
                else
                {
                    levelType.isUnlocked = "Unlocked";
                }
                levelList.Add(levelType);

                Debug.Log("Is Unlocked:" + levelType.isUnlocked);
            }

            // Selection always starts at index 0, so levelTypes needs at least one entry.
            DataHandler.selectedLevel = levelList[0];
            MainMenuHandler.instance.Map_ChangePrefab(0);
        }
        else
        {
            PlayerPrefs.SetInt("levelsInstantiated", 1);

            for (int i = 0; i < levelTypes.Length; i++)
            {
                LevelClass levelType = new LevelClass();
                levelType.levelName = levelTypes[i];
                levelType.levelIconSprite = Resources.Load<Sprite>("Icons/" + levelType.levelName + "_Sprite");
                if (i == 0)
                {
                    levelType.isUnlocked = "Unlocked";
                    PlayerPrefs.SetString(levelType.levelName + "_Lock", levelType.isUnlocked);
                }
                else
                {
                    levelType.isUnlocked = "Locked";
                    PlayerPrefs.SetString(levelType.levelName + "_Lock", levelType.isUnlocked);
                }

                levelList.Add(levelType);
                Debug.Log(levelType.isUnlocked);
            }

            DataHandler.selectedLevel = levelList[0];
            MainMenuHandler.instance.Map_ChangePrefab(0);
        }
    }
         
    /// <summary>
    /// Data holder for one level; Initialize fills only the name, icon and lock state, not the
    /// ground or sky sprites.
    /// </summary>
    public class LevelClass
    {
        public string levelName;
        public Sprite levelIconSprite;

        public Sprite sprite_Ground;
        public Sprite sprite_Sky;

        public string isUnlocked;

        public LevelClass()
        {

        }
    }
}
