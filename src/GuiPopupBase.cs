using UnityEngine;

/// <summary>
/// Base of the popups a PopupWorkerBase above them shows one at a time.
/// </summary>
public class GuiPopupBase : MonoBehaviour {

	/// <summary>
	/// Hides the popup and frees its worker. Under the PopupEventWorker this also removes the shown
	/// event, the first of GameManager.popupEventList, so the next one shows.
	/// </summary>
	public void ClosePopup() {
		Debug.Log("Closing popup " + name);
		gameObject.SetActive(false);
		PopupWorkerBase tWorker = NGUITools.FindInParents<PopupWorkerBase>(gameObject);
		// The list is empty when a return to the city cleared it while the popup was up.
		if (tWorker is PopupEventWorker && tWorker.manager.popupEventList.Count > 0)
			tWorker.manager.popupEventList.RemoveAt(0);
		tWorker.showing = false;
	}
}
