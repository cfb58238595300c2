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
	/// True when the tutorial handles the player's death itself: while it runs, a death ends in its
	/// own steps instead of the death screen.
	/// </summary>
	public bool CheckTutDeath() {
		// TODO(issue 9): the tutorial's own death handling.
		return false;
	}
}
