/*
 * Builds the level's ground. Start creates the selected level's middle piece and caches its left
 * and right prefabs. SpawnTerrain then adds a piece on the requested side. Awake publishes the
 * static instance before Start runs. Each side's spawner transform works as a cursor that moves
 * 182 units outward per piece.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class GameplayTerrainSpawner : MonoBehaviour {
	#region "Variables"
	GameObject terrain_Left;
	GameObject terrain_Right;
	public Transform terrainSpawner_Left;
	public Transform terrainSpawner_Right;
	// Singleton
	public static GameplayTerrainSpawner instance;
	#endregion
	#region "Monobehaviour"
	void Start () { Initialize(); }
	void Awake () { instance = this; }
	#endregion
	#region "Initialization Functions"
	void Initialize()
	{
		GameObject terrainMiddle = (Resources.Load("LevelPrefabs/" + DataHandler.selectedLevel.levelName + "_Middle") as GameObject);
		terrain_Left = (Resources.Load("LevelPrefabs/" + DataHandler.selectedLevel.levelName + "_Left") as GameObject);
		terrain_Right = (Resources.Load("LevelPrefabs/" + DataHandler.selectedLevel.levelName + "_Right") as GameObject);
		// Beach levels sit 13.5 units lower, so both cursors drop by the same amount to keep later
		// pieces level with the middle.
		if(DataHandler.selectedLevel.levelName.Contains("Beach"))
		{
			Instantiate(terrainMiddle,new Vector3(0,-13.5f,0),Quaternion.identity);
			terrainSpawner_Left.transform.Translate(new Vector3(0,-13.5f,0));
			terrainSpawner_Right.transform.Translate(new Vector3(0,-13.5f,0));
		}
		else
		{ Instantiate(terrainMiddle,new Vector3(0,0,0),Quaternion.identity); }
	}
	/// <summary>
	/// A value of 1 extends left and 2 extends right, and any other value does nothing. The cursor
	/// moves before instantiating, so the first left piece lands 182 units left of the starting
	/// point, at (-182,-13.5) on Beach.
	/// </summary>
	public void SpawnTerrain(int selectedTerrain)
	{
		// Left
		if(selectedTerrain == 1)
		{
			terrainSpawner_Left.transform.Translate(new Vector3(-182,0,0));
			Instantiate(terrain_Left, terrainSpawner_Left.transform.position, terrainSpawner_Left.transform.rotation);
		}
		// Right
		if(selectedTerrain == 2)
		{
			terrainSpawner_Right.transform.Translate(new Vector3(182,0,0));
			Instantiate(terrain_Right, terrainSpawner_Right.transform.position, terrainSpawner_Right.transform.rotation);
		}
	}
	#endregion
}
