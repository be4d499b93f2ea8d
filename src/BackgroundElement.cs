/*
 * Drives a decorative background object in one of two modes chosen by its type string: "rotating"
 * spins in place, and any other value keeps crossing the screen horizontally past the player. A
 * crossing object is placed 50 units to one side of the player and moves toward a point 1000 units
 * the other way. A coroutine later lets it be placed again once it is far enough from the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundElement : MonoBehaviour
{
    Transform playerPos;

    float rotationSpeed;
    public string type;
    bool rotating, isTraveling;
    Vector2 direction;
    float speed;

    private void Start()
    {
        if (type == "rotating")
        {
            rotating = true;
            // The float overload is used, so the spin can be any rate from 12.5 to 30 degrees per
            // second.
            rotationSpeed = Random.Range(12.5f, 30.0f);
        }
        else
        {
            playerPos = GameplayBirdHandler.instance.transform;
            // The integer overload is used, so speed is a whole number from 5 to 9 units per
            // second.
            speed = Random.Range(5, 10);
        }
    }

    private void Update()
    {
        if (rotating)
        {
            transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
        }
        else
        {
            if (isTraveling)
                transform.position = Vector2.MoveTowards(new Vector2(transform.position.x, transform.position.y), direction, speed * Time.deltaTime);
            // isTraveling is false only at start and after WaypointSystem releases it, so a new
            // crossing is set up once per release.
            if (!isTraveling)
                ChangeDirection();
        }
    }

    void ChangeDirection()
    {
        isTraveling = true;
        // The integer overload gives 0 to 99. Values 51 to 99 start on the player's right and fly
        // left with a mirrored sprite; the rest start on the left and fly right.
        float rand = Random.Range(0, 100);
        if (rand > 50) {
            transform.position = new Vector2(playerPos.position.x + 50, transform.position.y);
            direction = new Vector2(transform.position.x - 1000, transform.position.y);
            Vector3 tempScale = transform.localScale;
            if (tempScale.x != -1) {
                tempScale.x = -1;
                transform.localScale = tempScale;
            }
        } else {
            transform.position = new Vector2(playerPos.position.x - 50, transform.position.y);
            direction = new Vector2(transform.position.x + 1000, transform.position.y);
            Vector3 tempScale = transform.localScale;
            if (tempScale.x != 1) {
                tempScale.x = 1;
                transform.localScale = tempScale;
            }
        }
        StartCoroutine(WaypointSystem());
    }

    IEnumerator WaypointSystem()
    {
        // Waits 13 to 19 whole seconds. If the object is still within 25 units of the player, it
        // keeps travelling and checks again after another wait.
        yield return new WaitForSeconds(Random.Range(13, 20));
        if (Vector2.Distance(playerPos.position, transform.position) > 25)
        {
            isTraveling = false;
        } else {
            StartCoroutine(WaypointSystem());
        }
    }
}
