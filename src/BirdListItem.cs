/*
 * Shows a bird's image on a list button, disables the button when its lock text is exactly
 * "Locked", and on press reports the bird's ID only from the nest menu.
 */
using UnityEngine;
using UnityEngine.UI;
public class BirdListItem : MonoBehaviour {
	#region "Variables"
	public int birdID;
	public Sprite birdImage;
	public string isUnlocked;
	public string menu;
	#endregion
	#region "Monobehaviour"
	void Start ()
	{
		// Takes the second Image found, because GetComponentsInChildren also returns Images on
		// this object itself.
		gameObject.GetComponentsInChildren<Image>()[1].sprite = birdImage;
		if(isUnlocked == "Locked")
		{ gameObject.GetComponent<Button>().interactable = false; }
		else
		{ gameObject.GetComponent<Button>().interactable = true; }
	}
	#endregion
	#region "Button Functions"
	public void BirdPressed()
	{
		if(menu == "NestMenu")
		{ MainMenuHandler.instance.Nest_SelectedBird(birdID); }
	}
	#endregion
}
