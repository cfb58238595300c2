using UnityEngine;

/// <summary>
/// Marks the button that skips dialog text (SEventButton asks SpokenTextChecker first).
/// </summary>
public class DialogSkipButton : MonoBehaviour {
	// TODO(issue 9): the skip button's own behaviour, if any.
}
