using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	readonly string mPrefs = Path.Combine(Path.GetTempPath(), "achievement-tests-" + Guid.NewGuid().ToString("N") + ".json");

	public override void Dispose()
	{
		base.Dispose();
		File.Delete(mPrefs);
	}

	static AchievementManager Achievements { get { return AchievementManager.Instance(); } }
	static GameManager Manager { get { return GameManager.Instance(); } }

	void Restart()
	{
		Driver.Reset();
		Driver.PrefsPath = mPrefs;
		Boot();
	}

	// A new English profile in slot 1, tutorial skipped, in the city.
	void NewGame()
	{
		Driver.PrefsPath = mPrefs;
		PlayerPrefs.SetString("GameLanguage", "English");
		Restart();
		Click("Profile1");
		Click("Tutorial/Step1/Skip");
		Click("Mensch");
	}

	static string Text(string pPath)
	{
		return Driver.Find(pPath).GetComponent<UILabel>().text;
	}

	static string Popup()
	{
		GameObject tPopup = Driver.Find("Popups/AchievementPopup");
		return tPopup == null ? null : Text("Popups/AchievementPopup/Title");
	}

	static void Queue(int pValue)
	{
		PopupEvent tEvent = new PopupEvent();
		tEvent.Init(pValue);
		Manager.popupEventList.Add(tEvent);
	}

	// A won fight at pLevel in Wald against the monster prefab, as the post-fight screen takes it.
	static void WinFight(string pMonster, int pLevel)
	{
		if (Manager.dungeon == null)
		{
			Manager.StartDungeon(0, true);
			Driver.Step();
		}
		Manager.dungeon.SetDungeonProgress(pLevel, 0);
		Manager.encounter = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Monsters/" + pMonster.Replace(" ", "")))).GetComponent<Combat>();
		// The fight's XP would bring level-ups and their achievement into the popups.
		Manager.Player.PlayerXP = 0;
		Manager.ShowCombatAftermath();
	}

	[Fact]
	public void KillingAMoskitoInAFightCountsForItsAchievement()
	{
		NewGame();
		// Into Wald against a Moskito, as the combat tests meet it (the dungeon's spawns are not there yet).
		Manager.lastBoss = Make<Encounter>("LastBoss");
		new GameObject("Monsterfloor");
		Manager.StartDungeon(0, true);
		// The dungeon makes its first encounter on its first frame; the test meets its own Moskito.
		Driver.Step();
		UnityEngine.Object.Destroy(Manager.encounter.gameObject);
		UnityEngine.Object.Destroy(Manager.scenario);
		Manager.encounter = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Monsters/Moskito"))).GetComponent<Combat>();
		Manager.ShowPreFightMenu();
		Driver.Step();
		for (int i = 0; i < 4 && !Manager.PostfightIsActive(); i++)
		{
			Manager.encounter.GetComponent<Combat>().CompleteTheSet();
			Manager.StartCombat(null);
			Driver.Advance(25f);
		}
		Assert.True(Manager.PostfightIsActive());
		Assert.Equal("Moskito", Manager.encounter.name);
		Assert.Equal(1, Achievements.GetAchievementProgress("Moskito"));
		Assert.Equal(1, Achievements.GetAchievementProgress("Wins"));
		Assert.Equal(0, Achievements.GetAchievementProgress("Frostwolf"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TenWonFightsMoveWinsAndTheWinstreak()
	{
		NewGame();
		SkilltreeAchievements sk = SkilltreeAchievements.Instance;
		WinFight("Rasender Moskito", 1);
		WinFight("Rasender Moskito", 2);
		for (int i = 3; i <= 9; i++)
			WinFight("Frostwolf", i);
		Assert.Equal(9, Achievements.GetAchievementProgress("10_Winstreak"));
		Assert.Null(Popup());

		WinFight("Frostwolf", 10);
		Assert.Equal(10, Achievements.GetAchievementProgress("10_Winstreak"));
		Assert.Equal(10, Achievements.GetAchievementProgress("25_Winstreak"));
		Assert.Equal(10, Achievements.GetAchievementProgress("Wins"));
		Assert.Equal(10, sk.Wins);
		Assert.Equal(2, Achievements.GetAchievementProgress("Moskito"));
		Assert.Equal(8, Achievements.GetAchievementProgress("Frostwolf"));
		Assert.True(Achievements.HasPlayerAchieved("10_Winstreak"));
		Assert.False(Achievements.HasPlayerAchieved("Wins"));
		Driver.Advance(0.1f);
		Assert.Equal("On the way", Popup());

		// A repeated level adds no winstreak progress.
		WinFight("Frostwolf", 10);
		Assert.Equal(10, Achievements.GetAchievementProgress("10_Winstreak"));
		Assert.Equal(9, Achievements.GetAchievementProgress("Frostwolf"));
		Assert.Single(Manager.popupEventList);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void LootedGoldPopsUpOnceAndCloses()
	{
		NewGame();
		Manager.Player.IncreaseGold(100, true);
		Manager.Player.IncreaseGold(500, false);
		Driver.Advance(0.1f);
		Assert.Null(Popup());
		Manager.Player.IncreaseGold(150, true);
		Driver.Advance(0.1f);
		Assert.Equal("Gold digger", Popup());
		Assert.Equal("Loot 250 gold.", Text("Popups/AchievementPopup/Description"));
		Assert.Equal("Reward: 0 XP, 0 gold, 0 diamonds", Text("Popups/AchievementPopup/Reward"));

		Click("Popups/AchievementPopup");
		Assert.Null(Popup());
		Assert.Empty(Manager.popupEventList);
		Manager.Player.IncreaseGold(50, true);
		Driver.Advance(0.1f);
		Assert.Null(Popup());
		Assert.Equal(300, Achievements.GetAchievementProgress("250_Golddrop"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void AchievementsReachedAtOnceShowOneAfterTheOther()
	{
		NewGame();
		Manager.Player.IncreaseGold(1000, true);
		Assert.Equal(2, Manager.popupEventList.Count);
		Driver.Advance(0.1f);
		Assert.Equal("Gold digger", Popup());
		Driver.Advance(1f);
		Assert.Equal("Gold digger", Popup());
		Click("Popups/AchievementPopup");
		Assert.Equal("Treasure hunter", Popup());
		Click("Popups/AchievementPopup");
		Assert.Null(Popup());
		Assert.Empty(Manager.popupEventList);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void LevelFiveGrantsItsAchievementAfterTheLevelUps()
	{
		NewGame();
		// Into Wald's pre-fight screen.
		Click("MainMenu/Buttons/Dungeon");
		Click("Go");
		Assert.True(Manager.PrefightIsActive());
		Manager.Player.LevelUp(false);
		Assert.False(Achievements.HasPlayerAchieved("Reach_Level5"));
		Manager.Player.LevelUp(false);
		Assert.Equal(5, Manager.Player.level);
		Assert.True(Achievements.HasPlayerAchieved("Reach_Level5"));

		// During the pre-fight screen each level-up waits in the list as -2, before the achievement.
		Assert.Equal(new[] { -2, -2, Achievements.GetAchievementNumber("Reach_Level5") }, Manager.popupEventList.ConvertAll(e => e.GetValue()).ToArray());
		Driver.Advance(0.1f);
		Assert.True(Driver.Find("Popups/LevelUpPopup").activeSelf);
		for (int i = 0; i < 2; i++)
		{
			Driver.Find("Popups/LevelUpPopup").GetComponent<GuiPopupBase>().ClosePopup();
			Driver.Advance(0.1f);
		}
		Assert.Equal("Apprentice", Popup());
		Assert.Null(Driver.Find("Popups/LevelUpPopup"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void ScreenProgressSurvivesARestartAndAResetClearsIt()
	{
		NewGame();
		WinFight("Moskito", 1);
		Driver.Key(KeyCode.Escape);
		Click("Settings(Clone)/Quit");
		Restart();
		Click("Profile1");
		Click("MainMenu/Buttons/Achievements");
		Assert.Equal("Mosquito plague", Text("Achievements(Clone)/List/Moskito/Title"));
		Assert.Equal("1 / 10", Text("Achievements(Clone)/List/Moskito/Progress"));
		Assert.Equal("2 / 10", Text("Achievements(Clone)/List/Logins/Progress"));
		Assert.Equal(1, SkilltreeAchievements.Instance.Wins);

		Restart();
		Click("NewProfile");
		Click("NewProfilePopup/Reset1");
		Assert.Equal(0, SkilltreeAchievements.Instance.Wins);
		Assert.Equal(-1, Achievements.GetAchievementProgress("Moskito"));
		Click("Tutorial/Step1/Skip");
		Click("Mensch");
		Click("MainMenu/Buttons/Achievements");
		Assert.Equal("0 / 10", Text("Achievements(Clone)/List/Moskito/Progress"));
		Assert.Equal("1 / 10", Text("Achievements(Clone)/List/Logins/Progress"));
		Assert.Empty(Driver.Errors);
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
		Assert.Null(Popup());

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
