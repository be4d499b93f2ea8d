/*
 * Spawns a stationary group of enemies, one per spawn point, and turns them hostile once the group
 * has been hit by enough poop. Each enemy is drawn at random from GameplayDataHandler's
 * humanEnemNames and loaded from Resources by level and name. It is then initialised with voice
 * clips and frozen with zero speed, no animation and its idle sprite. Poop collisions count toward
 * poopLimit; reaching it detaches every enemy from the group and calls GotAttacked on each.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameplayGroupEnemyHandler : MonoBehaviour {

    [Header("Main variables")]
    public int poopLimit;
    public int poopRecieved;
    public Transform[] spawnPoints;
    public List<GameplayEnemyHandler> myEnems;

    private void Start() {
        Initialize();
    }

    private void Initialize() {
        
        List<string> enemNames = GameplayDataHandler.instance.humanEnemNames;
        AudioClip[] clips = null;

        for (int i = 0; i < spawnPoints.Length; i++) {

            // The integer overload picks any index of the list, which must not be empty; the same
            // name can be picked for several spawn points.
            int random = Random.Range(0, enemNames.Count);
            GameObject template = Resources.Load<GameObject>("EnemyPrefabs/" + DataHandler.selectedLevel.levelName + "/" + enemNames[random] + "/" + enemNames[random]);
            GameObject obj = Instantiate(template, spawnPoints[i].position, Quaternion.identity);
            GameplayEnemyHandler enemy = obj.GetComponent<GameplayEnemyHandler>();

            // Voice clips are chosen by name: "Woman" selects women's clips and other human names
            // get men's clips, while Chicken, Dog and Cat names get their own sets.
            if (!enemNames[random].Contains("Chicken") && !enemNames[random].Contains("Dog") && !enemNames[random].Contains("Cat")) {
                if (enemNames[random].Contains("Woman"))
                    clips = DataEnemies.instance.womenClips;
                else
                    clips = DataEnemies.instance.menClips;
            } else {
                if (enemNames[random].Contains("Chicken"))
                    clips = DataEnemies.instance.chickenClips;
                if (enemNames[random].Contains("Dog"))
                    clips = DataEnemies.instance.dogClips;
                if (enemNames[random].Contains("Cat"))
                    clips = DataEnemies.instance.catClips;
            }

            // The offset is the template collider's centre moved down by half its height, which is
            // its bottom centre. Subtracting it from the spawn point places the collider's base on
            // that point.
            Vector3 offsetV3 = template.GetComponent<BoxCollider2D>().bounds.center + new Vector3(0, -template.GetComponent<BoxCollider2D>().bounds.extents.y, 0);
            obj.transform.position = (spawnPoints[i].position) - offsetV3;
            enemy.Initialize(enemNames[random], clips);

            // Set after Initialize, these keep the enemy still and unanimated until the group is
            // aggravated.
            enemy.speed = 0;
            enemy.fromGroup = true;
            enemy.myGroup = this;
            enemy.gameObject.GetComponent<Animator>().enabled = false;
            obj.GetComponent<SpriteRenderer>().sprite = enemy.idleSprite;

            myEnems.Add(enemy);
        }
    }

    public void AggrevateChildren() {
        for (int i = 0; i < myEnems.Count; i++) {
            // myGroup is cleared before GotAttacked runs, so each enemy is detached from the group
            // first.
            myEnems[i].myGroup = null;
            myEnems[i].GotAttacked();
        }
    }

    private void OnCollisionEnter2D(Collision2D collidedObj) {
        // The strict less-than test stops counting at the limit, so the group is aggravated only
        // once. For example, with poopLimit 3, the third poop triggers it.
        if (poopRecieved < poopLimit && collidedObj.gameObject.tag == "Poop") {
            poopRecieved += 1;
            if (poopRecieved == poopLimit)
                AggrevateChildren();
        }
    }
}
