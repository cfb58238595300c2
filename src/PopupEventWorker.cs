/*
 * Each frame, while nothing is showing and the GameManager's popupEventList is not empty, opens a
 * popup for the first entry and sets showing. This component does not remove the entry, so only
 * the showing flag holds back further popups from here.
 */
using UnityEngine;

public class PopupEventWorker : PopupWorkerBase {

	public GuiAchievementPopup prefAchievement;
	public GuiLevelUpPopup prefLevelUp;
	public GuiSoundManager sound;
	
	public GuiPopupBase currentPopup;

	// Use this for initialization
	void Start () {
		showing = false;
		manager = GameObject.Find("GameManager").GetComponent<GameManager>();
		sound = GameObject.Find("GuiSoundManager").GetComponent<GuiSoundManager>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!showing && manager.popupEventList.Count != 0)
		{
			// Zero and positive values open the achievement popup with a sound; only negative
			// values open the level-up popup.
			if(manager.popupEventList[0].GetValue() >= 0)
			{
				currentPopup = prefAchievement;

				((GuiAchievementPopup)currentPopup).SetAchievement(manager.popupEventList[0].GetValue());

				sound.PlaySound(GuiList.GUISound.achievement);
			}
			else
			{
				Debug.Log("Now the Level Up should be celebrated!");
				currentPopup = prefLevelUp;
			}
			currentPopup.gameObject.SetActive(true);
			showing = true;
		}
	}
}
