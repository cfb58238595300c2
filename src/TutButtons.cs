using UnityEngine;

/// <summary>
/// Tutorial button a SequentialEvent can click.
/// </summary>
public class TutButtons : MonoBehaviour {

	public void ClickMe() {
		// TODO(issue 9): do the button's tutorial step.
	}
}
