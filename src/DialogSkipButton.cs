using UnityEngine;

/// <summary>
/// Marks the button that skips dialog text (SEventButton asks SpokenTextChecker first). It has no
/// behaviour of its own.
/// </summary>
public class DialogSkipButton : MonoBehaviour {
}
