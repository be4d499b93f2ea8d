using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the bird list from the inspector arrays, which must all have at least birdTypes.Length
/// entries.
/// </summary>
public class DataBirds : MonoBehaviour {

    public static DataBirds instance;

    public List<BirdClass> birdList = new List<BirdClass>();

    #region BIRDS
    /// <summary>
    /// Each index across these arrays describes one bird; the index becomes its birdID.
    /// </summary>
    public string[] birdTypes = new string[4]; //Bird names

    public int[] birdGoldPrice = new int[4]; //Gold price

    public int[] birdDiamondPrice = new int[4]; //Diamond price

    public Sprite[] defaultSprites = new Sprite[4]; //Default sprites

    //Stats
    public int[] health = new int[4]; //Health of the bird - Enemy hits enough to bring this number down to lose a life

    public int[] poopMax = new int[4]; //The max poop it can hold

    public int[] boostTimes = new int[4]; //How long the boost lasts

    public int[] birdStartXPGoal = new int[4]; //How much XP needed to level up from lv1 to lv2

    //Lvl settings
    public int[] birdStartLevels = new int[4]; //The level the bird starts at

    public int[] birdEndLevels = new int[4]; //The max level the bird can acheive

    /// <summary>
    /// A bird unlocks the next one when its level equals this value exactly, so a jump past it
    /// unlocks nothing.
    /// </summary>
    public int[] nextBirdUnlockLevels = new int[4]; //The level up needed to level up a bird - 0 = birdID 1, 1 = birdID 2 and so forth.

    #endregion
    private void Awake()
    {
        instance = this;
    }

    public void Initialize()
    {
        birdList.Clear();

        //Initializing the game for the first time, boolean gameInstantiated tell us if the game is opened for the first time or not.
        if (PlayerPrefs.GetInt("gameInstantiated") != 0)
        {
            for (int i = 0; i < birdTypes.Length; i++)
            {
                BirdClass newBird = new BirdClass(); //Create a new bird
                newBird.birdPrices[1] = birdGoldPrice[i]; //Set up its price
                newBird.birdPrices[2] = birdDiamondPrice[i]; //Set up its price
                newBird.birdName = birdTypes[i];//Give it a name
                newBird.isUnlocked = PlayerPrefs.GetString(newBird.birdName + "_IsUnlocked"); //Is the bird unlocked or not
                // Owning any bird past the second (ID 2 or higher) allows the steal-food mission.
                if(newBird.isUnlocked == "Unlocked" && i > 1)
                {
                    PlayerPrefs.SetInt("CanStealFood", 1);
                }
                newBird.birdSprite = Resources.LoadAll<Sprite>("BirdSprites/" + newBird.birdName);//Give it sprites
                newBird.birdID = i; //Give it the ID from the int list
                newBird.birdLevel = PlayerPrefs.GetInt(newBird.birdName + "_Level");//What level it is currently on
                newBird.birdNextLevelCost = PlayerPrefs.GetInt(newBird.birdName + "_NextLevelXP"); //Next level xp cost
                newBird.birdMaxLevel = birdEndLevels[i]; //Its max level
                newBird.birdXP = PlayerPrefs.GetInt(newBird.birdName + "_XP"); //How much xp it has
                newBird.boostTime = boostTimes[i]; //How long the boost lasts
                newBird.nextBirdUnlockLevel = nextBirdUnlockLevels[i]; //What level its able to unlock the next type of bird

                newBird.attributeNextLevelCost[0] = PlayerPrefs.GetInt(newBird.birdName + "_AgilityXPNextLevel");//The next attribute cost
                newBird.attributeNextLevelCost[1] = PlayerPrefs.GetInt(newBird.birdName + "_ArmorXPNextLevel");//The next attribute cost
                newBird.attributeNextLevelCost[2] = PlayerPrefs.GetInt(newBird.birdName + "_StomachXPNextLevel"); //The next attribute cost

                newBird.attributeLevels[0] = PlayerPrefs.GetInt(newBird.birdName + "_AgilityLevel");
                newBird.attributeLevels[1] = PlayerPrefs.GetInt(newBird.birdName + "_ArmorLevel");
                newBird.attributeLevels[2] = PlayerPrefs.GetInt(newBird.birdName + "_StomachLevel"); //What level the attributes are currently on

                newBird.attributeLevelsMax[0] = 10;
                newBird.attributeLevelsMax[1] = 10;
                newBird.attributeLevelsMax[2] = 10;//Their max levels

                newBird.attributes[0] = newBird.attributeLevels[0];
                // Armor is stored as ten times its level, for example level 3 gives 30; agility
                // and stomach equal their level.
                newBird.attributes[1] = 10 * newBird.attributeLevels[1];
                newBird.attributes[2] = newBird.attributeLevels[2];
          
                newBird.health = health[i];
                newBird.poopMax = poopMax[i];

                for (int j = 0; j < newBird.slots.Length; j++)
                {
                    // Missing slot keys leave the entry null, unlike a fresh bird whose slots are
                    // empty strings.
                    if (PlayerPrefs.HasKey(newBird.birdName + "_Slot_" + j))
                    {
                        newBird.slots[j] = PlayerPrefs.GetString(newBird.birdName + "_Slot_" + j);
                    }
                }

                birdList.Add(newBird);
            }
        }
        else //First start, creates new birds
        {
            Debug.Log("Creating new birds");

            PlayerPrefs.SetString("Controller", "Right");

            for (int i = 0; i < birdTypes.Length; i++)
            {
                Debug.Log(i);

                BirdClass newBird = new BirdClass(); //Create a new bird
                newBird.birdPrices[1] = birdGoldPrice[i]; //Set up its price
                 newBird.birdPrices[2] = birdDiamondPrice[i]; //Set up its price
                newBird.birdName = birdTypes[i];//Give it a name
                newBird.birdSprite = Resources.LoadAll<Sprite>("BirdSprites/" + newBird.birdName);//Give it sprites
                newBird.birdID = i; //Give it the ID from the int list
                newBird.birdLevel = birdStartLevels[i];//What level it is currently on
                newBird.birdNextLevelCost = birdStartXPGoal[i]; //Next level xp cost
                newBird.birdMaxLevel = birdEndLevels[i]; //Its max level
                newBird.birdXP = 0; //How much xp it has
                newBird.boostTime = boostTimes[i]; //How long the boost lasts
                newBird.nextBirdUnlockLevel = nextBirdUnlockLevels[i]; //What level its able to unlock the next type of bird

                newBird.attributeNextLevelCost[0] = 100;
                newBird.attributeNextLevelCost[1] = 100;
                newBird.attributeNextLevelCost[2] = 100;//The next attribute cost

                newBird.attributeLevels[0] = 0;
                newBird.attributeLevels[1] = 0;
                newBird.attributeLevels[2] = 0;//What level the attributes are currently on

                newBird.attributeLevelsMax[0] = 10;
                newBird.attributeLevelsMax[1] = 10;
                newBird.attributeLevelsMax[2] = 10;//Their max levels

                newBird.attributes[0] = newBird.attributeLevels[0];
                newBird.attributes[1] = 10 * newBird.attributeLevels[1];
                newBird.attributes[2] = newBird.attributeLevels[2];
          
                newBird.health = health[i];
                newBird.poopMax = poopMax[i];

                // Sparrow is the only bird unlocked on first start; others keep a null isUnlocked.
                if (newBird.birdName == "Sparrow") { newBird.isUnlocked = "Unlocked"; PlayerPrefs.SetString(newBird.birdName + "_IsUnlocked",newBird.isUnlocked);}

                for (int j = 0; j < newBird.slots.Length; j++)
                {
                    newBird.slots[j] = string.Empty;
                }

                birdList.Add(newBird);
                PlayerPrefs.SetInt("gameInstantiated",1);
            }
        }

        // Save(null) writes every bird only in scene 0; in any other scene it needs a non-null
        // bird.
        DataSaver.instance.Save(null);
    }

    //All of the variables needed to run the code
    public class BirdClass
    {
        public string birdName; //Bird name
        public Sprite[] birdSprite; //Bird sprite
        public int birdID; //Bird id to get info from other scripts

        public int health; //current lives
        public int poopMax; //Maximum poop capacity
        public int boostTime; //Boosted XP time
        public int birdLevel; //Current level
        public int birdNextLevelCost; //XP cost to level up
        public int birdMaxLevel; //Maximum level
        public int birdXP; //Amount of XP
        public int nextBirdUnlockLevel; //What level is needed to unlock next bird
        public string isUnlocked; //Locked/Unlocked

        public int[] attributes = new int[3]; //Agility/Armor/Stomach
        public int[] attributeNextLevelCost = new int[3]; //Agility/Armor/Stomach
        public int[] attributeLevels = new int[3];
        public int[] attributeLevelsMax = new int[3];

        public int[] maxLevel = new int[3];//Attribute max level

        public int[] birdPrices = new int[3];

        public string[] slots = new string[10]; //slot equipment

    }


}
