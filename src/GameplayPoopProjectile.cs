/*
 * Handles a dropped poop hitting something: it destroys itself unless it hit an enemy or the
 * player, and plays a splash sound and effect unless it hit the player or another poop.
 */
using UnityEngine;

public class GameplayPoopProjectile : MonoBehaviour
{
    public GameObject poopSplash_Object;

    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag != "Enemy" && col.gameObject.tag != "Player")
        {
            Destroy(this.gameObject);
        }

        if(col.gameObject.tag != "Player" && col.gameObject.tag != "Poop")
        {
            GameplayDataHandler.instance.audio_PoopSplashSource.Play();

            GameObject poopSplash = GameObject.Instantiate(poopSplash_Object, this.transform.position, Quaternion.identity);
            // The splash object removes itself after 0.7 seconds.
            Destroy(poopSplash, 0.7f);
        }
    }
}
