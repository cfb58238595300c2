using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The achievements screen: one entry per achievement of the AchievementManager, in title order,
/// with its title, description and progress; the entries are made from mEntry on first show.
/// </summary>
public class UIAchievementList : MonoBehaviour {

	public GameObject mEntry;

	void OnEnable() {
		AchievementManager tManager = AchievementManager.Instance();
		List<Achievement> tList = tManager.GetSortedList();
		tList.Sort();
		foreach (Achievement tAchievement in tList) {
			Transform tEntry = transform.Find(tAchievement.id);
			if (tEntry == null) {
				tEntry = NGUITools.AddChild(gameObject, mEntry).transform;
				tEntry.name = tAchievement.id;
				tEntry.gameObject.SetActive(true);
			}
			// No progress key yet reads as 0; a granted achievement counts as complete.
			int tProgress = Mathf.Clamp(tManager.GetAchievementProgress(tAchievement.id), 0, tAchievement.maxValue);
			if (tManager.HasPlayerAchieved(tAchievement.id))
				tProgress = tAchievement.maxValue;
			tEntry.Find("Title").GetComponent<UILabel>().text = GUILoca.Text(tAchievement.title.ToString());
			tEntry.Find("Description").GetComponent<UILabel>().text = GUILoca.Text(tAchievement.descr.ToString());
			tEntry.Find("Progress").GetComponent<UILabel>().text = tProgress + " / " + tAchievement.maxValue;
		}
	}
}
