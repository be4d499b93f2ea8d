/*
 * Drives the player's bird during a level: joystick movement and facing, dropping poop, a timed
 * speed boost with a cooldown, pickups and terrain triggers. Update moves the bird and reads
 * keyboard shortcuts only while it is alive and the game is unpaused, then advances either the
 * boost timer or the cooldown timer according to canBoost and isBoosted. Boost, BoostCountdown and
 * BoostWait form a cycle: boosted for originalBoostCountdown seconds, then a 20-second wait before
 * the button works again. Health, poop count and poison state live in GameplayDataHandler, and
 * daily-mission progress is reported to DailyMissionHandler whenever one of the three saved
 * mission slots has a matching type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class GameplayBirdHandler : MonoBehaviour
{
    public static GameplayBirdHandler instance;

    public GameObject poopPrefab;
    public Transform poopSpawner;

    private Rigidbody2D myRigidbody;

    public float speed, defaultSpeed;
    /// <summary>
    /// Set in Initialize when any daily mission slot is of type "fly" or "flyboosted", so movement
    /// only reports missions that exist.
    /// </summary>
    private bool trackingFlying, trackingBoostFlying;

    public Button boostButton;
    public Image boostImage;
    private bool canBoost = true, isBoosted;
    /// <summary>
    /// Seconds left in the current boost; reset from originalBoostCountdown both when a boost
    /// starts and when it ends.
    /// </summary>
    private float boostCountdown = 5;
    public float originalBoostCountdown;
    public Text[] boostCountdownTexts;
    /// <summary>
    /// Seconds left in the cooldown after a boost; BoostWait resets it to the literal 20 rather
    /// than to a field.
    /// </summary>
    private float boostWaitCountdown = 20;

    public Joystick joystickController;

    private Animator birdAnimator;
    public AudioSource birdAudioSource;
    public AudioClip[] poopSounds;
    public AudioClip emptyPoopSound;

    public float xMovement, yMovement;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Initialize();
    }

    void Update()
    {
        // With timeScale at 0 Time.deltaTime is 0, so the boost timers below run every frame but
        // do not advance while paused; after death they keep counting.
        if(!GameplayDataHandler.instance.isDead && !(Time.timeScale == 0))
        {
            Movement();
            FakeButtonInput();
        }

        // The two checks are exclusive: while boosted only the boost timer runs, and once it ends
        // (isBoosted false, canBoost still false) the cooldown runs until BoostWait sets canBoost
        // back to true.
        if(canBoost == false && isBoosted == false)
        {
            BoostWait();
        }

        if(canBoost == false && isBoosted == true)
        {
            BoostCountdown();
        }
    }

    private void Initialize()
    {
        for(int i = 0; i < 3; i++)
        {
            if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "fly")
            {
                trackingFlying = true;
            }

            if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "flyboosted")
            {
                trackingBoostFlying = true;
            }
        }

        myRigidbody = GetComponent<Rigidbody2D>();
        canBoost = true;
        boostImage.color = Color.white;

        birdAnimator = this.transform.GetComponent<Animator>();
        // The animator controller is loaded by the selected bird's name from
        // "Animations/Birds/<name>Animator".
        birdAnimator.runtimeAnimatorController = Resources.Load("Animations/Birds/" + DataHandler.selectedBird.birdName + "Animator") as RuntimeAnimatorController;

        // The collider is sized to the sprite the bird has when the level starts.
        Vector2 spriteSize = this.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size;
        this.gameObject.GetComponent<BoxCollider2D>().size = spriteSize;
    }

    public void PoopInput()
    {
        if(GameplayDataHandler.instance.poop > 0 && GameplayDataHandler.instance.canPoop == true)
        {
            GameObject poopObj = Instantiate(poopPrefab, poopSpawner.position, Quaternion.identity);

            // A local x scale of 0.3 is the right-facing state set in Movement; the poop's x scale
            // is then negated so it is mirrored to match the bird.
            if(this.transform.localScale.x == 0.3f)
            {
                Vector3 scale = poopObj.transform.localScale;
                scale.x = -0.2f;
                poopObj.transform.localScale = scale;
            }

            else
            {
                Vector3 scale = poopObj.transform.localScale;
                scale.x = 0.2f;
                poopObj.transform.localScale = scale;
            }

            // Only this branch uses up poop; the empty branches either play a sound or, while
            // poisoned, cost 10 health per press.
            GameplayDataHandler.instance.SubstractPoop();
            // Pitch is randomised between 1 and 2 each drop, and one of the poop clips is chosen
            // at random.
            birdAudioSource.pitch = 1 + Random.Range(0f, 1f);
            birdAudioSource.PlayOneShot(poopSounds[Random.Range(0, poopSounds.Length)]);
        }

        else if(GameplayDataHandler.instance.poop <= 0 && GameplayDataHandler.instance.isPoisoned == false)
        {
            birdAudioSource.PlayOneShot(emptyPoopSound);
        }

        else if(GameplayDataHandler.instance.poop <= 0 && GameplayDataHandler.instance.isPoisoned == true)
        {
            GameplayDataHandler.instance.SubstractHealth(10);
        }
    }

    public void BoostInput()
    {
        if(canBoost == true)
        {
            Boost();
        }
    }

    void Boost()
    {
        // Starts the boost timer from its full length, so a boost always lasts
        // originalBoostCountdown seconds.
        boostCountdown = originalBoostCountdown;

        boostButton.interactable = false;
        canBoost = false;

        isBoosted = true;

        Debug.Log("Speed:" + speed);
        Debug.Log("Default speed:" + defaultSpeed);
        Debug.Log("Boosted speed:" + (defaultSpeed + (defaultSpeed / 2)));
        // The countdown texts stay visible through the boost and the cooldown and are hidden only
        // when BoostWait finishes.
        boostCountdownTexts[0].gameObject.SetActive(true);
        boostCountdownTexts[1].gameObject.SetActive(true);

        for(int i = 0; i < 3; i++)
        {
            if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "boost")
            {
                // UpdateMission is called once per slot whose type is "boost", so two such slots
                // give two updates.
                DailyMissionHandler.instance.UpdateMission("boost");
            }
        }

        // Adds half the default speed: with defaultSpeed 4 and speed 4 the bird moves at 6 until
        // BoostCountdown restores defaultSpeed.
        speed = speed + (defaultSpeed / 2);
    }

    void BoostCountdown()
    {
        if(boostCountdown > 0)
        {
            boostCountdown -= Time.deltaTime;
            // "{0:0}" rounds to whole seconds, so 4.6 seconds shows as 5.
            boostCountdownTexts[0].text = string.Format("{0:0}", boostCountdown);
            boostCountdownTexts[1].text = string.Format("{0:0}", boostCountdown);
        }

        else
        {
            // Ending the boost greys the button image and restores speed, but leaves canBoost
            // false, which hands control to BoostWait on the next frame.
            boostImage.color = Color.grey;
            speed = defaultSpeed;
            isBoosted = false;
            boostCountdown = originalBoostCountdown;
        }
    }

    void BoostWait()
    {
        if(boostWaitCountdown > 0)
        {
            boostWaitCountdown -= Time.deltaTime;
            boostCountdownTexts[0].text = string.Format("{0:0}", boostWaitCountdown);
            boostCountdownTexts[1].text = string.Format("{0:0}", boostWaitCountdown);
        }

        else
        {
            // Re-enables the button, restores its colour, hides both timers and allows the next
            // boost.
            boostButton.interactable = true;
            boostImage.color = Color.white;
            boostCountdownTexts[0].gameObject.SetActive(false);
            boostCountdownTexts[1].gameObject.SetActive(false);
            canBoost = true;
            boostWaitCountdown = 20;
        }
    }

    /// <summary>
    /// Runs on every frame with joystick input, so a tracked fly mission is updated once per moving
    /// frame.
    /// </summary>
    void MovementMissionUpdate() // if the mission is only tracked when the player flys / flys boosted
    {
        if(trackingFlying == true && isBoosted == false) // normal flying
        {
            DailyMissionHandler.instance.UpdateMission("fly");
        }

        if(trackingBoostFlying == true && isBoosted == true) // boosted flying
        {
            DailyMissionHandler.instance.UpdateMission("flyboosted");
        }
    }

    private void Movement()
    {
        xMovement = joystickController.m_HorizontalVirtualAxis.GetValue;
        yMovement = joystickController.m_VerticalVirtualAxis.GetValue;

        if (xMovement != 0 || yMovement != 0)// if player has inputted during the update
        {
            MovementMissionUpdate(); // updates the mission - normal/ boosted
            // Movement is frame-rate independent: with x input 1, speed 6 and a 0.02 s frame the
            // bird moves 0.12 units right.
            this.transform.Translate(xMovement * speed * Time.deltaTime, yMovement * speed * Time.deltaTime, 0);
        }

        // Facing is set by the sign of the horizontal input through a local x scale of 0.3 or
        // -0.3; zero input keeps the last facing.
        if (xMovement > 0) // if player has inputted to the right and is not facing to the right
        {
            if (this.transform.localScale.x != 0.3f)
            {
                Vector2 scale = this.transform.localScale;
                scale.x = 0.3f;
                this.transform.localScale = scale;
            }
        }

        if(xMovement < 0) // if player has inputted to the left and is not facing to the left
        {
            if(this.transform.localScale.x != -0.3f)
            {
                Vector2 scale = this.transform.localScale;
                scale.x = -0.3f;
                this.transform.localScale = scale;
            }
        }

        // Clearing angular velocity when there is no horizontal input keeps collisions from
        // leaving the bird spinning.
        if(xMovement == 0 && myRigidbody.angularVelocity != 0) // if there is no horizontal input and the angular velocity is not zero
        {
            myRigidbody.angularVelocity = 0;
        }
    }

    void FakeButtonInput()
    {
        // Keyboard A and S call the same handlers as the poop and boost buttons.
        if(Input.GetKeyDown(KeyCode.A))
        {
            PoopInput();
        }

        if(Input.GetKeyDown(KeyCode.S))
        {
            BoostInput();
        }
    }

    void OnTriggerEnter2D(Collider2D triggeredObj)
    {
        // Left triggers ask the spawner for terrain type 1 and right triggers for type 2; the
        // trigger is destroyed so it fires only once.
        if(triggeredObj.gameObject.tag == "SpawnTrigger_Left")
        {
            GameplayTerrainSpawner.instance.SpawnTerrain(1);
            Destroy(triggeredObj.gameObject);
        }

        if(triggeredObj.gameObject.tag == "SpawnTrigger_Right")
        {
            GameplayTerrainSpawner.instance.SpawnTerrain(2);
            Destroy(triggeredObj.gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D collidedObj)
    {
        if(collidedObj.gameObject.tag == "Food_Normal")
        {
            Destroy(collidedObj.gameObject);
            // Normal food gives 35 health and 5 poop; "level_food" missions count only when that
            // slot's mission level is the current level.
            GameplayDataHandler.instance.AddHealth(35);
            GameplayDataHandler.instance.AddPoop(5);

            for(int i = 0; i < 3; i++)
            {
                if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "food")
                {
                    DailyMissionHandler.instance.UpdateMission("food");
                }

                if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "level_food" && DailyMissionHandler.instance.currentMissionLevels[i] == DataHandler.selectedLevel.levelName)
                {
                    DailyMissionHandler.instance.UpdateMission("level_food");
                }
            }
        }

        if(collidedObj.gameObject.tag == "Food_Poisoned")
        {
            Destroy(collidedObj.gameObject);
            // Poisoned food tints the bird green and gives only 15 health; the two poison
            // coroutines are started on this component, so they stop if the bird is destroyed or
            // disabled.
            GameplayDataHandler.instance.bird.GetComponent<SpriteRenderer>().color = Color.green;
            GameplayDataHandler.instance.AddHealth(15);

            GameplayDataHandler.instance.isPoisoned = true;
            StartCoroutine(GameplayDataHandler.instance.PoisonPoopWait());
            StartCoroutine(GameplayDataHandler.instance.PoisonWait());

            for(int i = 0; i < 3; i++)
            {
                if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "poison")
                {
                    DailyMissionHandler.instance.UpdateMission("poison");
                }
            }
        }
    }
}
