using UnityEngine;

/// <summary>
/// Popup announcing a reached achievement.
/// </summary>
public class GuiAchievementPopup : GuiPopupBase {

	public void SetAchievement(int pAchievement) {
		Debug.Log("Achievement popup for " + pAchievement);
		// TODO(issue 10): show the achievement's title, description and reward.
	}
}
