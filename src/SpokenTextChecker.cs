using UnityEngine;

/// <summary>
/// On the GameManager object: lets the skip button finish a dialog line still being shown.
/// </summary>
public class SpokenTextChecker : MonoBehaviour {

	/// <summary>
	/// True when a line was still being shown and is now skipped to its end; false lets the dialog go on.
	/// </summary>
	public bool TrySkip() {
		bool rSkipped = false;
		foreach (SpokenText tText in SpokenText.Shown) {
			if (tText != null && tText.Speaking) {
				Debug.Log("Skipping to the end of " + tText.textNode);
				tText.Complete();
				rSkipped = true;
			}
		}
		return rSkipped;
	}
}
