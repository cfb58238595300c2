using UnityEngine;

/// <summary>
/// On the tutorial's root: gives its parts the game manager and handles the player's death in it.
/// </summary>
public class TutorialUpdates : MonoBehaviour {

	public GameManager manager;

	void Awake() {
		if (manager == null)
			manager = GameManager.Instance();
	}

	/// <summary>
	/// True when the tutorial handles the player's death itself: while it runs, the player gets up
	/// again with full hit points before the same fight instead of seeing the death screen.
	/// </summary>
	public bool CheckTutDeath() {
		if (!gameObject.activeInHierarchy)
			return false;
		Debug.Log("The tutorial takes over the player's death");
		manager.Player.HPNow = manager.Player.GetMaxHP();
		manager.ShowPreFightMenu();
		return true;
	}
}
