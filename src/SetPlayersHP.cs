/*
 * When enabled, sets the player's current HP to toHP through the GameManager from the root's
 * TutorialUpdates.
 */
using UnityEngine;

public class SetPlayersHP : MonoBehaviour 
{
	public int toHP;
	
	void OnEnable()
	{
		GameManager manager = transform.root.GetComponent<TutorialUpdates>().manager;
		manager.Player.HPNow = toHP;
	}
}
