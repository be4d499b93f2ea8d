/*
 * Moves a car enemy sideways by picking a far target 1000 units to one side, re-choosing it every
 * 4 seconds. Poop hits give XP, and the hit that reaches poopLimit stops the car and spawns a man
 * enemy from Resources that is aggravated at once and joins combat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameplayCarEnemyHandler : MonoBehaviour
{
    [Header("Main varibles")]
    public Transform lawyerSpawner;

    public int poopLimit;
    private int poopRecieved;

    /// <summary>
    /// Target point for Vector2.MoveTowards; it sits 1000 units away, so the car never reaches it
    /// before WaypointSystem asks for a new one.
    /// </summary>
    Vector2 direction;
    private bool isTraveling;

    private bool canTravel = true;
    /// <summary>
    /// Units per second; Movement runs in FixedUpdate, where Time.deltaTime is the fixed step.
    /// </summary>
    private float speed = 3;

    void FixedUpdate()
    {
        if(canTravel == true)
        {
            Movement();
        }
    }

    void Movement()
    {
        if(isTraveling == true)
        {
            this.transform.position = Vector2.MoveTowards(new Vector2(this.transform.position.x, this.transform.position.y), direction, speed * Time.deltaTime);
        }

        if(isTraveling == false)
        {
            // Setting isTraveling first makes this block run once per 4-second period, since the
            // coroutine is the only thing that clears it.
            isTraveling = true;
            float rand = Random.Range(0, 100);

            if(rand > 0)
            {
                direction = new Vector2(this.transform.position.x - 1000, this.transform.position.y);
                Vector3 scale = this.transform.localScale;

                // The x scale flips the sprite to face the travel direction: -1 when heading left,
                // 1 when heading right.
                if(scale.x != -1)
                {
                    scale.x = -1;
                    this.transform.localScale = scale;
                }
            }
            
            else
            {
                direction = new Vector2(this.transform.position.x + 1000, this.transform.position.y);
                Vector3 scale = this.transform.localScale;

                if(scale.x != 1)
                {
                    scale.x = 1;
                    this.transform.localScale = scale;
                }
            }

            StartCoroutine(WaypointSystem());
        }
    }

    IEnumerator WaypointSystem()
    {
        yield return new WaitForSeconds(4);
        isTraveling = false;
    }

    void OnCollisionEnter2D(Collision2D collidedObj)
    {
        if(collidedObj.gameObject.tag == "Poop")
        {
            // Every poop hit gives 15 XP, including hits after the limit.
            DataHandler.instance.AddXP(15);
            poopRecieved++;

            // Equality makes the spawn happen once; later hits do not reach this block again.
            if(poopRecieved == poopLimit)
            {
                this.canTravel = false;
                this.GetComponent<Animator>().enabled = false;

                GameObject manPrefab = Resources.Load<GameObject>("EnemyPrefabs/City/Man/Man");

                GameplayEnemyHandler man = Instantiate(manPrefab, lawyerSpawner.position, Quaternion.identity).GetComponent<GameplayEnemyHandler>();

                // The offset is the prefab collider's bounds centre moved down by its half-height,
                // and it is subtracted from the car's position to place the man.
                Vector3 spawnOffset = manPrefab.GetComponent<BoxCollider2D>().bounds.center + new Vector3(0, -manPrefab.GetComponent<BoxCollider2D>().bounds.extents.y, 0);
                man.transform.position = this.transform.position - spawnOffset;

                // Initialize sets the enemy's name and pain sounds, and the projectile sprite is
                // then set explicitly from the City man folder.
                man.Initialize("City_Man", DataEnemies.instance.menClips);
                man.projectileSprite = Resources.Load<Sprite>("EnemyPrefabs/City/Man/ManProjectile");

                // Calling GotAttacked right away puts the new man into the aggravated, in-combat
                // state rather than letting it wander.
                man.GotAttacked();
            }
        }
    }
}
