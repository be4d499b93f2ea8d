/*
 * Controls a ground enemy: it wanders by flipping direction at random every 5 seconds, turns
 * hostile after poopLimit poop hits or after a bird steals its food, then chases the bird and
 * throws projectiles during combat. Initialize must run before it moves, since it fills the bird
 * reference, animator, damage, health, pain sounds and projectile sprite used by Movement,
 * Aggrevated and the collision handler. Becoming hostile registers the enemy in
 * GameplayDataHandler's combat list and adds gold and XP to the combat tallies; further hits
 * during combat cost it health until Death ends the fight. Enemies that belong to a group hand
 * their aggravation to the group instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameplayEnemyHandler : MonoBehaviour
{
    private Animator myAnimator;

    private bool triggerValue;
    private bool dead;
    private bool specialChar;

    /// <summary>
    /// Group members skip their own wandering in Movement and defer aggravation to myGroup.
    /// </summary>
    public bool fromGroup;
    public GameplayGroupEnemyHandler myGroup;

    [Header("Enemy variables")]
    public string enemyName;
    public bool isAnimal;
    public int poopLimit;
    private int poopRecieved;
    private int health;
    public int speed;
    private int damage;
    public int throwSpeed;
    private int goldWorth;

    public bool hasFood;

    public Sprite idleSprite;
    public AudioClip throwSound;
    private AudioClip[] painSounds;

    public GameObject projectile;
    public Sprite projectileSprite;
    public Transform projectileSpawner;
    private Transform bird;

    private bool isAggrevated, canShootProjectile = true;
    public GameObject aggreObj;
    private GameObject myAggro;

    public Transform myWaypoint;
    private bool isTraveling;
    public Vector2 direction;
    private bool goingForward;

    public Transform headObj;
    private float randomXSpacing;

    void Start()
    {
        // Calls the Tappx manager's show with the top banner position each time an enemy starts.
        TappxManagerUnity.instance.show(TappxSDK.TappxSettings.POSITION_BANNER.TOP, false);
    }

    void Update()
    {
        if(!specialChar)
        {
            Movement();
        }

        if(isAggrevated == true)
        {
            Aggrevated();
        }
    }

    public void Initialize(string _name, AudioClip[] _painSounds)
    {
        enemyName = _name;
        // Health starts at 125 and each hit beyond the limit takes 25, so five extra hits during
        // combat kill the enemy.
        health = 125;

        if(DataHandler.selectedBird.birdID == 0)
        {
            damage = 20;
        }

        else
        {
            // Damage grows with the selected bird's ID: ID 0 takes 20, ID 2 takes 100 per
            // projectile.
            damage = DataHandler.selectedBird.birdID * 50;
        }

        goldWorth = 30;
        painSounds = _painSounds;

        myAnimator = this.GetComponent<Animator>();
        bird = GameplayBirdHandler.instance.gameObject.transform;

        if(specialChar == false)
        {
            // The level name and underscore are stripped from the enemy name to build the path:
            // level "City" and name "City_Man" load "EnemyPrefabs/City/Man/ManProjectile".
            string projEnemyName = enemyName.Replace(DataHandler.selectedLevel.levelName + "_", string.Empty);
            projectileSprite = Resources.Load<Sprite>("EnemyPrefabs/" + DataHandler.selectedLevel.levelName + "/" + projEnemyName + "/" + projEnemyName + "Projectile");
        }

        else
        {
            projectileSprite = Resources.Load<Sprite>("EnemyPrefabs/Special/OldmanProjectile");
        }
    }

    void Movement()
    {
        if (dead == false && isAggrevated == false && fromGroup == false)
        {
            // The enemy walks along its facing: x scale 1 moves right, anything else moves left.
            if (this.transform.localScale.x == 1)
            {
                this.transform.Translate(Vector2.right * speed * Time.deltaTime);
            }

            else
            {
                this.transform.Translate(-Vector2.right * speed * Time.deltaTime);
            }

            // Facing is re-chosen only when WaypointSystem has cleared isTraveling, so direction
            // changes at most once every 5 seconds.
            if (isTraveling == false)
            {
                isTraveling = true;
                float rand = Random.Range(0, 100);

                if (rand > 50)
                {
                    Vector2 scale = this.transform.localScale;

                    if (scale.x != -1)
                    {
                        scale.x = -1;
                        this.transform.localScale = scale;
                    }
                }

                else
                {
                    Vector2 scale = this.transform.localScale;

                    if (scale.x != 1)
                    {
                        scale.x = 1;
                        this.transform.localScale = scale;
                    }
                }

                StartCoroutine(WaypointSystem());
            }

            float xDistance = Mathf.Abs(bird.position.x - this.transform.position.x);

            // Wandering enemies more than 1200 units from the bird horizontally are removed with
            // their aggro marker.
            if(xDistance > 1200)
            {
                Destroy(myAggro);
                Destroy(this.gameObject);
            }
        }
    }

    void SubstractHealth(int amount)
    {
        health -= amount;

        if(health <= 0)
        {
            Death();
        }
    }

    void Death()
    {
        this.dead = true;
        // Death reports the end of the fight before removing the aggro marker and the enemy
        // itself.
        GameplayDataHandler.instance.Combat_FightOver();

        Destroy(myAggro);
        Destroy(this.gameObject);
    }

    public void GotAttacked()
    {
        // Aggravation happens only once; repeat calls while already hostile do nothing.
        if(isAggrevated == false)
        {
            Debug.Log("Got aggrevated");

            if(myGroup != null)
            {
                // In a group, this call only forwards to the group, so the rewards, registration
                // and combat check below are not done here.
                myGroup.AggrevateChildren();
            }

            else
            {
                myAggro = GameObject.Instantiate(aggreObj, this.transform);

                // Each aggravated enemy adds 30 gold and 50 XP to the combat tallies.
                GameplayDataHandler.instance.combat_recievedGold += goldWorth;
                GameplayDataHandler.instance.combat_recievedXP += 50;

                // The integer overload gives a chase offset from -4 to 3 units beside the bird, so
                // several enemies do not stack on one point.
                randomXSpacing = Random.Range(-4, 4);

                // An enemy whose animator was disabled is woken up and given a random speed of 3
                // or 4.
                if(this.GetComponent<Animator>().enabled == false)
                {
                    this.GetComponent<Animator>().enabled = true;
                    speed = Random.Range(3,5);
                }

                isAggrevated = true;
                GameplayDataHandler.instance.combat_ActiveEnemies.Add(this);
                // The combat check coroutine runs on this enemy, so it stops if this enemy is
                // destroyed.
                StartCoroutine(GameplayDataHandler.instance.Combat_CheckCombat());
                GameplayDataHandler.instance.UpdateUI();
            }
        }
    }

    void Aggrevated()
    {
        if(specialChar == false)
        {
            // Chases only horizontally, keeping its own y, towards the bird's x plus this enemy's
            // random offset.
            Vector2 targetPosition = new Vector2(bird.transform.position.x + randomXSpacing, this.transform.position.y);
            this.transform.position = Vector2.MoveTowards(this.transform.position, targetPosition, speed * Time.deltaTime);

            Vector2 screenPosition = Camera.main.WorldToScreenPoint(this.transform.position);

            // The position is converted to screen space and pushed back to the left or right
            // screen edge, so a chasing enemy never leaves the view; the z passed back is its
            // depth from the camera.
            if (screenPosition.x > Screen.width)
            {
                this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, screenPosition.y, this.transform.position.z - Camera.main.transform.position.z));
            }

            else if (screenPosition.x < 0)
            {
                this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, screenPosition.y, this.transform.position.z - Camera.main.transform.position.z));
            }

            // Faces the bird with an x scale of 1 when the bird is to the right and -1 otherwise.
            if (bird.position.x > this.transform.position.x)
            {
                Vector2 scale = this.transform.localScale;

                if (scale.x != 1)
                {
                    scale.x = 1;
                    this.transform.localScale = scale;
                }
            }

            else
            {
                Vector2 scale = this.transform.localScale;

                if (scale.x != -1)
                {
                    scale.x = -1;
                    this.transform.localScale = scale;
                }
            }
        }

        // Throws only during combat and when the previous throw's lock has been released.
        if (GameplayDataHandler.instance.inCombat == true && canShootProjectile == true)
        {
            StartCoroutine(ProjectileShoot());
        }
    }

    public void AggroStop()
    {
        Destroy(myAggro);
        myAggro = null;
        isAggrevated = false;
        Destroy(this.gameObject);
    }

    IEnumerator ProjectileShoot()
    {
        myAnimator.SetTrigger("Throwing");
        // The lock is set before the first wait so that Aggrevated, which runs every frame, cannot
        // start a second throw.
        canShootProjectile = false;

        float delay = Random.Range(0.35f, 0.6f);
        yield return new WaitForSeconds(delay);

        // ProjectileDelay releases the lock 0.7 seconds after this point, so throws repeat roughly
        // every 1.05 to 1.3 seconds.
        StartCoroutine(ProjectileDelay());

        GameObject instProjectile = Instantiate(projectile, projectileSpawner.transform.position, Quaternion.identity);

        if(this.enemyName.Contains("Redneck"))
        {
            GameplayMusicHandler.instance.enemyHitPlayer.volume = 0.7f;
        }

        else
        {
            GameplayMusicHandler.instance.enemyHitPlayer.volume = 1f;
        }
        
        // Redneck enemies play their throw sound at volume 0.7, all others at 1.
        GameplayMusicHandler.instance.enemyHitPlayer.PlayOneShot(throwSound);

        // Aimed at the bird's position at release: the unit direction times 5 times throwSpeed, so
        // throwSpeed 2 gives 10 units per second.
        instProjectile.GetComponent<Rigidbody2D>().velocity = ((bird.transform.position - instProjectile.gameObject.transform.position).normalized * 5) * throwSpeed;

        instProjectile.GetComponent<GameplayEnemyProjectile>().damage = this.damage;
        instProjectile.GetComponent<SpriteRenderer>().sprite = projectileSprite;

        Vector2 spriteSize = instProjectile.GetComponent<SpriteRenderer>().sprite.bounds.size;
        // The projectile's collider is resized to the assigned sprite and centred, since the
        // sprite differs between enemies.
        instProjectile.GetComponent<BoxCollider2D>().size = spriteSize;
        instProjectile.GetComponent<BoxCollider2D>().offset = new Vector2(0, 0);
    }

    IEnumerator ProjectileDelay()
    {
        yield return new WaitForSeconds(0.7f);
        canShootProjectile = true;
    }

    IEnumerator WaypointSystem()
    {
        yield return new WaitForSeconds(5);
        isTraveling = false;
    }

    void OnCollisionEnter2D(Collision2D collidedObj)
    {
        if(collidedObj.gameObject.tag == "Poop")
        {
            if (enemyName.Contains("Boy"))
            {
                // Enemies whose name contains "Boy" play pain sounds at pitch 2.
                GameplayMusicHandler.instance.enemyHitPlayer.pitch = 2f;
            }

            else
            {
                GameplayMusicHandler.instance.enemyHitPlayer.pitch = 1f;
            }

            GameplayMusicHandler.instance.enemyHitPlayer.PlayOneShot(painSounds[Random.Range(0, painSounds.Length)]);

            // Hits on a dead enemy still play the sound and destroy the poop but change no counts.
            if(dead == false)
            {
                poopRecieved++;

                // Animals count towards "animalpoop" missions and others towards "poop";
                // "level_poop" counts only when that slot's mission level is the current level.
                for(int i = 0; i < 3; i++)
                {
                    if(isAnimal == true)
                    {
                        if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "animalpoop")
                        {
                            DailyMissionHandler.instance.UpdateMission("animalpoop");
                        }
                    }

                    else
                    {
                        if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "poop")
                        {
                            DailyMissionHandler.instance.UpdateMission("poop");
                        }
                    }

                    if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "level_poop" && DailyMissionHandler.instance.currentMissionLevels[i] == DataHandler.selectedLevel.levelName)
                    {
                        DailyMissionHandler.instance.UpdateMission("level_poop");
                    }
                }

                // The hit that reaches the limit aggravates; every later hit during combat adds 20
                // combat XP and takes 25 health.
                if (poopRecieved == poopLimit)
                {
                    GotAttacked();
                }

                if(poopRecieved > poopLimit && GameplayDataHandler.instance.inCombat == true)
                {
                    GameplayDataHandler.instance.combat_recievedXP += 20;
                    SubstractHealth(25);
                }

                // Each hit during active combat also adds 20 XP directly through DataHandler,
                // apart from the combat tally.
                if(GameplayDataHandler.instance.inCombat == true && GameplayDataHandler.instance.preparingToFight == false)
                {
                    DataHandler.instance.AddXP(20);
                }
            }

            // The poop is destroyed here because the poop projectile does not destroy itself when
            // it hits an enemy.
            Destroy(collidedObj.gameObject);
            GameplayDataHandler.instance.UpdateUI();
        }

        if(collidedObj.gameObject.tag == "Player")
        {
            // Only bird IDs 2 and 3 can steal food, once per enemy since hasFood is cleared; this
            // gives 40 health, 5 poop and aggravates the enemy.
            if(DataHandler.selectedBird.birdID == 2 || DataHandler.selectedBird.birdID == 3)
            {
                if(hasFood == true)
                {
                    for(int i = 0; i < 3; i++)
                    {
                        if(PlayerPrefs.GetString("DailyMission_Type_" + i) == "stealfood")
                        {
                            DailyMissionHandler.instance.UpdateMission("stealfood");
                        }
                    }

                    hasFood = false;
                    GameplayDataHandler.instance.AddHealth(40);
                    GameplayDataHandler.instance.AddPoop(5);

                    GotAttacked();
                }
            }
        }
    }
}
