/*
 * Fills one terrain piece on start: it may add one special enemy, places one regular enemy per
 * spawner, and may scatter food. Regular enemy names come from GameplayDataHandler's list for the
 * level. Prefabs load from Resources paths built from the selected level's name, and sound clips
 * and type keys come from DataEnemies. Each regular enemy's height is set so that its collider
 * sits relative to the top of floorCollider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GameplayTerrain : MonoBehaviour {
	#region "Variables"
	[Header("Terrain")]
	public BoxCollider2D floorCollider;
	[Header("Enemies")]
	public Transform[] enemySpawners;
	public Transform[] specialEnemySpawners;
	/// <summary>
	/// Only the exact names Oldman, Car, Fireplace and Barbecue spawn anything; any other name
	/// drawn spawns nothing.
	/// </summary>
	public string[] specialEnemyNames;
	public float[] oldman_XPositions;
	public Transform fireplaceSpawner;
	public Transform barbecueSpawner;
	[Header("Food")]
	public Transform[] foodSpawners;
	public GameObject foodPrefab;
	#endregion
	#region "Monobehaviour"
	void Start () { Initialize(); }
	#endregion
	#region "Initialization Functions"
	public void Initialize()
	{
		// Guards the random index below, which would fail on an empty array.
		if(specialEnemyNames.Length > 0)
		{ SpawnSpecialEnemies(); }
		SpawnEnemies();
		SpawnFood();
	}
	#endregion
	#region "Enemy Functions"
	void SpawnSpecialEnemies()
	{
		int rand = UnityEngine.Random.Range(0,100);
		// Range(0,100) yields 0 to 99, so 11 to 99 pass and a special enemy is tried on 89 of 100
		// starts.
		if(rand > 10)
		{
			int rand2 = UnityEngine.Random.Range(0,specialEnemyNames.Length);
			if(specialEnemyNames[rand2] == "Oldman")
			{
				GameObject prefab = Resources.Load<GameObject>("EnemyPrefabs/Special/Oldman");
				int rand3 = UnityEngine.Random.Range(0,oldman_XPositions.Length);
				GameplayEnemyHandler enemy = Instantiate(prefab,new Vector3(oldman_XPositions[rand3],specialEnemySpawners[0].position.y),Quaternion.identity).GetComponent<GameplayEnemyHandler>();
				// Parenting and then setting localPosition turns oldman_XPositions into offsets
				// within this terrain, replacing the world position used at instantiation.
				enemy.transform.parent = this.gameObject.transform;
				enemy.transform.localPosition = new Vector3(oldman_XPositions[rand3],specialEnemySpawners[0].localPosition.y,0);
				enemy.Initialize("Oldman",DataEnemies.instance.menClips);
				enemy.projectileSprite = Resources.Load<Sprite>("EnemyPrefabs/Special/OldmanProjectile");
			}
			if(specialEnemyNames[rand2] == "Car")
			{
				GameObject prefab = Resources.Load<GameObject>("EnemyPrefabs/Special/Car");
				int rand3 = UnityEngine.Random.Range(0,enemySpawners.Length);
				// Unlike Oldman, the car is not parented and takes a random regular spawner's
				// world position.
				Instantiate(prefab,enemySpawners[rand3].position,Quaternion.identity);
			}
			if(specialEnemyNames[rand2] == "Fireplace")
			{
				GameObject prefab = Resources.Load<GameObject>("EnemyPrefabs/Special/Fireplace");
				Instantiate(prefab,fireplaceSpawner.position,Quaternion.identity);
			}
			if(specialEnemyNames[rand2] == "Barbecue")
			{
				GameObject prefab = Resources.Load<GameObject>("EnemyPrefabs/Special/Barbecue");
				Instantiate(prefab,barbecueSpawner.position,Quaternion.identity);
			}
		}
	}
	void SpawnEnemies()
	{
		if(enemySpawners.Length > 0)
		{
			for(int x = 0; x < enemySpawners.Length; x++)
			{
				GameObject enem = null;
				AudioClip[] clips = null;
				// Select Enemy Prefab To Instantiate
				List<string> enemies = GameplayDataHandler.instance.levelEnemNames;
				// A name is drawn separately for each spawner, so repeats are allowed.
				int rand = UnityEngine.Random.Range(0,enemies.Count);
				// Path has the form EnemyPrefabs/level/name/name, with the name used as both
				// folder and prefab.
				enem = Resources.Load<GameObject>("EnemyPrefabs/" + DataHandler.selectedLevel.levelName + "/" + enemies[rand] + "/" + enemies[rand]);
				GameplayEnemyHandler newEnem = null;
				int offsetX = 0;
				// Select Enemy Clips
				if(enemies[rand].Contains("Chicken") == false && enemies[rand].Contains("Dog") == false  && enemies[rand].Contains("Cat") == false)
				{
					if(enemies[rand].Contains("Woman"))
					{ clips = DataEnemies.instance.womenClips; }
					else
					{ clips = DataEnemies.instance.menClips; }
				}
				else
				{
					if(enemies[rand].Contains("Chicken"))
					{ clips = DataEnemies.instance.chickenClips; }
					if(enemies[rand].Contains("Dog"))
					{ clips = DataEnemies.instance.dogClips; }
					if(enemies[rand].Contains("Cat"))
					{ clips = DataEnemies.instance.catClips; }
				}
				// The integer overload gives -3 to 2, shifting the spawn up to 3 units left or 2
				// right.
				offsetX = UnityEngine.Random.Range(-3,3);
				newEnem = Instantiate(enem,new Vector3(enemySpawners[x].position.x + offsetX,enemySpawners[x].position.y),Quaternion.identity).GetComponent<GameplayEnemyHandler>();
				BoxCollider2D newEnemCollider = newEnem.GetComponent<BoxCollider2D>();
				// The base height is the floor centre plus half the floor height plus half the
				// enemy height. For example, floor y 0, floor height 2 and enemy extents 0.5 give
				// 1.5. Boy adds 1.25 to reach 2.75, and Car subtracts 0.5 to reach 1.0.
				if(enemies[rand].Contains("Boy") || enemies[rand].Contains("Car"))
				{
					if(enemies[rand].Contains("Boy"))
					{ newEnem.gameObject.transform.position = new Vector3(newEnem.gameObject.transform.position.x,floorCollider.gameObject.transform.position.y + ((floorCollider.bounds.size.y / 2) + newEnemCollider.bounds.extents.y) + 1.25f); }
					else
					{ newEnem.gameObject.transform.position = new Vector3(newEnem.gameObject.transform.position.x,floorCollider.gameObject.transform.position.y + ((floorCollider.bounds.size.y / 2) + newEnemCollider.bounds.extents.y) - 0.5f); }
				}
				else
				{ newEnem.gameObject.transform.position = new Vector3(newEnem.gameObject.transform.position.x,floorCollider.gameObject.transform.position.y + ((floorCollider.bounds.size.y / 2) + newEnemCollider.bounds.extents.y)); }
				// The type key is level name, underscore, enemy name. Only the first match
				// initializes the enemy, and with no match Initialize is not called.
				for(int y = 0; y < DataEnemies.instance.enemyTypes.Length; y++)
				{
					if(DataEnemies.instance.enemyTypes[y] == DataHandler.selectedLevel.levelName + "_" + enemies[rand])
					{
						newEnem.Initialize(DataEnemies.instance.enemyTypes[y],clips);
						break;
					}
				}
			}
		}
	}
	void SpawnFood()
	{
		// One roll covers the whole call. Above 35 (64 in 100), every food spawner gets food, all
		// of one type and all with the same integer offset from -10 to 9.
		int rand = UnityEngine.Random.Range(0,100);
		int rand2 = UnityEngine.Random.Range(0,100);
		float offsetX = UnityEngine.Random.Range(-10,10);
		if(rand > 35)
		{
			for(int x = 0; x < foodSpawners.Length; x++)
			{
				GameObject food = Instantiate(foodPrefab,new Vector3(foodSpawners[x].position.x + offsetX,foodSpawners[x].position.y),Quaternion.identity);
				string type = string.Empty;
				if(rand2 > 35)
				{ type = "Food_Normal"; }
				else
				{ type = "Food_Poisoned"; }
				// The sprite is drawn at random from the Resources folder for the chosen type, and
				// the object's tag is set to that type name.
				Sprite[] loadedSprites = Resources.LoadAll<Sprite>("Food/" + type);
				int rand3 = UnityEngine.Random.Range(0,loadedSprites.Length);
				food.GetComponent<SpriteRenderer>().sprite = loadedSprites[rand3];
				food.tag = type;
			}
		}
	}
	#endregion
}
