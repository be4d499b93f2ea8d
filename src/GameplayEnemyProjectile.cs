/*
 * Damages the player by the damage value its thrower assigned and is destroyed on hitting the
 * player or the ground.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayEnemyProjectile : MonoBehaviour
{
    public int damage;

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            GameplayDataHandler.instance.SubstractHealth(damage);

            Destroy(this.gameObject);
        }

        if(col.gameObject.tag == "Ground")
        {
            Destroy(this.gameObject);
        }
    }
}
