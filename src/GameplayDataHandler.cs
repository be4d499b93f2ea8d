/*
 * Runs one gameplay session for the selected bird. It loads health, poop, boost and add-on bonuses
 * from the bird data and PlayerPrefs, shows them in the HUD, and handles pausing, death, rewards
 * and the combat cycle. Update drives the per-frame work: poison-forced pooping, the held poop
 * button, and a combat state machine. In that machine, preparingToFight counts down to inCombat,
 * the fight timer ends in Combat_FightOver, and Combat_CheckCombat then either shows the win menu
 * or starts another round. Health and poop survive a scene exit through per-bird PlayerPrefs keys,
 * which Death deletes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;

public class GameplayDataHandler : MonoBehaviour {

    public static GameplayDataHandler instance;
    /// <summary>
    /// SubstractPoop clears this flag and PoopWait sets it back after poopCooldown seconds.
    /// </summary>
    public bool canPoop = true;

    public GameObject bird;
    public GameObject birdControls;
    
    private int health, healthMax;
    public int poop;
    private int poopMax;
    /// <summary>
    /// 0.25 s while the poop button is held and 0.5 s otherwise. PoopWait reads it at the moment
    /// each poop is spent.
    /// </summary>
    private float poopCooldown;
    public float boost;

    public int combatBonus;

    [Header("Audio managment")]
    public AudioSource audio_ClickSource;
    public AudioSource audio_LongFartSource, audio_PoopSplashSource, audio_DeathSource;

    [Header("Main UI")]
    public GameObject ui_Bird;
    public GameObject[] ui_BirdControllers;
    public Joystick[] ui_BirdJoystickControllers;
    public GameObject ui_Tutorial;
    public Text[] ui_TutorialTexts;

    [Header("Bird UI")]
    public Slider healthSlider;
    public Text healthText;
    public Slider xpSlider;
    public Text xpText, levelText;
    public Text[] poopTexts;
    public Text goldText, diamondText;
    public Text missionConsoleText;

    [Header("Addon managment")]
    public SpriteRenderer[] addon_Slots;

    [Header("Win managment")]
    public GameObject win_Menu;
    public Text[] win_PrizeTexts;
    /// <summary>
    /// Index 0 holds gold and index 1 holds XP. Combat_FightOver copies them from the combat totals
    /// and Win_OKPressed shows them.
    /// </summary>
    private int[] win_Prizes = new int[2];

    [Header("Mission managment")]
    public GameObject mission_Panel;
    public Text mission_TaskText, mission_PrizeText;

    [Header("Combat managment")]
    public Text combat_TimerText;
    /// <summary>
    /// The first countdown uses this value of 5. Combat_CheckCombat sets 3 and 15 before each later
    /// round.
    /// </summary>
    private float combat_Time, combat_CountdownTime = 5;
    public List<GameplayEnemyHandler> combat_ActiveEnemies;
    public bool preparingToFight, inCombat;
    public List<string> levelEnemNames;
    public List<string> humanEnemNames;
    public int combat_recievedGold;
    public int combat_recievedXP;

    [Header("Pause managment")]
    public Toggle pauseToggle;
    public GameObject pause_Menu;
    public GameObject pause_missionPanel, pause_missionCompletedPanel;
    public Text pause_MissionCompleteText;
    public Text[] pause_MissionTitleTexts, pause_MissionTexts;

    [Header("Death managment")]
    public GameObject death_AnimationObject;
    public GameObject death_Menu;

    public bool isDead, isPoisoned;
    /// <summary>
    /// Initialize sets this true so the first poisoning forces a poop at once; after that,
    /// PoisonPoopWait re-arms it.
    /// </summary>
    private bool poopPoisoned = false;
    private int poisonTime;

    /// <summary>
    /// Indices as Initialize uses them: 0 feeds boost and boost time, 1 feeds health, and 2 feeds
    /// poop capacity.
    /// </summary>
    private int[] attributes = new int[3];

    private void Awake() {
        instance = this;
    }

    private void Start() {
        Initialize();
    }

    private void Update() {

        Poisoned();

        // While the long-fart sound object is active (the poop button is held) and poop remains,
        // poop input is requested every frame.
        if (audio_LongFartSource.gameObject.activeSelf && poop > 0) {
            GameplayBirdHandler.instance.PoopInput();
        }

        // These three checks form the combat state machine: a countdown while preparing, a fight
        // timer while in combat, and the screen clamp during both.
        if (!inCombat && preparingToFight)
            Combat_CountdownToFight();

        if (inCombat && !preparingToFight)
            Combat_Timer();

        if (preparingToFight || inCombat)
            Combat_Arena();

        // The keyboard Jump button mirrors Fart_PressedDown and Fart_Unpressed, which serve the
        // on-screen button.
        if (CrossPlatformInputManager.GetButtonDown("Jump")) {
            if (!audio_LongFartSource.gameObject.activeSelf && poop > 0) {
                poopCooldown = 0.25f;
                audio_LongFartSource.gameObject.SetActive(true);
                audio_LongFartSource.PlayOneShot(audio_LongFartSource.clip);
            } else {
                // A press with no poop, or while the sound object is already active, only stops a
                // clip that is still playing.
                if (audio_LongFartSource.isPlaying)
                    audio_LongFartSource.Stop();
            }
        }
        if (CrossPlatformInputManager.GetButtonUp("Jump") && audio_LongFartSource.gameObject.activeSelf) {
            // Releasing restores the slower 0.5 s cooldown and hides the sound object, which ends
            // the per-frame poop requests above.
            poopCooldown = 0.5f;
            audio_LongFartSource.Stop();
            audio_LongFartSource.gameObject.SetActive(false);
        }
    }

    private void Initialize() {
        // Armed so that Poisoned fires immediately the first time isPoisoned becomes true.
        poopPoisoned = true;
        // Objects on layer 8 pass through one another.
        Physics2D.IgnoreLayerCollision(8, 8, true);
        StartCoroutine(DailyMissionHandler.instance.Initialize());

        GameplayMusicHandler.instance.Initialize();
        TranslationHandler.instance.Translate("InGame");
        GameplayMusicHandler.instance.SwitchMusic(1);

        // The tutorial shows once per install. The flag is set before it appears, and the game
        // stays frozen until Tutorial_OKPressed restores the time scale.
        if (PlayerPrefs.GetInt("InGameTutorial") == 0) {
            PlayerPrefs.SetInt("InGameTutorial", 1);
            ui_Tutorial.SetActive(true);
            Time.timeScale = 0;
        }

        // Keeps enemy types whose name contains the level name and strips the "levelName_" prefix;
        // for example, "Park_Woman" on level "Park" yields "Woman". Names without Chicken, Dog or
        // Cat also go into humanEnemNames, which group spawns draw from.
        for (int i = 0; i < DataEnemies.instance.enemyTypes.Length; i++) {
            if (DataEnemies.instance.enemyTypes[i].Contains(DataHandler.selectedLevel.levelName)) {
                string enemyName = DataEnemies.instance.enemyTypes[i].Replace((DataHandler.selectedLevel.levelName + "_"), string.Empty);
                levelEnemNames.Add(enemyName);
                if (!enemyName.Contains("Chicken") && !enemyName.Contains("Dog") && !enemyName.Contains("Cat"))
                    humanEnemNames.Add(enemyName);
            }
        }

        // The bird's attribute array must have at most three entries to fit this array.
        for (int i = 0; i < DataHandler.selectedBird.attributes.Length; i++)
            attributes[i] = DataHandler.selectedBird.attributes[i];

        bird.GetComponent<SpriteRenderer>().sprite = DataHandler.selectedBird.birdSprite[1];

        // This is float division. For example, attribute 0 of 2 and birdID 1 give 1.4 + 2/1.5,
        // about 2.73.
        boost = (0.7f * attributes[0]) + ((DataHandler.selectedBird.birdID + 1) / 1.5f);

        GameplayBirdHandler.instance.speed = 8.5f;
        GameplayBirdHandler.instance.defaultSpeed = GameplayBirdHandler.instance.speed;

        GameplayBirdHandler.instance.originalBoostCountdown = DataHandler.selectedBird.boostTime + attributes[0];

        // The health attribute adds to the base only once its level is above zero, whereas the
        // poop attribute always adds.
        if (DataHandler.selectedBird.attributeLevels[1] > 0)
            healthMax = DataHandler.selectedBird.health + attributes[1];
        else
            healthMax = DataHandler.selectedBird.health;
        // A saved value exists only after Pause_ExitPressed. Death deletes it, so a fresh run
        // starts at full health.
        if (!PlayerPrefs.HasKey(DataHandler.selectedBird.birdName + "_HealthValue")) {
            health = healthMax;
        } else {
            health = PlayerPrefs.GetInt(DataHandler.selectedBird.birdName + "_HealthValue");
        }

        poopMax = DataHandler.selectedBird.poopMax + attributes[2];
        poopCooldown = 0.5f;
        if (!PlayerPrefs.HasKey(DataHandler.selectedBird.birdName + "_PoopValue")) {
            poop = poopMax;
        } else {
            poop = PlayerPrefs.GetInt(DataHandler.selectedBird.birdName + "_PoopValue");
        }

        // A saved "Left" activates controller 1 and hands its joystick to the bird, and any other
        // saved value uses controller 0. With nothing saved, controller 1 is used and controller 0
        // keeps its scene state.
        if (PlayerPrefs.HasKey("Controller")) {
            if (PlayerPrefs.GetString("Controller") == "Left") {
                ui_BirdControllers[0].SetActive(false);
                ui_BirdControllers[1].SetActive(true);
                GameplayBirdHandler.instance.joystickController = ui_BirdJoystickControllers[1];
            } else {
                ui_BirdControllers[0].SetActive(true);
                ui_BirdControllers[1].SetActive(false);
                GameplayBirdHandler.instance.joystickController = ui_BirdJoystickControllers[0];
            }
        } else {
            ui_BirdControllers[1].SetActive(true);
            GameplayBirdHandler.instance.joystickController = ui_BirdJoystickControllers[1];
        }

        // UpdateUI runs first, then Addons_Check. Addons_Check may raise the maxima and calls
        // UpdateUI again for each equipped add-on.
        UpdateUI();
        Addons_Check();
    }

    // AUDIO MANAGMENT
    public void Audio_ButtonClicked() {
        audio_ClickSource.Play();
    }

    // HEALTH MANAGEMENT
    public void AddHealth(int amount) {
        // Above the cap, health is stepped up to exactly healthMax. For example, health 90 with
        // max 100 and amount 20 ends at 100 rather than 110.
        if (health + amount > healthMax) {
            while (health < healthMax) {
                health += 1;
                UpdateUI();
            }
        } else {
            health = health + amount;
            UpdateUI();
        }
    }

    public void SubstractHealth(int amount) {
        // Health is not clamped at zero; reaching 0 or below starts Death.
        health = health - amount;
        if (health <= 0) {
            StartCoroutine(Death());
        }
        UpdateUI();
    }

    IEnumerator Death() {
        // Deleting the saved values makes the next Initialize start at full health and full poop.
        PlayerPrefs.DeleteKey(DataHandler.selectedBird.birdName + "_HealthValue");
        PlayerPrefs.DeleteKey(DataHandler.selectedBird.birdName + "_PoopValue");
        DataSaver.instance.Save(DataHandler.selectedBird);

        // isDead stops Combat_FightOver from re-checking combat or saving, and clearing inCombat
        // halts the fight timer.
        isDead = true;
        inCombat = false;
        bird.SetActive(false);

        audio_PoopSplashSource.pitch = 0.8f;
        audio_PoopSplashSource.Play();
        death_AnimationObject.transform.position = bird.transform.position;
        death_AnimationObject.SetActive(true);

        ui_Bird.SetActive(false);

        // The death animation plays for 1.5 s before the ad request and the death menu.
        yield return new WaitForSeconds(1.5f);

        AdHandler.instance.AdInput("Death");
        death_Menu.SetActive(true);
    }

    /// <summary>
    /// 1 loads scene 1 and 2 loads scene 0; any other value does nothing.
    /// </summary>
    public void DeathUIHandler(int action) {
        if (action == 1)
            SceneManager.LoadScene(1);
        if (action == 2)
            SceneManager.LoadScene(0);
    }

    // POOP MANAGEMENT
    public void AddPoop(int amount) {
        int tempAmount = amount;
        // Adds up to the amount, never past poopMax.
        while (poop < poopMax && tempAmount > 0) {
            poop += 1;
            tempAmount -= 1;
        }
        UpdateUI();
    }

    public void SubstractPoop() {
        // canPoop stays false until PoopWait ends, using whichever cooldown is current when this
        // poop is spent.
        if (poop > 0) {
            canPoop = false;
            poop -= 1;
            UpdateUI();
            StartCoroutine(PoopWait());
        }
    }

    IEnumerator PoopWait() {
        yield return new WaitForSeconds(poopCooldown);
        canPoop = true;
    }

    private void Poisoned() {
        // Each time poopPoisoned is armed, one forced poop happens, and PoisonPoopWait re-arms it
        // after 3 to 9 seconds.
        if (isPoisoned && poopPoisoned) {
            poopPoisoned = false;
            GameplayBirdHandler.instance.PoopInput();
            StartCoroutine(PoisonPoopWait());
        }
    }

    /// <summary>
    /// Ends the poison after 10 to 29 whole seconds by restoring the white tint and clearing both
    /// flags.
    /// </summary>
    public IEnumerator PoisonWait() {
        float randomWait = Random.Range(10, 30);
        yield return new WaitForSeconds(randomWait);
        bird.GetComponent<SpriteRenderer>().color = Color.white;
        isPoisoned = false;
        poopPoisoned = false;
    }

    public IEnumerator PoisonPoopWait() {
        float randomWait = Random.Range(3, 10);
        yield return new WaitForSeconds(randomWait);
        poopPoisoned = true;
    }

    // COMBAT MANAGMENT
    private void Combat_Arena() {
        // Keeps the bird horizontally inside the screen during combat. The position is converted
        // to screen space, and if x leaves 0..Screen.width the bird is moved back to that edge at
        // the same height and depth.
        Vector2 birdPosInScreen = Camera.main.WorldToScreenPoint(bird.transform.position);
            if (birdPosInScreen.x > Screen.width)
                bird.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, birdPosInScreen.y, bird.transform.position.z - Camera.main.transform.position.z));
            else if (birdPosInScreen.x < 0)
                bird.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, birdPosInScreen.y, bird.transform.position.z - Camera.main.transform.position.z));
    }

    private void Combat_CountdownToFight() {
        // The "{0:0}" format rounds to a whole number, so 4.6 s shows as "5".
        if (combat_CountdownTime > 0) {
            combat_CountdownTime -= Time.deltaTime;
            combat_TimerText.text = string.Format("{0:0}", combat_CountdownTime);
        } else {
            preparingToFight = false;
            inCombat = true;
        }
    }

    private void Combat_Timer() {
        if (combat_Time > 0) {
            combat_Time -= Time.deltaTime;
            combat_TimerText.text = string.Format("{0:0}", combat_Time);
        } else {
            // The timer has run out: each of the three daily mission slots of type "evade" gets an
            // update, then the fight is closed.
            if (inCombat) {
                for (int i = 0; i < 3; i++) {
                    if (PlayerPrefs.GetString("DailyMission_Type_" + i) == "evade") {
                        DailyMissionHandler.instance.UpdateMission("evade");
                    }
                }
                Combat_FightOver();
            }
        }
    }

    public void Combat_FightOver() {
        // With more than one enemy, each one is worth 10 gold. For example, 3 enemies add 30,
        // while a single enemy adds nothing.
        if (combat_ActiveEnemies.Count > 1) {
            combat_recievedGold += 10 * combat_ActiveEnemies.Count;
        }

        // A nonzero XPBoost_boosted doubles the combat XP before it is recorded as a prize.
        if (PlayerPrefs.GetInt("XPBoost_boosted") != 0)
            combat_recievedXP = combat_recievedXP * 2;
        
        win_Prizes[0] = combat_recievedGold;
        win_Prizes[1] = combat_recievedXP;

        inCombat = false;

        // Null entries in the list are skipped.
        for (int i = 0; i < combat_ActiveEnemies.Count; i++) {
            if (combat_ActiveEnemies[i] != null)
                combat_ActiveEnemies[i].AggroStop();
        }

        print(combat_ActiveEnemies.Count);

        // The totals are paid out through DataHandler and then zeroed, so the next fight counts
        // from zero.
        combat_ActiveEnemies.Clear();
        DataHandler.instance.AddCredits(0, combat_recievedGold);
        DataHandler.instance.AddXP(combat_recievedXP);
        instance.combat_recievedGold = 0;
        instance.combat_recievedXP = 0;
        

        // After death, only the rewards above are applied.
        if (!isDead) {
            StartCoroutine(Combat_CheckCombat());
            DataSaver.instance.Save(DataHandler.selectedBird);
        }
    }

    public IEnumerator Combat_CheckCombat() {
        yield return new WaitForSeconds(0.1f);
        GameObject[] aggroObjs = GameObject.FindGameObjectsWithTag("AggroObj");
        yield return new WaitForSeconds(0.1f);
        // With no objects tagged AggroObj left, the win menu opens with the prizes from
        // Combat_FightOver and the background music returns. Otherwise a new round is set up: a 3
        // s countdown, a 15 s fight, zeroed prizes, combat music, and combatBonus set to the
        // number of tagged objects.
        if (aggroObjs.Length == 0) {
            combat_TimerText.gameObject.SetActive(false);
            Win_OKPressed();
            GameplayMusicHandler.instance.SwitchMusic(1);
            inCombat = false;
        } else {
            combat_Time = 15;
            combat_CountdownTime = 3;
            combat_TimerText.gameObject.SetActive(true);
            win_Prizes[0] = 0;
            win_Prizes[1] = 0;
            print(aggroObjs.Length);
            GameplayMusicHandler.instance.SwitchMusic(2);
            combatBonus = aggroObjs.Length;
            inCombat = false;
            preparingToFight = true;
        }
    }
    private void Addons_Check() {
        // Only slot indexes 0 to Length − 2 are read from PlayerPrefs. Slots 7 to 9 also receive
        // the shoe and hat08/hat09 sprites.
        for (int i = 0; i < (addon_Slots.Length - 1); i++) {
            if (PlayerPrefs.GetString(DataHandler.selectedBird.birdName + "_Slot_" + i) != string.Empty) {
                string addonName = PlayerPrefs.GetString(DataHandler.selectedBird.birdName + "_Slot_" + i);
                string boostString = PlayerPrefs.GetString(DataHandler.selectedBird.birdName + "_Boost_" + i);

                // A boost is stored as "kind_percent" and raises a value by that percentage using
                // integer arithmetic. For example, "armor_20" with healthMax 100 gives 120.
                if (boostString.Length > 0) {
                    string[] boostBits = boostString.Split('_');
                    if (boostBits[0] == "agility")
                        GameplayBirdHandler.instance.originalBoostCountdown += (int.Parse(boostBits[1]) * GameplayBirdHandler.instance.originalBoostCountdown) / 100;
                    if (boostBits[0] == "armor") {
                        healthMax += (int.Parse(boostBits[1]) * healthMax) / 100;
                        // Current health is raised to the new maximum only when no saved value
                        // exists, so a resumed run keeps its saved health.
                        if (!PlayerPrefs.HasKey(DataHandler.selectedBird.birdName + "_HealthValue")) {
                            health = healthMax;
                        }
                    }
                    if (boostBits[0] == "stomach") {
                        poopMax += (int.Parse(boostBits[1]) * poopMax) / 100;
                        // As with armor, a fresh run starts full at the raised maximum.
                        if (!PlayerPrefs.HasKey(DataHandler.selectedBird.birdName + "_PoopValue")) {
                            poop = poopMax;
                        }
                    }
                }

                Sprite spr = Resources.Load<Sprite>("Shop/Items/" + addonName);
                // hat09 and hat08 are drawn in slots 8 and 9 instead of at their own index.
                if (addonName != "hat09" && addonName != "hat08") {
                    addon_Slots[i].sprite = spr;
                    addon_Slots[i].gameObject.SetActive(true);
                } else {
                    if (addonName == "hat09") {
                        addon_Slots[8].gameObject.SetActive(true);
                        addon_Slots[8].sprite = spr;
                    }
                    if (addonName == "hat08") {
                        addon_Slots[9].gameObject.SetActive(true);
                        addon_Slots[9].sprite = spr;
                    }
                }
                // Shoe add-ons are also shown in slot 7, in addition to their own slot.
                if (addonName.Contains("shoe")) {
                    addon_Slots[7].sprite = spr;
                    addon_Slots[7].gameObject.SetActive(true);
                }

                UpdateUI();
            }
        }
    }

    public void UpdateUI() {
        healthSlider.maxValue = healthMax;
        healthSlider.value = health;
        healthText.text = health + " HP";

        // Health comes from fields, but level and XP are read from PlayerPrefs on every call, so
        // values stored there appear at the next refresh.
        levelText.text = "LVL " + PlayerPrefs.GetInt(DataHandler.selectedBird.birdName + "_Level");
        xpSlider.maxValue = PlayerPrefs.GetInt(DataHandler.selectedBird.birdName + "_NextLevelXP");
        xpSlider.value = PlayerPrefs.GetInt(DataHandler.selectedBird.birdName + "_XP");
        xpText.text = xpSlider.value + " XP / " + xpSlider.maxValue + " XP";
        poopTexts[0].text = string.Empty + poop;
        poopTexts[1].text = string.Empty + poop;
        goldText.text = string.Empty + DataHandler.instance.credits[0];
        diamondText.text = string.Empty + DataHandler.instance.credits[1];

        for (int i = 0; i < 3; i++) {
            pause_MissionTitleTexts[i].text = PlayerPrefs.GetString("DailyMission_RightTitle_" + i);
            // A mission shows "progress / goal" until progress reaches the goal, and "COMPLETED!"
            // after that.
            if (DailyMissionHandler.instance.currentMissionProgress[i] < DailyMissionHandler.instance.currentMissionGoals[i])
                pause_MissionTexts[i].text = DailyMissionHandler.instance.currentMissionProgress[i] + " / " + DailyMissionHandler.instance.currentMissionGoals[i];
            else
                pause_MissionTexts[i].text = "COMPLETED!";
        }

    }

    public void Fart_PressedDown() {
        // Uses the same logic as the Jump button handling in Update, here for the on-screen
        // button.
        if (!audio_LongFartSource.gameObject.activeSelf && poop > 0) {
            poopCooldown = 0.25f;
            audio_LongFartSource.gameObject.SetActive(true);
            audio_LongFartSource.PlayOneShot(audio_LongFartSource.clip);
        } else {
            if (audio_LongFartSource.isPlaying)
                audio_LongFartSource.Stop();
        }
        print("DOWN");
    }

    public void Fart_Unpressed() {
        if (audio_LongFartSource.gameObject.activeSelf) {
            poopCooldown = 0.5f;
            audio_LongFartSource.Stop();
            audio_LongFartSource.gameObject.SetActive(false);
        }
        print("UP");
    }

    public void Pause_TogglePressed() {
        // Opening freezes time and shows the completed panel only when all three daily missions
        // are marked completed; otherwise it shows the mission panel. Closing restores normal
        // time.
        if (!pause_Menu.activeSelf) {
            pause_missionCompletedPanel.SetActive(false);
            pause_missionPanel.SetActive(false);

            Time.timeScale = 0;
            pause_Menu.SetActive(true);
            int i = 0;
            for (int j = 0; j < 3; j++) {
                if (PlayerPrefs.GetInt("DailyMission_Completed_" + j) == 1) { i++; }
            }
            if (i == 3) {
                pause_missionCompletedPanel.SetActive(true);
                // Only the setting "English" gets the English text; any other language setting
                // gets the Spanish text.
                if (PlayerPrefs.GetString("Language") == "English") {
                    pause_MissionCompleteText.text = "Come back tomorrow for new daily missions!";
                } else {
                    pause_MissionCompleteText.text = "Vuelve mañana para nuevas misiones diarias!";
                }
            } else {
                pause_missionPanel.SetActive(true);
            }
        } else {
            Time.timeScale = 1;
            pause_Menu.SetActive(false);
        }
    }

    public void Pause_ExitPressed() {
        // Saving health and poop here lets the next Initialize resume with these values.
        PlayerPrefs.SetInt(DataHandler.selectedBird.birdName + "_PoopValue", poop);
        PlayerPrefs.SetInt(DataHandler.selectedBird.birdName + "_HealthValue", health);
        DataSaver.instance.Save(DataHandler.selectedBird);
        SceneManager.LoadScene(0);
    }

    public void Win_OKPressed() {
        // Works as a toggle: the first call freezes time and fills the prize texts, and the next
        // call resumes time and refreshes the HUD.
        if (!win_Menu.activeSelf) {
            Time.timeScale = 0;
            win_Menu.SetActive(true);
            for (int i = 0; i < win_Prizes.Length; i++) {
                win_PrizeTexts[i].text = win_Prizes[i].ToString();
            }
        } else {
            Time.timeScale = 1;
            win_Menu.SetActive(false);
            UpdateUI();
        }
    }

    public void Ad_Input() {
        AdHandler.instance.AdInput("Universal");
    }

    public void Tutorial_OKPressed() {
        Time.timeScale = 1;
        ui_Tutorial.SetActive(false);
    }
}
