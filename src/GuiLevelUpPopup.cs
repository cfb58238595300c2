using UnityEngine;

/// <summary>
/// Popup celebrating a level-up: shows the new level; a click claims the reward (full health and
/// mana) and closes it, so its worker can show the next popup.
/// </summary>
public class GuiLevelUpPopup : GuiPopupBase {

	public UILabel mLevel;

	// Shown before Player.LevelUp raises the level, so the label follows it each frame.
	void Update() {
		mLevel.text = GUILoca.Text("Stufe") + " " + GameManager.Instance().Player.level;
	}

	void OnClick() {
		Debug.Log("Level up reward claimed");
		GameManager.Instance().Player.LevelUpReward();
		ClosePopup();
	}
}
