using UnityEngine;

/// <summary>
/// Tutorial button a SequentialEvent can click.
/// </summary>
public class TutButtons : MonoBehaviour {

	/// <summary>
	/// The skip button: the tutorial counts as skipped and the game goes on to the race choice.
	/// </summary>
	public void ClickMe() {
		GameManager tManager = GameManager.Instance();
		Debug.Log("Tutorial skipped");
		tManager.tutSkipped = true;
		tManager.ManagerPreStart();
	}

	void OnClick() {
		ClickMe();
	}
}
