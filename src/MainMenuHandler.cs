/*
 * Runs the menu scene by switching between the main, nest, map, shop and options panels, turning
 * their GameObjects on or off, and filling each panel from the shared singletons (DataBirds,
 * DataLevels, DataShop, DataHandler, TranslationHandler) when it opens. Buying birds, attribute
 * upgrades, levels and shop items follows one pattern: check a currency balance, subtract it
 * through DataHandler, save flags in PlayerPrefs, then run the panel's display method again so it
 * shows the new state. A guided start flow takes the player from the nest to the map and then to
 * scene 1, tracked by start_Starting and the start_NextButtons. Audio, language and control
 * settings are read from PlayerPrefs and written back to it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using CompleteProject;

/// <summary>
/// Scene component that holds every menu panel reference and the state of each panel; other code
/// can reach it through the static instance set in Awake.
/// </summary>
public class MainMenuHandler : MonoBehaviour
{
    /// <summary>
    /// Static Instance Variables
    /// </summary>
    public static MainMenuHandler instance;

    /// <summary>
    /// Main Variables
    /// </summary>
    [Header("Main Variables")]
    public GameObject mainMenu;
    public GameObject nestMenu;
    public GameObject mapMenu;
    public GameObject shopMenu;
    public GameObject optionMenu;
    /// <summary>
    /// True only from StartPressed until the next GetMainMenu; Shop_Exit reads it to decide whether
    /// the guided Next buttons stay visible when the player returns to the nest.
    /// </summary>
    private bool start_Starting;

    /// <summary>
    /// Nest Menu Variables
    /// </summary>
    [Header("Nest Menu")]
    public Image nest_BirdIcon;
    public Text nest_BirdTitleText;
    /// <summary>
    /// Index into DataBirds.instance.birdList of the bird the nest is showing; Nest_BuyBird,
    /// Nest_ChangeBird and the choice of slot parent all use it, so it must stay within 0 to
    /// birdList.Count - 1.
    /// </summary>
    int nest_CurrBird;

    public Slider nest_BirdXPSlider;
    public Text nest_BirdXPText;
    public GameObject nest_SkillPanels;
    public GameObject nest_BuyPanels;
    public Text nest_PriceGoldText;
    public Text nest_PriceDiamondText;

    public Text[] nest_AttributesTitleTexts;
    public Text[] nest_AttributesXPTexts;
    public GameObject[] nest_AttributesPlusButtons;

    /// <summary>
    /// One parent per bird, in the same order as birdList: Nest_SelectedBird hides every child of
    /// all parents, then keeps only the parent whose index equals nest_CurrBird active.
    /// </summary>
    public GameObject[] nest_SlotParents;

    /// <summary>
    /// Each bird's slot images follow a fixed layout read by Nest_SelectedBird: 0 glasses, 1 hat, 2
    /// and 7 shoes, 3 collar or papillon, 4 chain, 5 gasmask, 6 other masks, 8 and 9 for hat09 and
    /// hat08, so an array used for all of these needs ten entries.
    /// </summary>
    public Image[] nest_SparrowSlots;
    public Image[] nest_PigeonSlots;
    public Image[] nest_SeagullSlots;
    public Image[] nest_PterodactyleSlots;
    public Sprite emptyImage;
    public Text nest_HealthText;

    public Text nest_GoldText;
    public Text nest_DiamondsText;

    /// <summary>
    /// Shop Menu Variables
    /// </summary>
    [Header("Shop Menu")]
    public Purchaser shop_PurchaserController;
    public Transform shop_ItemListTransform;
    public GameObject shop_ItemListPrefab;
    public GameObject shop_ItemPrompt;
    public GameObject shop_InGameCurrencyMenu;
    public GameObject shop_RealCurrencyMenu;
    /// <summary>
    /// Item ID chosen in Shop_ItemPressed; Shop_BuyPressed and Shop_BuyAttempt look the item up
    /// again by this ID instead of receiving it as an argument.
    /// </summary>
    public string shop_CurrItemID;
    public Text shop_ItemTitleText;
    /// <summary>
    /// Index 0 shows the gold price, 1 the diamond price and 2 either the dollar price or the hours
    /// left on a running XP boost.
    /// </summary>
    public Text[] shop_ItemPriceTexts;
    public Image shop_ItemIcon;

    public Text shop_GoldText;
    public Text shop_DiamondsText;
    public Text shop_DollarText;

    /// <summary>
    /// Option Menu Variables
    /// </summary>
    [Header("Option Menu")]
    public Dropdown options_LanguageDropdown;
    public string[] options_Languages;
    public Dropdown options_ControlsDropdown;
    public string[] options_Controls;
    public Toggle options_MusicToggle;
    public Toggle options_SoundsToggle;

    /// <summary>
    /// Map Menu Variables
    /// </summary>
    [Header("Map Menu")]
    public GameObject[] map_LevelPrefabs;
    public Button[] map_LevelButtons;
    public Image map_LevelImage;
    public Text map_LevelText;
    /// <summary>
    /// Index into DataLevels.instance.levelList set by Map_SelectedLevel; Map_BuyLevel buys
    /// whichever level this points to, so a purchase relies on a selection made before it.
    /// </summary>
    int map_CurrLevel;
    public GameObject map_BuyPanel;
    /// <summary>
    /// Index 0 shows the locked level's gold price and 1 its diamond price.
    /// </summary>
    public Text[] map_BuyPricesText;

    /// <summary>
    /// Audio Variables
    /// </summary>
    [Header("Audio")]
    public AudioSource audio_Source;
    public AudioSource audio_MusicSource;
    /// <summary>
    /// Both clips are private and are loaded from Resources in Audio_Initialize.
    /// </summary>
    AudioClip audio_BackgroundMusic;
    AudioClip audio_ButtonClick;

    /// <summary>
    /// Tutorial Variables
    /// </summary>
    [Header("Tutorial")]
    public GameObject tutorial_MainMenu;
    public GameObject tutorial_Nest;

    /// <summary>
    /// Counts CheatPressed calls since this scene's Initialize; the reward fires only when the
    /// count is exactly 5.
    /// </summary>
    int cheatCodeRecieved;
    /// <summary>
    /// Element 0 is shown when the guided start opens the nest and element 1 when it moves on to
    /// the map; Start_NextDisable hides both.
    /// </summary>
    public GameObject[] start_NextButtons = new GameObject[2];

    void Awake()
    {
		// If several instances exist, the last one to run Awake wins; because Awake runs before
		// Start, code in other objects' Start can already use instance.
		instance = this;
    }

    void Start () 
	{
		// Setup waits for Start so that the other singletons' Awake calls have run and their
		// instance fields are set.
		Initialize ();
	}

	void Update () 
	{
		//Reset All PlayerPref
		if (Input.GetKeyDown (KeyCode.A)) 
		{
			// Key A wipes every saved key, including credits, unlocks, settings and tutorial
			// flags.
			PlayerPrefs.DeleteAll();
		}
		//+500 Gold
		if (Input.GetKeyDown (KeyCode.S)) 
		{
			// Currency index 0 is gold, the same balance the nest reads from "Credits_0".
			DataHandler.instance.AddCredits (0, 500);
		}
	}

	/// <summary>
	/// Runs once per scene load. Time.timeScale carries over between scene loads in Unity, so it is
	/// set back to 1 here and the menu runs at normal speed whatever the previous scene left it at.
	/// </summary>
	void Initialize () 
	{
        //Set Cheat Code Variable
        cheatCodeRecieved = 0;

        //Reset The Time Scale To Normal
        Time.timeScale = 1;
        //Initialize All Data Instance
        DataBirds.instance.Initialize();
        // The mission setup is an IEnumerator started as a coroutine on this component, so it can
        // go on over later frames and stops if this object is disabled or destroyed.
        StartCoroutine (DailyMissionHandler.instance.Initialize ());
        //Translate The Language
        TranslationHandler.instance.Translate("MainMenu");
        //Tutorial
        Tutorial_Check();

        // Audio setup runs last and also writes the musicOn and soundsOn keys that
        // Audio_ButtonClicked checks on every click.
        Audio_Initialize();
    }

	#region Switch Menus
	/// <summary>
	/// Returning to the main menu ends the guided start flow, so a later Shop_Exit hides the Next
	/// buttons.
	/// </summary>
	public void GetMainMenu()
	{
        start_Starting = false;
        Tutorial_Check();
		mainMenu.SetActive (true);
		nestMenu.SetActive (false);
		mapMenu.SetActive (false);
		shopMenu.SetActive (false);
		optionMenu.SetActive (false);
    }

    /// <summary>
    /// Hides every panel first; Start_Initialize then reopens the nest as the first step of the
    /// guided flow, and start_Starting stays true until GetMainMenu.
    /// </summary>
    public void StartPressed()
    {
        start_Starting = true;
        mainMenu.SetActive(false);
        nestMenu.SetActive(false);
        mapMenu.SetActive(false);
        shopMenu.SetActive(false);
        optionMenu.SetActive(false);

        Start_Initialize();
    }

	/// <summary>
	/// The nest is filled before it is shown, so the panel never appears with the previous bird's
	/// data.
	/// </summary>
	public void NestPressed()
	{
		Nest_Initialize ();

		mainMenu.SetActive (false);
		nestMenu.SetActive (true);
		mapMenu.SetActive (false);	
		shopMenu.SetActive (false);
		optionMenu.SetActive (false);

		// Runs after nestMenu is activated, so the nest tutorial can appear.
		Tutorial_Check();
	}

	/// <summary>
	/// Map_Initialize selects the level named Country before the map panel is shown.
	/// </summary>
	public void MapPressed()
	{
		Map_Initialize ();

		mainMenu.SetActive (false);
		nestMenu.SetActive (false);
		mapMenu.SetActive (true);	
		shopMenu.SetActive (false);
		optionMenu.SetActive (false);
	}

	/// <summary>
	/// DataShop keeps fromNest; Shop_Exit reads it to choose between the nest and the main menu,
	/// and category switches and purchases pass it on unchanged.
	/// </summary>
	public void ShopPressed(bool fromNest)
	{
		//Initialize The Items For The Shop
		DataShop.instance.Initialize("All", fromNest);

		mainMenu.SetActive (false);
		nestMenu.SetActive (false);
		mapMenu.SetActive (false);	
		shopMenu.SetActive (true);
		optionMenu.SetActive (false);
	}

	/// <summary>
	/// Both dropdowns are rebuilt from PlayerPrefs each time the options panel opens.
	/// </summary>
	public void OptionsPressed()
	{
		Options_Initialize ();

		mainMenu.SetActive (false);
		nestMenu.SetActive (false);
		mapMenu.SetActive (false);	
		shopMenu.SetActive (false);
		optionMenu.SetActive (true);
	}

    public void CheatPressed()
    {
        cheatCodeRecieved++;

        // Only the fifth press adds 50000 gold and 50000 diamonds; the counter keeps rising
        // afterwards, so the reward comes at most once per scene load.
        if (cheatCodeRecieved == 5)
        {
            DataHandler.instance.AddCredits(0, 50000);
            DataHandler.instance.AddCredits(1, 50000);
        }
    }

	/// <summary>
	/// Application.Quit has no effect while running in the Unity editor.
	/// </summary>
	public void QuitPressed()
	{
		Application.Quit ();
	}
	#endregion


    /// <summary>
    /// Called from StartPressed; NestPressed shows the nest, and the first Next button is then
    /// revealed on top of it.
    /// </summary>
    void Start_Initialize ()
    {
        NestPressed();
        start_NextButtons[0].SetActive(true);
    }

    /// <summary>
    /// The active panel shows which step of the guided flow the player is on: from the nest it
    /// moves to the map and reveals the second Next button, and from any other panel it loads the
    /// scene with build index 1.
    /// </summary>
    public void Start_NextPressed ()
    {
        if (nestMenu.activeSelf)
        {
            MapPressed();
            start_NextButtons[1].SetActive(true);
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        }
    }

    /// <summary>
    /// Shop_Exit calls this when the guided flow is not running, so the Next buttons do not appear
    /// in the nest after shopping.
    /// </summary>
    public void Start_NextDisable ()
    {
        for (int x = 0; x < start_NextButtons.Length; x++)
        {
            start_NextButtons[x].SetActive(false);
        }
    }

    #region Nest Menu
	/// <summary>
	/// NEST
	/// </summary>
	void Nest_Initialize()
	{
		//Initialize The Current Bird Active
		if (nest_CurrBird != 0)
		{
			// nest_CurrBird is 0 the first time the nest opens in a scene, so the first bird is
			// shown; later the bird stored in DataHandler.selectedBird is shown through its
			// birdID, which is used as a birdList index, so birdID must equal the bird's position
			// in the list.
			Nest_SelectedBird(DataHandler.selectedBird.birdID);
		}
		else
        {
			Nest_SelectedBird (0);
		}
	}

	//Purchase Bird
	public void Nest_BuyBird(int currency)
	{
		// currency 0 pays with the gold price and any other value with the diamond price, and both
		// compare against DataHandler.instance.credits at that same index. If the balance is too
		// low nothing changes and no message is shown.
		if (currency == 0) 
		{
			if (DataBirds.instance.birdGoldPrice [nest_CurrBird] <= DataHandler.instance.credits [currency]) 
			{
				DataHandler.instance.SubstractCredits (currency, DataBirds.instance.birdGoldPrice [nest_CurrBird]);
				// The key is the bird's name plus "_IsUnlocked", and the in-memory flag is set as
				// well so Nest_SelectedBird sees the unlock without a reload.
				PlayerPrefs.SetString (DataBirds.instance.birdList [nest_CurrBird].birdName + "_IsUnlocked", "Unlocked");
				DataBirds.instance.birdList [nest_CurrBird].isUnlocked = "Unlocked";

                // Some birds also open levels: Pigeon opens levelList[1] through City_Lock,
                // Seagull opens levelList[2] through Beach_Lock, and Pterodactyl opens both.
                if (DataBirds.instance.birdList[nest_CurrBird].birdName == "Pigeon")
                {
                    PlayerPrefs.SetString("City_Lock", "Unlocked");
                    DataLevels.instance.levelList[1].isUnlocked = "Unlocked";
                }
                if (DataBirds.instance.birdList[nest_CurrBird].birdName == "Seagull")
                {
                    PlayerPrefs.SetString("Beach_Lock", "Unlocked");
                    DataLevels.instance.levelList[2].isUnlocked = "Unlocked";
                }
                if (DataBirds.instance.birdList[nest_CurrBird].birdName == "Pterodactyl")
                {
                    PlayerPrefs.SetString("City_Lock", "Unlocked");
                    PlayerPrefs.SetString("Beach_Lock", "Unlocked");

                    DataLevels.instance.levelList[1].isUnlocked = "Unlocked";
                    DataLevels.instance.levelList[2].isUnlocked = "Unlocked";
                }

                // Redrawing first makes the new bird DataHandler.selectedBird, because
                // Nest_SelectedBird assigns that for unlocked birds; the bird is then saved.
                Nest_SelectedBird (nest_CurrBird);
				DataSaver.instance.Save (DataBirds.instance.birdList [nest_CurrBird]);
			} 
		}
		else 
		{
			if (DataBirds.instance.birdDiamondPrice [nest_CurrBird] <= DataHandler.instance.credits [currency]) 
			{
				DataHandler.instance.SubstractCredits (currency, DataBirds.instance.birdDiamondPrice [nest_CurrBird]);
				PlayerPrefs.SetString (DataBirds.instance.birdList [nest_CurrBird].birdName + "_IsUnlocked", "Unlocked");
				DataBirds.instance.birdList [nest_CurrBird].isUnlocked = "Unlocked";

                // Opens the same levels as the gold branch, in PlayerPrefs and in memory.
                if (DataBirds.instance.birdList[nest_CurrBird].birdName == "Pigeon")
                {
                    PlayerPrefs.SetString("City_Lock", "Unlocked");
                    DataLevels.instance.levelList[1].isUnlocked = "Unlocked";
                }
                if (DataBirds.instance.birdList[nest_CurrBird].birdName == "Seagull")
                {
                    PlayerPrefs.SetString("Beach_Lock", "Unlocked");
                    DataLevels.instance.levelList[2].isUnlocked = "Unlocked";
                }
                if (DataBirds.instance.birdList[nest_CurrBird].birdName == "Pterodactyl")
                {
                    PlayerPrefs.SetString("City_Lock", "Unlocked");
                    PlayerPrefs.SetString("Beach_Lock", "Unlocked");

                    DataLevels.instance.levelList[1].isUnlocked = "Unlocked";
                    DataLevels.instance.levelList[2].isUnlocked = "Unlocked";
                }

                Nest_SelectedBird (nest_CurrBird);
				DataSaver.instance.Save (DataBirds.instance.birdList [nest_CurrBird]);
			}
		}
	}

	#region Change Bird
	//Change The Bird
	public void Nest_ChangeBird(bool nextBird)
	{
		// The index wraps around in both directions. With four birds, for example, next from index
		// 3 goes to 0 and previous from 0 goes to 3; otherwise it moves by one. The += and -=
		// update nest_CurrBird before the call, which then sets it to the same value again.
		if ( nextBird && nest_CurrBird != DataBirds.instance.birdList.Count - 1)
		{
			Nest_SelectedBird ( nest_CurrBird += 1);
		}
		else if ( nextBird && nest_CurrBird == DataBirds.instance.birdList.Count - 1)
		{
			Nest_SelectedBird ( 0);
		}
		else if ( !nextBird && nest_CurrBird != 0)
		{
			Nest_SelectedBird ( nest_CurrBird -= 1);
		}
		else if ( !nextBird && nest_CurrBird == 0)
		{
			Nest_SelectedBird (DataBirds.instance.birdList.Count - 1);
        }
	}
	#endregion

	//Display The Current Bird Selected
	public void Nest_SelectedBird(int selectedBird)
	{
		// Every child of every slot parent is hidden first, so items from the previous bird or
		// from earlier equipment do not stay visible; only the items equipped now are turned back
		// on below.
		for (int x = 0; x < nest_SlotParents.Length; x++) 
		{
			int currChildCount = nest_SlotParents [x].transform.childCount;
			for (int y = currChildCount-1; y >= 0; y--) 
			{
				nest_SlotParents [x].transform.GetChild (y).gameObject.SetActive (false);
			}
		}


		// Sum of the armor percentages from this bird's boosts. It stays 0 for a locked bird
		// because boosts are read only in the unlocked branch, and it feeds the health shown at
		// the end.
		int totalArmor = 0;
		//Setting The Visuals For The Birds
		nest_GoldText.text = "" + PlayerPrefs.GetInt ("Credits_" + 0);
		nest_DiamondsText.text = "" + PlayerPrefs.GetInt ("Credits_" + 1);
		nest_CurrBird = selectedBird;
		// The title takes TranslationHandler.instance.birdNames at the same index as birdList, so
		// both lists must keep the same order.
		nest_BirdTitleText.text = TranslationHandler.instance.birdNames[selectedBird] + " [" + DataBirds.instance.birdList [selectedBird].birdLevel + "]";

        Debug.Log(DataBirds.instance.birdList[nest_CurrBird].birdName + "___" + DataBirds.instance.birdList[nest_CurrBird].isUnlocked + " ___ " + DataBirds.instance.birdList[nest_CurrBird].birdID);

        // Only an unlocked bird becomes DataHandler.selectedBird; moving to a locked bird keeps
        // the earlier selection and shows the buy panel with a black icon.
        if (DataBirds.instance.birdList[nest_CurrBird].isUnlocked == "Unlocked" ) 
		{
            //Display The Data
            nest_BirdIcon.color = Color.white;

            //Change The Selected Data To The One Picked By Player
            DataHandler.selectedBird = DataBirds.instance.birdList [nest_CurrBird];
			//Display The Skill Panels
			nest_SkillPanels.SetActive (true);
			nest_BuyPanels.SetActive (false);

			for (int x = 0; x < DataHandler.selectedBird.slots.Length; x++) 
			{
				// Boost keys are "<birdName>_Boost_<slot>". A value such as "armor_15" splits on
				// '_' into "armor" and "15", which adds 15 to totalArmor; int.Parse throws if the
				// part after the underscore is not a number.
				string boostString = PlayerPrefs.GetString (DataHandler.selectedBird.birdName + "_Boost_" + x);
				if (boostString.Contains ("armor"))
				{
					string[]boostCut = boostString.Split('_');

					totalArmor = totalArmor + int.Parse (boostCut [1]);
					Debug.Log ("ARMOR:" + totalArmor);
				}
			}

			// Both XP values come from PlayerPrefs keys built from the bird name; a missing key
			// reads as 0.
			int xpToNextLevel = PlayerPrefs.GetInt (DataBirds.instance.birdList [nest_CurrBird].birdName + "_NextLevelXP");
			int currentXP = PlayerPrefs.GetInt (DataBirds.instance.birdList [nest_CurrBird].birdName + "_XP");                      

			// The maximum is set before the value because a Slider clamps its value to the current
			// range, so the old maximum could otherwise cut the new XP short.
			nest_BirdXPSlider.maxValue = xpToNextLevel;
			nest_BirdXPSlider.value = currentXP;
			nest_BirdXPText.text = currentXP + " XP / " + xpToNextLevel + " XP";

			// The loop runs over the plus buttons, so the title texts, XP texts and translated
			// attribute strings need at least as many entries. Index 0 is agility, 1 armor and 2
			// stomach, matching Nest_UpgradeBird; the button is hidden only when the level equals
			// its maximum exactly.
			for (int x = 0; x < nest_AttributesPlusButtons.Length; x++) 
			{
                //Title Text Attributes
                nest_AttributesTitleTexts[x].text = TranslationHandler.instance.attributeStrings[x] + " (" + DataHandler.selectedBird.attributeLevels[x] + ")";

                //If Max Level
                if (DataHandler.selectedBird.attributeLevels [x] == DataHandler.selectedBird.attributeLevelsMax [x])
                {
                    nest_AttributesPlusButtons[x].SetActive(false);
                    nest_AttributesXPTexts[x].text = "Max!";
                }
                //If Not Max
                else 
				{
					nest_AttributesPlusButtons [x].SetActive (true);
					nest_AttributesXPTexts [x].text = DataHandler.selectedBird.attributeNextLevelCost [x].ToString();
				}
			}


			// Only the current bird's slot parent stays active, which is why nest_SlotParents must
			// follow birdList order.
			for (int x = 0; x < nest_SlotParents.Length; x++) 
			{
				if (x == nest_CurrBird) 
				{
					nest_SlotParents [x].SetActive (true);
				}
				else 
				{
					nest_SlotParents [x].SetActive (false);
				}
			}
			for (int x = 0; x < DataHandler.selectedBird.slots.Length; x++) 
			{
				// Empty and null slots are skipped; each filled slot is checked against several
				// substrings of the item name, and more than one check can match the same name.
				if (DataHandler.selectedBird.slots [x] != string.Empty && DataHandler.selectedBird.slots [x] != null) 
				{
					// Sprites load from Resources at "Shop/Items/" plus the item ID, so the asset
					// name must equal the ID exactly; a missing asset gives a null sprite.
					if (DataHandler.selectedBird.slots[x].Contains("glasses") )
					{
						Sprite itemSprite = Resources.Load<Sprite> ("Shop/Items/" + DataHandler.selectedBird.slots [x]);

						if (DataHandler.selectedBird.birdName == "Sparrow")
						{
							nest_SparrowSlots [0].gameObject.SetActive (true);
							nest_SparrowSlots [0].sprite = itemSprite;
						}
                        else if (DataHandler.selectedBird.birdName == "Pigeon")
                        {
                            nest_PigeonSlots[0].gameObject.SetActive(true);
                            nest_PigeonSlots[0].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Seagull")
                        {
                            nest_SeagullSlots[0].gameObject.SetActive(true);
                            nest_SeagullSlots[0].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Pterodactyl")
                        {
                            nest_PterodactyleSlots[0].gameObject.SetActive(true);
                            nest_PterodactyleSlots[0].sprite = itemSprite;
                        }
                    }
					// hat09 and hat08 go to side slots 8 and 9, and every other hat goes to slot
					// 1.
					if (DataHandler.selectedBird.slots [x].Contains ("hat"))
					{
						Sprite itemSprite = Resources.Load<Sprite> ("Shop/Items/" + DataHandler.selectedBird.slots [x]);
						if (DataHandler.selectedBird.birdName == "Sparrow")
						{
                            //If It Isnt One Of Long Side Hairs
                            if (DataHandler.selectedBird.slots[x] != "hat09" && DataHandler.selectedBird.slots[x] != "hat08")
							{
								nest_SparrowSlots [1].gameObject.SetActive (true);
								nest_SparrowSlots [1].sprite = itemSprite;

                            }
                            else
                            {
                                //Left Long Hair (Default)
                                if (DataHandler.selectedBird.slots[x] == "hat09")
                                {
                                    nest_SparrowSlots[8].gameObject.SetActive(true);
                                    nest_SparrowSlots[8].sprite = itemSprite;
                                }
                                //Right Long Hair (Slots Ignore Item Name)
                                if (DataHandler.selectedBird.slots[x] == "hat08")
                                {
                                    nest_SparrowSlots[9].gameObject.SetActive(true);
                                    nest_SparrowSlots[9].sprite = itemSprite;
                                }
                            }
                        }
                        else if (DataHandler.selectedBird.birdName == "Pigeon")
                        {
                            //If It Isnt One Of Long Side Hairs
                            if (DataHandler.selectedBird.slots[x] != "hat09" && DataHandler.selectedBird.slots[x] != "hat08")
                            {
                                nest_PigeonSlots[1].gameObject.SetActive(true);
                                nest_PigeonSlots[1].sprite = itemSprite;

                            }
                            else
                            {
                                //Left Long Hair (Default)
                                if (DataHandler.selectedBird.slots[x] == "hat09")
                                {
                                    nest_PigeonSlots[8].gameObject.SetActive(true);
                                    nest_PigeonSlots[8].sprite = itemSprite;
                                }
                                //Right Long Hair (Slots Ignore Item Name)
                                if (DataHandler.selectedBird.slots[x] == "hat08")
                                {
                                    nest_PigeonSlots[9].gameObject.SetActive(true);
                                    nest_PigeonSlots[9].sprite = itemSprite;
                                }
                            }
                        }
                        else if (DataHandler.selectedBird.birdName == "Seagull")
                        {
                            //If It Isnt One Of Long Side Hairs
                            if (DataHandler.selectedBird.slots[x] != "hat09" && DataHandler.selectedBird.slots[x] != "hat08")
                            {
                                nest_SeagullSlots[1].gameObject.SetActive(true);
                                nest_SeagullSlots[1].sprite = itemSprite;

                            }
                            else
                            {
                                //Left Long Hair (Default)
                                if (DataHandler.selectedBird.slots[x] == "hat09")
                                {
                                    nest_SeagullSlots[8].gameObject.SetActive(true);
                                    nest_SeagullSlots[8].sprite = itemSprite;
                                }
                                //Right Long Hair (Slots Ignore Item Name)
                                if (DataHandler.selectedBird.slots[x] == "hat08")
                                {
                                    nest_SeagullSlots[9].gameObject.SetActive(true);
                                    nest_SeagullSlots[9].sprite = itemSprite;
                                }
                            }
                        }
                        else if (DataHandler.selectedBird.birdName == "Pterodactyl")
                        {
                            //If It Isnt One Of Long Side Hairs
                            if (DataHandler.selectedBird.slots[x] != "hat09" && DataHandler.selectedBird.slots[x] != "hat08")
                            {
                                nest_PterodactyleSlots[1].gameObject.SetActive(true);
                                nest_PterodactyleSlots[1].sprite = itemSprite;

                            }
                            else
                            {
                                //Left Long Hair (Default)
                                if (DataHandler.selectedBird.slots[x] == "hat09")
                                {
                                    nest_PterodactyleSlots[8].gameObject.SetActive(true);
                                    nest_PterodactyleSlots[8].sprite = itemSprite;
                                }
                                //Right Long Hair (Slots Ignore Item Name)
                                if (DataHandler.selectedBird.slots[x] == "hat08")
                                {
                                    nest_PterodactyleSlots[9].gameObject.SetActive(true);
                                    nest_PterodactyleSlots[9].sprite = itemSprite;
                                }
                            }
                        }
                    }
					// Shoes fill two images, slots 2 and 7, with the same sprite.
					if (DataHandler.selectedBird.slots [x].Contains ("shoes"))
					{
						Sprite itemSprite = Resources.Load<Sprite> ("Shop/Items/" + DataHandler.selectedBird.slots [x]);
						if (DataHandler.selectedBird.birdName == "Sparrow")
						{
							nest_SparrowSlots [2].gameObject.SetActive (true);
							nest_SparrowSlots [2].sprite = itemSprite;

							nest_SparrowSlots [7].gameObject.SetActive (true);
							nest_SparrowSlots [7].sprite = itemSprite;
						}
                        else if (DataHandler.selectedBird.birdName == "Pigeon")
                        {
                            nest_PigeonSlots[2].gameObject.SetActive(true);
                            nest_PigeonSlots[2].sprite = itemSprite;

                            nest_PigeonSlots[7].gameObject.SetActive(true);
                            nest_PigeonSlots[7].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Seagull")
                        {
                            nest_SeagullSlots[2].gameObject.SetActive(true);
                            nest_SeagullSlots[2].sprite = itemSprite;

                            nest_SeagullSlots[7].gameObject.SetActive(true);
                            nest_SeagullSlots[7].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Pterodactyl")
                        {
                            nest_PterodactyleSlots[2].gameObject.SetActive(true);
                            nest_PterodactyleSlots[2].sprite = itemSprite;

                            nest_PterodactyleSlots[7].gameObject.SetActive(true);
                            nest_PterodactyleSlots[7].sprite = itemSprite;
                        }
                    }
					// Collar and papillon items share slot 3.
					if (DataHandler.selectedBird.slots [x].Contains ("collar") || DataHandler.selectedBird.slots [x].Contains ("papillon"))
					{
						Sprite itemSprite = Resources.Load<Sprite> ("Shop/Items/" + DataHandler.selectedBird.slots [x]);
						if (DataHandler.selectedBird.birdName == "Sparrow")
						{
							nest_SparrowSlots [3].gameObject.SetActive (true);
							nest_SparrowSlots [3].sprite = itemSprite;
						}
                        else if (DataHandler.selectedBird.birdName == "Pigeon")
                        {
                            nest_PigeonSlots[3].gameObject.SetActive(true);
                            nest_PigeonSlots[3].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Seagull")
                        {
                            nest_SeagullSlots[3].gameObject.SetActive(true);
                            nest_SeagullSlots[3].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Pterodactyl")
                        {
                            nest_PterodactyleSlots[3].gameObject.SetActive(true);
                            nest_PterodactyleSlots[3].sprite = itemSprite;
                        }
                    }
					if (DataHandler.selectedBird.slots [x].Contains ("chain"))
					{
						Sprite itemSprite = Resources.Load<Sprite> ("Shop/Items/" + DataHandler.selectedBird.slots [x]);
						if (DataHandler.selectedBird.birdName == "Sparrow")
						{
							nest_SparrowSlots [4].gameObject.SetActive (true);
							nest_SparrowSlots [4].sprite = itemSprite;
						}
                        else if (DataHandler.selectedBird.birdName == "Pigeon")
                        {
                            nest_PigeonSlots[4].gameObject.SetActive(true);
                            nest_PigeonSlots[4].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Seagull")
                        {
                            nest_SeagullSlots[4].gameObject.SetActive(true);
                            nest_SeagullSlots[4].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Pterodactyl")
                        {
                            nest_PterodactyleSlots[4].gameObject.SetActive(true);
                            nest_PterodactyleSlots[4].sprite = itemSprite;
                        }
                    }
					if (DataHandler.selectedBird.slots [x].Contains ("gasmask"))
					{
						Sprite itemSprite = Resources.Load<Sprite> ("Shop/Items/" + DataHandler.selectedBird.slots [x]);
						if (DataHandler.selectedBird.birdName == "Sparrow")
						{
							nest_SparrowSlots [5].gameObject.SetActive (true);
							nest_SparrowSlots [5].sprite = itemSprite;
						}
                        else if (DataHandler.selectedBird.birdName == "Pigeon")
                        {
                            nest_PigeonSlots[5].gameObject.SetActive(true);
                            nest_PigeonSlots[5].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Seagull")
                        {
                            nest_SeagullSlots[5].gameObject.SetActive(true);
                            nest_SeagullSlots[5].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Pterodactyl")
                        {
                            nest_PterodactyleSlots[5].gameObject.SetActive(true);
                            nest_PterodactyleSlots[5].sprite = itemSprite;
                        }
                    }
					// A "gasmask" name also contains "mask", so the extra !Contains("gas") keeps
					// gas masks out of slot 6 and leaves them to the gasmask check above.
					if (DataHandler.selectedBird.slots [x].Contains ("mask") && !DataHandler.selectedBird.slots [x].Contains ("gas"))
					{
						Sprite itemSprite = Resources.Load<Sprite> ("Shop/Items/" + DataHandler.selectedBird.slots [x]);
						if (DataHandler.selectedBird.birdName == "Sparrow")
						{
							nest_SparrowSlots [6].gameObject.SetActive (true);
							nest_SparrowSlots [6].sprite = itemSprite;
						}
                        else if (DataHandler.selectedBird.birdName == "Pigeon")
                        {
                            nest_PigeonSlots[6].gameObject.SetActive(true);
                            nest_PigeonSlots[6].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Seagull")
                        {
                            nest_SeagullSlots[6].gameObject.SetActive(true);
                            nest_SeagullSlots[6].sprite = itemSprite;
                        }
                        else if (DataHandler.selectedBird.birdName == "Pterodactyl")
                        {
                            nest_PterodactyleSlots[6].gameObject.SetActive(true);
                            nest_PterodactyleSlots[6].sprite = itemSprite;
                        }
                    }
				}
			}
		} 
		else 
		{
			// A locked bird shows the buy panel, with both prices taken from birdGoldPrice and
			// birdDiamondPrice at the bird's index.
			nest_SkillPanels.SetActive (false);
			nest_BuyPanels.SetActive (true);
            nest_BirdIcon.color = Color.black;

            nest_PriceGoldText.text = DataBirds.instance.birdGoldPrice [nest_CurrBird].ToString();
			nest_PriceDiamondText.text = DataBirds.instance.birdDiamondPrice [nest_CurrBird].ToString();
		}

		// When the armor attribute has levels, its value is added to base health before the boost
		// percentage is applied to the sum, and integer division drops any fraction. Example:
		// health 100 plus attributes[1] 20 gives 120, and totalArmor 10 adds 1200 / 100 = 12,
		// showing 132.
		if (DataBirds.instance.birdList [nest_CurrBird].attributeLevels [1] > 0) 
		{
			int total = DataBirds.instance.birdList [nest_CurrBird].health + DataBirds.instance.birdList [nest_CurrBird].attributes [1];
			Debug.Log ("Base health: " + DataBirds.instance.birdList [nest_CurrBird].health);
			Debug.Log ("Base attributes: " + DataBirds.instance.birdList [nest_CurrBird].attributes [1]);

			if (totalArmor != 0)
			{
				total = total + ( totalArmor * total / 100);
				Debug.Log ("Boosted health: " + total);
				nest_HealthText.text = "" + total;
			}
			else
			{
				nest_HealthText.text = "" + total;
			}
			
		} 
		else 
		{
			// The armor boost is a percentage of the base health. Example: 120 base with a 15%
			// boost shows 138.
			int total =  DataBirds.instance.birdList [nest_CurrBird].health + totalArmor * DataBirds.instance.birdList [nest_CurrBird].health / 100;
			nest_HealthText.text = total.ToString ();
		}


		//Image Of The Current Bird
		nest_BirdIcon.sprite = DataBirds.instance.birdList[nest_CurrBird].birdSprite[0];

	}

	/// <summary>
	/// BIRD
	/// </summary>
	//Upgrade Bird
	public void Nest_UpgradeBird(string skill)
	{
		// The three skill checks are separate ifs. Each needs that skill's name in the argument,
		// enough gold (credits[0]) for that attribute's next cost, and a level below its maximum;
		// if any of these fails, nothing happens for that skill.
		if (DataHandler.selectedBird.isUnlocked != "Locked") 
		{
			//Agility Check
			if (skill.Contains ("agility") && DataHandler.selectedBird.attributeNextLevelCost [0] <= DataHandler.instance.credits [0] && DataHandler.selectedBird.attributeLevels [0] < DataHandler.selectedBird.attributeLevelsMax [0]) 
			{
				// One mission update is sent for each of the three daily mission slots typed
				// "upgrade", so two such slots move forward twice per upgrade.
				for (int x = 0; x < 3; x++) 
				{
					if (PlayerPrefs.GetString ("DailyMission_Type_" + x)  == "upgrade")
					{
						DailyMissionHandler.instance.UpdateMission ("upgrade");
					}
				}

				DataHandler.instance.SubstractCredits (0, DataHandler.selectedBird.attributeNextLevelCost [0]);
				DataHandler.selectedBird.attributeLevels [0]++;
				// The cost goes up by 50 per level, and a cost that lands exactly on 550 is raised
				// to 600. Example: 500 becomes 550, which is set to 600, and the next upgrade then
				// costs 650.
				DataHandler.selectedBird.attributeNextLevelCost [0] = DataHandler.selectedBird.attributeNextLevelCost [0] + 50;
				if (DataHandler.selectedBird.attributeNextLevelCost [0] == 550) {
					DataHandler.selectedBird.attributeNextLevelCost [0] = 600;
                }
				// Agility and stomach gain 1 per level and armor gains 10; the bird is then saved
				// and the nest redrawn so the new level and cost appear.
				DataHandler.selectedBird.attributes [0] = DataHandler.selectedBird.attributes [0] + 1;
				DataSaver.instance.Save (DataHandler.selectedBird);
				Nest_SelectedBird (DataHandler.selectedBird.birdID);
			}
			//Armor Check
			if (skill.Contains ("armor") && DataHandler.selectedBird.attributeNextLevelCost [1] <= DataHandler.instance.credits [0] && DataHandler.selectedBird.attributeLevels [1] < DataHandler.selectedBird.attributeLevelsMax [1]) 
			{
				for (int x = 0; x < 3; x++) 
				{
					if (PlayerPrefs.GetString ("DailyMission_Type_" + x)  == "upgrade")
					{
						DailyMissionHandler.instance.UpdateMission ("upgrade");
					}
				}

				DataHandler.instance.SubstractCredits (0, DataHandler.selectedBird.attributeNextLevelCost [1]);
				DataHandler.selectedBird.attributeLevels [1]++;
				DataHandler.selectedBird.attributeNextLevelCost [1] = DataHandler.selectedBird.attributeNextLevelCost [1] + 50;
				if (DataHandler.selectedBird.attributeNextLevelCost [1] == 550) {
					DataHandler.selectedBird.attributeNextLevelCost [1] = 600;
                }
				// The 10 points added here are what the nest health display adds to base health.
				DataHandler.selectedBird.attributes [1] = DataHandler.selectedBird.attributes [1] + 10;
				DataSaver.instance.Save (DataHandler.selectedBird);
				Nest_SelectedBird (DataHandler.selectedBird.birdID);
			}
			//Stomach Check
			if (skill.Contains ("stomach") && DataHandler.selectedBird.attributeNextLevelCost [2] <= DataHandler.instance.credits [0] && DataHandler.selectedBird.attributeLevels [2] < DataHandler.selectedBird.attributeLevelsMax [2]) 
			{
				for (int x = 0; x < 3; x++) 
				{
					if (PlayerPrefs.GetString ("DailyMission_Type_" + x)  == "upgrade")
					{
						DailyMissionHandler.instance.UpdateMission ("upgrade");
					}
				}

				DataHandler.instance.SubstractCredits (0, DataHandler.selectedBird.attributeNextLevelCost [2]);
				DataHandler.selectedBird.attributeLevels [2]++;
				DataHandler.selectedBird.attributeNextLevelCost [2] = DataHandler.selectedBird.attributeNextLevelCost [2] + 50;
				if (DataHandler.selectedBird.attributeNextLevelCost [2] == 550) {
					DataHandler.selectedBird.attributeNextLevelCost [2] = 600;
                }
				DataHandler.selectedBird.attributes [2] = DataHandler.selectedBird.attributes [2] + 1;
				DataSaver.instance.Save (DataHandler.selectedBird);
				Nest_SelectedBird (DataHandler.selectedBird.birdID);
			}

		}
	}
	#endregion

    #region Shop Menu
    /// <summary>
    /// SHOP 
    /// </summary>
    //Change The Category For The Items
    public void Shop_CategorySwitch(string category)
	{
		// Passes on the fromNest value from when the shop opened, so Shop_Exit still returns to
		// the right panel.
		DataShop.instance.Initialize(category, DataShop.instance.fromNest);
	}

	//Click On The Item
	public void Shop_ItemPressed(string itemID, bool bought)
	{
		//Open The Item Prompt
		shop_ItemPrompt.SetActive(true);
		//Initialize The IDs
		shop_CurrItemID = itemID;
		//Create The Shop List Item
		ShopListItem currShopListItem = null;

        //Loop Through The List And Get The Item
        for (int x = 0; x < DataShop.instance.shopItemList.Count; x++)
		{
			// The loop does not stop at the first match, so with duplicate IDs the last one wins;
			// with no match currShopListItem stays null and the member reads below throw a
			// NullReferenceException.
			if (DataShop.instance.shopItemList [x].itemID == shop_CurrItemID)
			{
				currShopListItem = DataShop.instance.shopItemList [x];
			}
		}

        //Load The Sprite Icon
        Sprite itemIconSprite = Resources.Load<Sprite> ("Shop/" + shop_CurrItemID);
		// Shop icons load from "Shop/" plus the item ID, a different folder from the "Shop/Items/"
		// sprites the nest uses.
		shop_ItemIcon.sprite = itemIconSprite;

        //Create A Temporary String
		string itemBoostString = string.Empty;
        //Check ItemBoost
        //Reference = + 10% agility : Item Name
        if (currShopListItem.itemBoost != string.Empty) 
		{
            //ie. agility_15 
            //agility_
            if (currShopListItem.itemBoost.Contains ("agility")) 
			{
                //Change boost stat to translated & Add Boost Numbers
                itemBoostString = TranslationHandler.instance.attributeStrings[0] + " +" + currShopListItem.itemBoost.Replace ("agility_", string.Empty) + "%";

			}
			// The three checks are not exclusive, so if a boost contained more than one name the
			// last match would set the text. Example: "armor_15" becomes the translated armor name
			// followed by " +15%".
			if (currShopListItem.itemBoost.Contains ("armor")) 
			{
				//Change boost stat to translated & Add Boost Numbers
				itemBoostString = TranslationHandler.instance.attributeStrings[1] + " +" + currShopListItem.itemBoost.Replace ("armor_", string.Empty) + "%";

			}
			if (currShopListItem.itemBoost.Contains ("stomach")) 
			{
				//Change boost stat to translated & Add Boost Numbers
				itemBoostString = TranslationHandler.instance.attributeStrings[2] + " +" + currShopListItem.itemBoost.Replace ("stomach_", string.Empty) + "%";

			}
			Debug.Log(itemBoostString);
		}
		//The Name Of The Item & The Boost
		shop_ItemTitleText.text = currShopListItem.itemName + "\n" + itemBoostString;

		Debug.Log (shop_ItemTitleText.text);


		//Close Both Menu
		shop_RealCurrencyMenu.SetActive(false);
		// Both purchase menus are hidden first; for an item already bought they stay hidden and
		// only the title and icon are shown.
		shop_InGameCurrencyMenu.SetActive(false);

        //If Not Already Bought
        if (!bought)
        {
            //If Item ID Is One Of The Consumables
            if (currShopListItem.itemID.Contains("coin_") || currShopListItem.itemID.Contains("diamond_") || currShopListItem.itemID.Contains("xpBoost_"))
            {
                //Display Real Currency Menu
                shop_RealCurrencyMenu.SetActive(true);
                //Reset InGame Currency Menu
                shop_InGameCurrencyMenu.SetActive(false);
            }
            else
            {
                //Display In Game Menu Only
                shop_RealCurrencyMenu.SetActive(false);
                // Items whose IDs contain coin_, diamond_ or xpBoost_ use the real-currency menu,
                // and every other item uses the in-game one.
                shop_InGameCurrencyMenu.SetActive(true);
            }


            //Based On Currency Show/Hide Price Categories with Items
            if (currShopListItem.itemPrice_Gold > 0)
            {
                // A price of 0 leaves that text as it was for the last item shown.
                shop_ItemPriceTexts[0].text = currShopListItem.itemPrice_Gold.ToString();
            }
            if (currShopListItem.itemPrice_Diamonds > 0)
            {
                shop_ItemPriceTexts[1].text = currShopListItem.itemPrice_Diamonds.ToString();
            }
            if (currShopListItem.itemPrice_Dollars > 0)
            {
                // The dollar price is shown 0.01 lower, so a price of 5 reads "$ 4.99".
                shop_ItemPriceTexts[2].text = "$ " + (currShopListItem.itemPrice_Dollars - 0.01f).ToString();
                if (currShopListItem.itemID.Contains("xpBoost_"))
                {
                    if (PlayerPrefs.GetInt("XPBoost_boosted") == 1)
                    {
                        // While a boost is running, the dollar text is replaced by the hours left.
                        // The three date strings go through DateTime.Parse, which throws on a
                        // missing or badly formed value.
                        string xpStartSub = PlayerPrefs.GetString("XPBoost_startTime");
                        string currDateSub = PlayerPrefs.GetString("XPBoost_currDay");
                        string expDateSub = PlayerPrefs.GetString("XPBoost_endTime");

                        DateTime xpStart = DateTime.Parse(xpStartSub);
                        DateTime currDate = DateTime.Parse(currDateSub);
                        DateTime expDate = DateTime.Parse(expDateSub);

                        // (end - start) - (current - start) equals end - current. Example: a boost
                        // started at hour 0, with the current day at hour 10 and the end at hour
                        // 24, gives 14; the int cast drops partial hours.
                        TimeSpan xpCurr = currDate - xpStart;
                        TimeSpan xpExp = expDate - xpStart;

                        Debug.Log("Time remaining: " + (xpExp - xpCurr));
                        TimeSpan timeRemaining = xpExp - xpCurr;
                        shop_ItemPriceTexts[2].text = "Hours left: " + (int)timeRemaining.TotalHours;
                    }
                }

            }
        }

    }

    //Buy The Chosen Item With The Currency Options
    public void Shop_BuyPressed (int action)
	{
		//Create A Shop List Item
		ShopListItem currShopListItem = null;
        //Loop Through The List And Get The Item
        for (int x = 0; x < DataShop.instance.shopItemList.Count; x++)
		{
			// Same lookup as in Shop_ItemPressed, keyed by shop_CurrItemID, with the last match
			// winning.
			if (DataShop.instance.shopItemList [x].itemID == shop_CurrItemID)
			{
				currShopListItem = DataShop.instance.shopItemList [x];
			}
		}
        //If Action Is Gold Purchase
		if (action == 1) 
		{
			// Action 1 is gold, 2 diamonds and 3 dollars; Shop_BuyAttempt turns the action back
			// into a credit index by subtracting 1, and any other action value does nothing.
			Shop_BuyAttempt(action, currShopListItem.itemPrice_Gold);
		}
        //If Action Is Diamond Purchase
        if (action == 2) 
		{
			Shop_BuyAttempt(action, currShopListItem.itemPrice_Diamonds);
		}
        //If Action Is Dollars Purchase
        if (action == 3) 
		{
			Shop_BuyAttempt(action, currShopListItem.itemPrice_Dollars);
		}
	}

	//Buy/Equip Item
	public void Shop_BuyAttempt(int currency, int price)
	{
		// The loop only checks that the selected ID is in the current list; the purchase body runs
		// once for each matching entry.
		for (int x = 0; x < DataShop.instance.shopItemList.Count; x++) 
		{
			if (DataShop.instance.shopItemList [x].itemID == shop_CurrItemID)
            {
                // Items that are not consumables are paid for with in-game currency: "Credits_" +
                // (currency - 1) maps action 1 to Credits_0 and action 2 to Credits_1. Example: a
                // gold price of 300 needs a Credits_0 of at least 300.
                if (!shop_CurrItemID.Contains("coin_") && !shop_CurrItemID.Contains("diamond_") && !shop_CurrItemID.Contains("xpBoost_"))
                {
                    //Make Sure You Have The Money To Buy
                    if (PlayerPrefs.GetInt("Credits_" + (currency - 1)) >= price)
                    {
                        //Unlock The Item
                        PlayerPrefs.SetInt(shop_CurrItemID + "_Unlocked", 1);

                        //Substract The Items Price
                        DataHandler.instance.SubstractCredits(currency - 1, price);

                        //Close Buy Confirm
                        shop_ItemPrompt.SetActive(false);

                        // Reloading the current category with the stored fromNest value rebuilds
                        // the list after the new "_Unlocked" key is written.
                        DataShop.instance.Initialize(DataShop.instance.currCategory, DataShop.instance.fromNest);

                        // As with upgrades, each of the three mission slots typed "addons" gets
                        // one update.
                        for (int y = 0; y < 3; y++)
                        {
                            if (PlayerPrefs.GetString("DailyMission_Type_" + y) == "addons")
                            {
                                DailyMissionHandler.instance.UpdateMission("addons");
                            }
                        }
                    }
                }
                else
                {
                    //Buy XPBoost
                    if (shop_CurrItemID.Contains("xpBoost_"))
                    {
                        // A new XP boost can be bought only while XPBoost_boosted is not 1;
                        // consumables are paid for through the Purchaser, and their rewards are
                        // granted in Shop_ConsumableBought, not here.
                        if (PlayerPrefs.GetInt("XPBoost_boosted") != 1)
                        {
                            shop_PurchaserController.BuyConsumable(shop_CurrItemID);
                        }
                    }
                    else
                    {
                        //Consumable Does Not Need It
                        shop_PurchaserController.BuyConsumable(shop_CurrItemID);
                    }
                }
			}
		}
	}

	//When Bought A Consumable
    public void Shop_ConsumableBought(string _id)
    {
        //Coin Consumables
        if (_id.Contains("coin_"))
        {
            // The amount is everything after the first underscore. Example: "coin_500" has its
            // underscore at 4, Remove(0, 5) leaves "500", and 500 gold is added.
            int cutPos = _id.IndexOf("_");
            int coinAmt = int.Parse(_id.Remove(0, cutPos + 1));
            DataHandler.instance.AddCredits(0, coinAmt);
        }
        //Diamond Consumables
        if (_id.Contains("diamond_") && !_id.Contains("gold_"))
        {
            // IDs holding both diamond_ and gold_ are left to the combined branch below, so they
            // are not parsed here.
            int cutPos = _id.IndexOf("_");
            int diamondAmt = int.Parse(_id.Remove(0, cutPos + 1));
            DataHandler.instance.AddCredits(1, diamondAmt);
        }
        //Diamond & Gold Consumables
        if (_id.Contains("diamond_") && _id.Contains("gold_"))
        {
            // The combined ID is split on ';' with the diamond part first and the gold part
            // second. Example: "diamond_10;gold_200" adds 200 gold and 10 diamonds; int.Parse
            // throws if any part after an underscore is not a number.
            string[] multipleID = _id.Split(';');
            int cutPos1 = multipleID[0].IndexOf("_");
            int diamondAmt = int.Parse(multipleID[0].Remove(0, cutPos1 + 1));
            int cutPos2 = multipleID[1].IndexOf("_");
            int goldAmt = int.Parse(multipleID[1].Remove(0, cutPos2 + 1));

            Debug.Log(diamondAmt + "_" + goldAmt);
            // AddCredits uses index 0 for gold and 1 for diamonds, the same indexes as the
            // Credits_0 and Credits_1 keys.
            DataHandler.instance.AddCredits(0, goldAmt);
            DataHandler.instance.AddCredits(1, diamondAmt);
        }
        if (_id.Contains("xpBoost_"))
        {
            int cutPos = _id.IndexOf("_");
            int xpAmt = int.Parse(_id.Remove(0, cutPos + 1));
            // The number after the underscore goes to DataHandler.StartXPBoost unchanged.
            DataHandler.instance.StartXPBoost(xpAmt);
        }

        //Close The Item Prompt
        shop_ItemPrompt.SetActive(false);
        // Closing the prompt and reloading the current category refreshes the shop after any
        // consumable.
        DataShop.instance.Initialize(DataShop.instance.currCategory, DataShop.instance.fromNest);
    }

    //Exit From The Shop
    public void Shop_Exit()
	{
		// fromNest is the value ShopPressed passed when the shop opened. Outside the guided flow
		// the Next buttons are hidden before the nest reopens; during the flow they stay, so the
		// player can carry on to the map.
		if (DataShop.instance.fromNest) 
		{
            if (!start_Starting)
            {
                Start_NextDisable();
            }

			//Initialize The Nest - Showing Can Go Forward
			NestPressed ();
		} 
		else 
		{
			GetMainMenu ();
		}
	}
	#endregion

	#region Map Menu
    /// <summary>
    /// MAP STUFFS
    /// </summary>

    //Map Initialize
    public void Map_Initialize ()
	{
        //Display Country First
        Map_SelectedLevel ("Country");
    }

    //Display The Level Data Based On The Map Pressed
    public void Map_SelectedLevel(string levelName)
	{
		// The name is compared with every level; an unknown name changes nothing, and
		// map_CurrLevel keeps its previous value.
		for (int x = 0; x < DataLevels.instance.levelList.Count; x++) 
		{
			// Only an unlocked level becomes DataHandler.selectedLevel and changes the prefab
			// shown; a locked level leaves the earlier selection and prefab in place.
			if (levelName == DataLevels.instance.levelList [x].levelName) 
			{
                //Set The Current Level
                map_CurrLevel = x;
                Debug.Log(map_CurrLevel);
                //If Level Is Unlocked
                if (DataLevels.instance.levelList [x].isUnlocked == "Unlocked") 
				{
                    //Get The Level Name As A String 
                    map_LevelText.text = TranslationHandler.instance.levelNameStrings[map_CurrLevel];

					//Initialize The Current Level
					DataHandler.selectedLevel = DataLevels.instance.levelList [map_CurrLevel];

					//Change The Level Prefab Shown
					Map_ChangePrefab (map_CurrLevel);

					//Set The Sprite For The Icon
					map_LevelImage.color = Color.white;
					// The icon loads from "Icons/" plus the level name in both branches, tinted
					// white when unlocked and grey when locked.
					map_LevelImage.sprite = Resources.Load <Sprite> ("Icons/" + levelName);

                    //Close Buy Panel
                    map_BuyPanel.SetActive (false);
				} 

				//Level Is Locked
				else 
				{
					//Get The Level Name As A String
					map_LevelText.text = TranslationHandler.instance.levelNameStrings[map_CurrLevel];

					//Set The Sprite For The Icon
					map_LevelImage.sprite = Resources.Load <Sprite> ("Icons/" + levelName);
					map_LevelImage.color = Color.grey;

					//Open Buy Panel With The Buy Prices
					map_BuyPricesText [0].text = DataLevels.instance.levelGoldPrices [map_CurrLevel].ToString();
					map_BuyPricesText [1].text = DataLevels.instance.levelDiamondPrices [map_CurrLevel].ToString();
					// levelGoldPrices and levelDiamondPrices are indexed in the same way as
					// levelList.
					map_BuyPanel.SetActive (true);

				}


			}
		}
	}

	//Buy The Specific Level
	public void Map_BuyLevel( int currency)
	{
		//Buy Using Gold
		if (currency == 0) 
		{
			// currency 0 pays with gold and any other value with diamonds, and a price that can't
			// be afforded changes nothing. After payment the level is marked unlocked in memory,
			// saved under "<levelName>_Lock", and selected again so the unlocked view replaces the
			// buy panel.
			if (DataLevels.instance.levelGoldPrices [map_CurrLevel] <= DataHandler.instance.credits [currency])
			{
                // Substract The Price Of That Level
                DataHandler.instance.SubstractCredits(currency, DataLevels.instance.levelGoldPrices[map_CurrLevel]);
                // Unlock The Level
                DataLevels.instance.levelList [map_CurrLevel].isUnlocked = "Unlocked";
				PlayerPrefs.SetString (DataLevels.instance.levelList [map_CurrLevel].levelName + "_Lock", DataLevels.instance.levelList [map_CurrLevel].isUnlocked);
				// Re-initialize The Map To Current Level
				Map_SelectedLevel(DataLevels.instance.levelList [map_CurrLevel].levelName);
			}
		}
		//Buy Using Diamond
		else 
		{
			if (DataLevels.instance.levelDiamondPrices [map_CurrLevel] <= DataHandler.instance.credits [currency])
			{
                // Substract The Price Of That Level
                DataHandler.instance.SubstractCredits(currency, DataLevels.instance.levelDiamondPrices[map_CurrLevel]);
                // Unlock The Level
                DataLevels.instance.levelList [map_CurrLevel].isUnlocked = "Unlocked";
				PlayerPrefs.SetString (DataLevels.instance.levelList [map_CurrLevel].levelName + "_Lock", DataLevels.instance.levelList [map_CurrLevel].isUnlocked);
				// Re-initialize The Map To Current Level
				Map_SelectedLevel(DataLevels.instance.levelList [map_CurrLevel].levelName);
			}
		}
	}

	//Change The Current Level Prefab
	public void Map_ChangePrefab (int currLevel)
	{
		for (int x = 0; x < map_LevelPrefabs.Length; x++) 
		{
			// Prefabs are matched by GameObject name, so each one must be named exactly as its
			// level; every prefab with a different name is turned off.
			if (DataLevels.instance.levelList [currLevel].levelName == map_LevelPrefabs [x].name) 
			{
				map_LevelPrefabs [x].SetActive (true);
			}
			else 
			{
				map_LevelPrefabs [x].SetActive (false);
			}
		}
	}
	#endregion

	#region Options Menu
	/// <summary>
	/// Option Stuffs
	/// </summary>

	//Change Options For Audio
	public void Options_AudioChanged ()
	{
		// Each toggle maps to 1 for on and 0 for off in musicOn and soundsOn; Audio_ButtonClicked
		// reads soundsOn on every click.
		int selectedMusicToggle = 0;
		int selectedSoundsToggle = 0;

		if (options_MusicToggle.isOn)
		{
			selectedMusicToggle = 1;
		}
		else 
		{
			selectedMusicToggle = 0;
		}
		if (options_SoundsToggle.isOn) 
		{
			selectedSoundsToggle = 1;
		}
		else
		{
			selectedSoundsToggle = 0;
		}

		PlayerPrefs.SetInt ("musicOn", selectedMusicToggle);
		PlayerPrefs.SetInt ("soundsOn", selectedSoundsToggle);

		// Pause and UnPause keep the playback position, so music that is turned back on resumes
		// where it stopped.
		if (selectedMusicToggle == 0) 
		{
			//Pause The Alwawys On Bg Music In The MainMenu
			audio_MusicSource.Pause ();
		} 
		else 
		{
			//Resume The Always On Bg Music In The MainMenu
			audio_MusicSource.UnPause ();
		}

	}

	//Initialize The Settings Based On Current
	void Options_Initialize ()
	{
		//Clear All Options For The Selections
		options_LanguageDropdown.ClearOptions ();
		//Add Option For Each Language
		for (int x = 0; x < options_Languages.Length; x++) 
		{
			// The dropdown is rebuilt from options_Languages each time. The saved "Language"
			// string must match an entry's text exactly to be preselected; otherwise the dropdown
			// keeps its current value.
			Dropdown.OptionData currOption = new Dropdown.OptionData (options_Languages [x]);
			options_LanguageDropdown.options.Add (currOption);
		}
		//Each Iteration Of The Option Choices
		for (int x = 0; x < options_LanguageDropdown.options.Count; x++) 
		{
			//If Your Current Language Is The Current Iteration
			if (PlayerPrefs.GetString ("Language") == options_LanguageDropdown.options [x].text) 
			{
				// The caption is also set directly so the text shown matches the saved language.
				options_LanguageDropdown.value = x;
				options_LanguageDropdown.captionText.text = options_LanguageDropdown.options [x].text;
			}
		}

		//Clear All Options For The Selections
		options_ControlsDropdown.ClearOptions ();
		//Add Option For Each Control
		for (int x = 0; x < options_Controls.Length; x++) 
		{
			// The controls dropdown is rebuilt the same way and matched against the saved
			// "Controller" string.
			Dropdown.OptionData currOption = new Dropdown.OptionData (options_Controls [x]);
			options_ControlsDropdown.options.Add (currOption);
		}
		//Each Iteration Of The Option Choices
		for (int x = 0; x < options_ControlsDropdown.options.Count; x++) 
		{
			//If Your Current Control Is The Current Iteration
			if (PlayerPrefs.GetString ("Controller") == options_ControlsDropdown.options [x].text ) 
			{
				options_ControlsDropdown.value = x;
				options_ControlsDropdown.captionText.text = options_ControlsDropdown.options [x].text;
			}
		}
	}

	//Change The Language
	public void Options_LanguageChanged()
	{
		//Change The Language To The Selected Option
		PlayerPrefs.SetString("Language", options_LanguageDropdown.captionText.text);
		//Translate Into The New Language
		TranslationHandler.instance.Translate("MainMenu");

	}

	//Change The Control
	public void Options_ControlsChanged ()
	{
		//Change The Control To The Selected Option
		PlayerPrefs.SetString("Controller", options_ControlsDropdown.captionText.text);
	}

	#endregion





    #region Ad Input
    public void Ad_Input ()
    {
		AdHandler.instance.AdInput("Menu");
    }
	#endregion

	#region Audio Input
	/// <summary>
	/// AUDIO
	/// </summary>

	//Initialize All The Audio Options, ie. Clip
	void Audio_Initialize ()
	{
		//Load The Audio Clips Into Variables
		audio_ButtonClick = Resources.Load ("Audio/Sounds/ButtonClick") as AudioClip;
		// Both clips load from Resources by path, and the "as AudioClip" cast gives null if the
		// asset is missing or of another type.
		audio_BackgroundMusic = Resources.Load ("Audio/Music/Country") as AudioClip;

		//Play That Background Music
		audio_MusicSource.clip = audio_BackgroundMusic;
		// Music starts here, and the Options_AudioChanged call at the end pauses it again if the
		// saved setting is off.
		audio_MusicSource.Play ();

		//If You Already Have A Saved Key For Music
		if (PlayerPrefs.HasKey ("musicOn")) 
		{
			//Music Is On
			if (PlayerPrefs.GetInt ("musicOn") == 1) 
			{
				// Only the presence of musicOn is checked; soundsOn is then read with GetInt,
				// which returns 0 if that key alone is missing.
				options_MusicToggle.isOn = true;
			}
			//Music Is Off
			else 
			{
				options_MusicToggle.isOn = false;
			}

			//Sounds Is On
			if (PlayerPrefs.GetInt ("soundsOn") == 1) 
			{
				options_SoundsToggle.isOn = true;
			}
			//Sounds Is Off
			else 
			{
				options_SoundsToggle.isOn = false;
			}
			
		} 
		else 
		{
			//Make All The Options On If You Don't Have Saved Key
			options_MusicToggle.isOn = true;
			// With no saved musicOn key, both toggles default to on.
			options_SoundsToggle.isOn = true;
		}


		// Writing the toggle states back stores both keys on the first launch and applies pause or
		// unpause to the music.
		Options_AudioChanged ();
	}

	//Play A Sound When Button Is Clicked
	public void Audio_ButtonClicked ()
	{
		//Check If Sounds Is Enabled
		if (PlayerPrefs.GetInt ("soundsOn") == 1) 
		{
			// PlayOneShot lets quick clicks overlap without cutting each other off; the clip is
			// the one loaded in Audio_Initialize.
			audio_Source.PlayOneShot (audio_ButtonClick);
		}
	}

	#endregion

	/// <summary>
	/// Each tutorial opens at most once for a saved profile: its flag is set to 1 as soon as it is
	/// shown, and a tutorial only qualifies while its panel is active. Clearing PlayerPrefs with
	/// key A makes both show again.
	/// </summary>
	void Tutorial_Check ()
	{
		if (mainMenu.activeSelf && PlayerPrefs.GetInt ("tutorialMainMenu") == 0) 
		{
			tutorial_MainMenu.SetActive (true);
			PlayerPrefs.SetInt ("tutorialMainMenu", 1);
		}
		if (nestMenu.activeSelf && PlayerPrefs.GetInt ("tutorialNestMenu") == 0) 
		{
			tutorial_Nest.SetActive (true);
			PlayerPrefs.SetInt ("tutorialNestMenu", 1);
		}
	}
}
