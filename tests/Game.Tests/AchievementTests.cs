using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	static AchievementManager Achievements { get { return AchievementManager.Instance(); } }
	static GameManager Manager { get { return GameManager.Instance(); } }

	static void Queue(int pValue)
	{
		PopupEvent tEvent = new PopupEvent();
		tEvent.Init(pValue);
		Manager.popupEventList.Add(tEvent);
	}

	[Fact]
	public void IncrementFollowsItsRulesAndGrantsWithOnePopup()
	{
		Boot();
		AchievementManager m = Achievements;
		int tCount = m.CountAchievements();
		Assert.Equal(1, m.IncrementAchievement("Moskito", 5));
		Assert.Equal(8, m.IncrementAchievement("Moskito", 1, 8));
		Assert.False(m.IsAchievementAchieved("Moskito"));
		Assert.Empty(Manager.popupEventList);

		Assert.Equal(10, m.IncrementAchievement("Moskito", 2));
		Assert.True(m.HasPlayerAchieved("Moskito"));
		Assert.Equal(tCount + 1, m.CountAchievements());
		m.IncrementAchievement("Moskito");
		Assert.Single(Manager.popupEventList);
		Assert.Equal(m.GetAchievementNumber("Moskito"), Manager.popupEventList[0].GetValue());

		// A fixed value below maxValue clears the in-memory flag only; the grant stays.
		Assert.Equal(3, m.IncrementAchievement("Moskito", 1, 3));
		Assert.Equal(tCount, m.CountAchievements());
		Assert.True(m.HasPlayerAchieved("Moskito"));
	}

	[Fact]
	public void PopupsShowOneAfterTheOther()
	{
		Boot();
		SkilltreeAchievements sk = SkilltreeAchievements.Instance;
		Achievements.UpdateAchievementProgress("Fountains", 4);
		Achievements.UpdateAchievementProgress("Treasures", 4);
		sk.FoundFountains++;
		sk.FoundTreasures++;
		Driver.Advance(0.1f);
		string tScreen = NGUIDriver.Render();
		Assert.Contains("# Popups/AchievementPopup", tScreen);
		Assert.Contains("\"Spring seeker\"", tScreen);
		Assert.Contains("\"Find 5 fountains.\"", tScreen);
		Assert.Contains("\"Reward: 50 XP, 50 gold, 0 diamonds\"", tScreen);
		Assert.DoesNotContain("Treasure hunter", tScreen);

		Click("Popups/AchievementPopup");
		tScreen = NGUIDriver.Render();
		Assert.Contains("\"Treasure hunter\"", tScreen);
		Assert.DoesNotContain("Spring seeker", tScreen);

		Queue(-2);
		Click("Popups/AchievementPopup");
		Assert.Contains("# Popups/LevelUpPopup", NGUIDriver.Render());
		Assert.DoesNotContain("AchievementPopup", NGUIDriver.Render());
		Driver.Find("Popups/LevelUpPopup").GetComponent<GuiPopupBase>().ClosePopup();
		Driver.Advance(0.1f);
		Assert.Empty(Manager.popupEventList);
		Assert.DoesNotContain("# Popups", NGUIDriver.Render());
	}

	[Fact]
	public void ClosingFreesTheRightWorkerEvenWhenTheListWasCleared()
	{
		Boot();
		Queue(Achievements.GetAchievementNumber("Logins"));
		Queue(Achievements.GetAchievementNumber("Wins"));
		Driver.Advance(0.1f);
		// A return to the city clears the pending events while the popup is up.
		Manager.popupEventList.Clear();
		Click("Popups/AchievementPopup");
		Assert.False(Driver.Find("Popups").GetComponent<PopupEventWorker>().showing);

		// A level-up popup of the LevelUpWorker is no event of the list.
		LevelUpWorker tWorker = Make<LevelUpWorker>("PostFightTest");
		GuiLevelUpPopup tPopup = Make<GuiLevelUpPopup>("LevelUp");
		tPopup.transform.parent = tWorker.transform;
		tWorker.popup = tPopup;
		Driver.Advance(0.1f);
		Queue(-2);
		tWorker.ShowPopup();
		tPopup.ClosePopup();
		Assert.False(tWorker.showing);
		Assert.Single(Manager.popupEventList);
	}

	[Fact]
	public void CountersAreKeptPerProfileAndClearedByAReset()
	{
		Boot();
		SkilltreeAchievements sk = SkilltreeAchievements.Instance;
		Achievements.SaveAchievements();
		sk.Wins++;
		sk.Wins++;
		sk.IncrWins();
		sk.BrownieKills++;
		sk.IncLearnedSkills(3);
		sk.IncLogins();
		Assert.Equal(2, sk.Wins);
		Assert.Equal(1, Achievements.GetAchievementProgress("Wins"));
		Assert.Equal(1, sk.BrownieKills);
		Assert.Equal(3, Achievements.GetAchievementProgress("LearnedSkills"));
		Assert.False(sk.Dungeon1Win);
		sk.Dungeon1Win = true;
		Assert.True(Achievements.HasPlayerAchieved("Dungeon1Win"));
		Assert.Single(Manager.popupEventList);

		GameManager.profile = 2;
		Assert.Equal(0, sk.Wins);
		Assert.Equal(0, sk.BrownieKills);
		Assert.False(sk.Dungeon1Win);

		GameManager.profile = 1;
		Manager.ResetProfile();
		Assert.Equal(0, sk.Wins);
		Assert.Equal(0, sk.BrownieKills);
		Assert.False(Achievements.HasPlayerAchieved("Dungeon1Win"));
	}
}
