using UnityEngine;

/// <summary>
/// Base of the popups PopupEventWorker shows one at a time.
/// </summary>
public class GuiPopupBase : MonoBehaviour {
	// TODO(issue 10): close the popup and clear PopupWorkerBase.showing so the next event shows.
}
