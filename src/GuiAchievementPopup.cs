using UnityEngine;

/// <summary>
/// Popup announcing a reached achievement; a click on it closes it.
/// </summary>
public class GuiAchievementPopup : GuiPopupBase {

	public UILabel mTitle;
	public UILabel mDescription;
	public UILabel mReward;

	/// <summary>
	/// Shows the achievement at index pAchievement of AchievementManager.achievements.
	/// </summary>
	public void SetAchievement(int pAchievement) {
		Debug.Log("Achievement popup for " + pAchievement);
		Achievement tAchievement = AchievementManager.Instance().achievements[pAchievement];
		mTitle.text = GUILoca.Text(tAchievement.title.ToString());
		mDescription.text = GUILoca.Text(tAchievement.descr.ToString());
		// An achievement without a reward leaves the reward line empty.
		mReward.text = tAchievement.giveXP + tAchievement.giveGold + tAchievement.giveDiamond == 0 ? "" :
			string.Format(GUILoca.Text("AchievementReward"), tAchievement.giveXP, tAchievement.giveGold, tAchievement.giveDiamond);
	}

	void OnClick() {
		ClosePopup();
	}
}
