/*
 * Runs the debug action picked by debugEvent when the button gets OnClick. The actions step a
 * Dungeon encounter, start a Combat fight, show the Player inventory, save a language or load the
 * DungeonWorkshop scene. DoNothing has no case, so a button set to it does nothing.
 */
using UnityEngine;

public class DebugButtons : MonoBehaviour {
	public enum DebugEvent
	{
		DoDungeonEncounter,
		DoCombat,
		ShowPlayerInventory,
		PickLanguage,
        DoNothing,
        LoadDungeonWorkshop
	}
	
	public GameObject otherButton;
	public DebugEvent debugEvent;
	public GameObject affectedObject;
	
	void OnClick()
	{
		switch(debugEvent)
		{
		case DebugEvent.DoDungeonEncounter:
			affectedObject.GetComponent<Dungeon>().DoNextEncounter(true);
			otherButton.SetActive(true);
			gameObject.SetActive(false);
			break;
		case DebugEvent.DoCombat:
			affectedObject.GetComponent<Combat>().Fight();
			gameObject.SetActive(false);
			break;
		
		case DebugEvent.ShowPlayerInventory:
			affectedObject.GetComponent<Player>().ShowInventory();
			break;
		
		
		case DebugEvent.PickLanguage:
			// The language name is the text of the button's child label, stored under the current
			// profile's key.
			PlayerPrefs.SetString("Profile" + GameManager.profile + "Language", GetComponentInChildren<UILabel>().text);
			Debug.Log("Setting active language to " + GetComponentInChildren<UILabel>().text);
			break;
        case DebugEvent.LoadDungeonWorkshop:
            Application.LoadLevel("DungeonWorkshop");
            break;
		}
	} 
}
