/*
 * Shows a level's image on a list button and, when pressed, sends the main menu the name of the
 * levelList entry at levelID.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelListItem : MonoBehaviour {
	#region "Variables"
	public int levelID;
	public Sprite levelImage;
	#endregion
	#region "Monobehaviour"
	void Start ()
	{
		gameObject.GetComponentsInChildren<Image>()[1].sprite = levelImage;
	}
	#endregion
	#region "Button Functions"
	public void LevelPressed()
	{
		MainMenuHandler.instance.Map_SelectedLevel(DataLevels.instance.levelList[levelID].levelName);
	}
	#endregion
}
