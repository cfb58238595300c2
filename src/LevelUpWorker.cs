/*
 * ShowPopup raises the shared showing flag and activates the level-up popup; Start clears the
 * flag.
 */
using UnityEngine;

public class LevelUpWorker : PopupWorkerBase {

	public GuiLevelUpPopup popup;

	// Use this for initialization
	void Start () {
		showing = false;
		manager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	public void ShowPopup()
	{
		showing = true;
		popup.gameObject.SetActive(true);
	}
}
