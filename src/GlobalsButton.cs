/*
 * When clicked, stores conditionValue under the condition name in the GameManager's globals,
 * either updating the entry or adding one.
 */
using UnityEngine;

//for NPCs and other frequent interactables
public class GlobalsButton : MonoBehaviour 
{
	public GameManager manager;
	public string condition;
	public string conditionValue;
	
	// Use this for initialization
	void Start () 
	{
		// Falls back to the scene object named GameManager when none was assigned.
		if(manager == null)
			manager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
	void OnClick()
	{
		// The HasGlobal check keeps CreateNewGlobal, which appends without a name check, from
		// adding a duplicate.
		if (manager.Globals.HasGlobal(condition))
		{
		manager.Globals.SetGlobal(condition, conditionValue);
		Debug.Log(condition + " exists. Setting value");
		}
		else 
		{
		manager.Globals.CreateNewGlobal(condition, conditionValue);
		Debug.Log(condition + " noexistant. Creating new global");
		}
	}
	

}
