/*
 * Tests of achievements driven through the game itself: clicks, key presses and the driver's clock
 * move a fresh profile through fights, loot, purchases and level-ups. NewGame, EnterWood and
 * WinFight are the usual setup: a new English profile, entry into the Wald dungeon, then a rigged
 * fight that the hero must win. The checks cover progress counters, grants and rewards, the queue
 * of popup events in Manager.popupEventList, and how progress survives a restart, a profile switch
 * and a reset. Most tests end by checking that Driver.Errors stayed empty.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AchievementTests : GameTest
{
	static AchievementManager Achievements { get { return AchievementManager.Instance(); } }

	// A new English profile in slot 1, tutorial skipped, in the city.
	void NewGame()
	{
		// Set before Restart so the restarted game reads it; the titles and descriptions compared
		// below are the English ones.
		PlayerPrefs.SetString("GameLanguage", "English");
		Restart();
		Click("Profile1");
		Click("Tutorial/Step1/Skip");
		Click("Mensch");
	}

	/// <summary>
	/// Null when no achievement popup object exists, otherwise its title text, so a test can tell
	/// which achievement is showing or that none is.
	/// </summary>
	static string Popup()
	{
		GameObject tPopup = Driver.Find("Popups/AchievementPopup");
		return tPopup == null ? null : Text("Popups/AchievementPopup/Title");
	}

	/// <summary>
	/// Puts an event straight into the popup list without going through the achievement manager.
	/// The value is an achievement number, or -2, which these tests use for level-up events.
	/// </summary>
	static void Queue(int pValue)
	{
		PopupEvent tEvent = new PopupEvent();
		tEvent.Init(pValue);
		Manager.popupEventList.Add(tEvent);
	}

	// From the city into Wald without fountains, merchants and treasures.
	static void EnterWood()
	{
		Click("MainMenu/Buttons/Dungeon");
		Click("Wood");
		Click("Go");
		// Set after Go, on the dungeon of the run. Tests that win fight after fight rely on each
		// next encounter being a fight.
		Manager.dungeon.chanceOfFountain = 0;
		Manager.dungeon.chanceOfMerchant = 0;
		Manager.dungeon.chanceOfTreasure = 0;
	}

	// A fight from the pre-fight screen's button that the hero wins.
	static void WinFight()
	{
		// With 10000 HP the hero outlasts the monster, and at 1 HP any hit on the monster ends the
		// fight.
		Manager.Player.HPNow = 10000;
		Manager.encounter.fighterTwo.HPNow = 1;
		Click("StartCombat");
		// Gives the fight at most 20 half-second steps, 10 seconds of game time; the assert fails
		// the test if the post-fight screen is not up by then.
		for (int i = 0; i < 20 && !Manager.PostfightIsActive(); i++)
			Driver.Advance(0.5f);
		Assert.True(Manager.PostfightIsActive());
	}

	[Fact]
	public void KillingAMoskitoInAFightCountsForItsAchievement()
	{
		NewGame();
		EnterWood();
		// The Wald's level-1 monster swapped for a Moskito, as the combat tests meet theirs.
		UnityEngine.Object.Destroy(Manager.encounter.gameObject);
		Manager.encounter = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Monsters/Moskito"))).GetComponent<Combat>();
		Manager.getPreFightGUI().gameObject.SetActive(false);
		Manager.ShowPreFightMenu();
		Driver.Step();
		WinFight();
		Assert.Equal("Moskito", Manager.encounter.name);
		// Only the kill of the matching monster counts: Moskito is at 1 and Frostwolf stays at 0.
		Assert.Equal(1, Achievements.GetAchievementProgress("Moskito"));
		Assert.Equal(0, Achievements.GetAchievementProgress("Frostwolf"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TenWonFightsReachTheWinstreak()
	{
		NewGame();
		EnterWood();
		for (int i = 1; i <= 9; i++)
		{
			WinFight();
			Click("Dismiss");
		}
		// Nine wins put the progress at 9, one short of a grant.
		Assert.Equal(9, Achievements.GetAchievementProgress("10_Winstreak"));
		Assert.False(Achievements.HasPlayerAchieved("10_Winstreak"));

		WinFight();
		Assert.Equal(10, Achievements.GetAchievementProgress("10_Winstreak"));
		// The same win advances the larger winstreak and the total wins as well, so all three read
		// 10.
		Assert.Equal(10, Achievements.GetAchievementProgress("25_Winstreak"));
		Assert.Equal(10, Achievements.GetAchievementProgress("Wins"));
		Assert.Equal(10, SkilltreeAchievements.Instance.Wins);
		Assert.True(Achievements.HasPlayerAchieved("10_Winstreak"));
		// One win can queue several popups. Each click closes the popup in front until the
		// winstreak's title shows.
		while (Popup() != null && Popup() != "On the way")
			Click("Popups/AchievementPopup");
		Assert.Equal("On the way", Popup());
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void LootedGoldPopsUpOnceAndCloses()
	{
		NewGame();
		EnterWood();
		LootManager tLoot = Manager.getPostFightGUI().GetComponentsInChildren<LootManager>(true)[0];
		// A chance of 100 makes every win drop gold.
		tLoot.mGoldChance = 100;
		// Gold of levels 1 to 8 is 220, with level 9's 270.
		for (int i = 1; i <= 9; i++)
		{
			Assert.Null(Popup());
			WinFight();
			Click("Pick");
		}
		Assert.Equal(270, Achievements.GetAchievementProgress("250_Golddrop"));
		Assert.Equal("Gold digger", Popup());
		Assert.Equal("Loot 250 gold.", Text("Popups/AchievementPopup/Description"));
		// This achievement gives no reward, so the reward label is empty.
		Assert.Equal("", Text("Popups/AchievementPopup/Reward"));

		Click("Popups/AchievementPopup");
		Assert.Null(Popup());
		// Closing the popup also removes its event from the list.
		Assert.Empty(Manager.popupEventList);
		// The next loot counts on, and only the level-10 winstreak pops up.
		WinFight();
		Click("Pick");
		// The tenth fight adds 55 gold: 270 + 55 = 325.
		Assert.Equal(325, Achievements.GetAchievementProgress("250_Golddrop"));
		Assert.Equal("On the way", Popup());
		Click("Popups/AchievementPopup");
		Assert.Null(Popup());
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void AchievementsReachedAtOnceShowOneAfterTheOther()
	{
		NewGame();
		Click("MainMenu/Buttons/Shop");
		Click("Shop(Clone)/MoreDiamonds");
		Click("DiamondShop(Clone)/Scroll/Pack1/Buy");
		Assert.Equal(11, Manager.Player.Diamond);
		// Two achievements granted by one purchase. The first stays up through a second of game
		// time, and the second shows only after the first is closed.
		Assert.Equal("Sparkle", Popup());
		Driver.Advance(1f);
		Assert.Equal("Sparkle", Popup());
		Click("Popups/AchievementPopup");
		Assert.Equal("Glitter", Popup());
		Click("Popups/AchievementPopup");
		Assert.Null(Popup());
		Assert.Empty(Manager.popupEventList);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void LevelFiveGrantsItsAchievement()
	{
		NewGame();
		EnterWood();
		for (int i = 4; i <= 5; i++)
		{
			// XP one short of the need, so the fight's XP crosses into the next level: from level
			// 3 to 4, then from 4 to 5.
			Manager.Player.PlayerXP = Manager.Player.NeededXP() - 1;
			WinFight();
			Assert.Equal(i, Manager.Player.level);
			Click("PostFight/LevelUp");
			// After level 4 the post-fight screen is dismissed for the next fight. After level 5
			// the test stays on it to read the popup.
			if (i == 4)
				Click("Dismiss");
		}
		Assert.True(Achievements.HasPlayerAchieved("Reach_Level5"));
		Assert.Equal("Apprentice", Popup());
		Assert.Equal("Reach level 5.", Text("Popups/AchievementPopup/Description"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void ALevelUpBeforeAFightWaitsInTheListAndClaimsItsReward()
	{
		NewGame();
		EnterWood();
		Manager.Player.LevelUp(false);
		Manager.Player.LevelUp(false);
		// Each LevelUp call queues a -2 event, and reaching level 5 also queues Reach_Level5's
		// number, in that order.
		Assert.Equal(new[] { -2, -2, Achievements.GetAchievementNumber("Reach_Level5") }, Manager.popupEventList.ConvertAll(e => e.GetValue()).ToArray());
		Driver.Advance(0.1f);
		Assert.Equal("Level 5", Text("Popups/LevelUpPopup/Level"));
		Assert.Null(Popup());
		// HP dropped to 1 shows that closing the level-up popup restores full health.
		Manager.Player.HPNow = 1;
		Click("Popups/LevelUpPopup");
		Assert.Equal(Manager.Player.GetMaxHP(), Manager.Player.HPNow);
		// The closed event leaves the list, and the second level-up and the achievement remain.
		Assert.Equal(2, Manager.popupEventList.Count);
		Click("Popups/LevelUpPopup");
		Assert.Equal("Apprentice", Popup());
		Assert.Null(Driver.Find("Popups/LevelUpPopup"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void ScreenProgressSurvivesARestartAndAResetClearsIt()
	{
		NewGame();
		EnterWood();
		WinFight();
		// Escape opens the settings, and Quit ends the run before the restart.
		Driver.Key(KeyCode.Escape);
		Click("Settings(Clone)/Quit");
		Restart();
		Click("Profile1");
		Click("MainMenu/Buttons/Achievements");
		Assert.Equal("Battle-tested", Text("Achievements(Clone)/List/Wins/Title"));
		Assert.Equal("1 / 25", Text("Achievements(Clone)/List/Wins/Progress"));
		// The profile was loaded once by NewGame and once after the restart, so Logins reads 2.
		Assert.Equal("2 / 10", Text("Achievements(Clone)/List/Logins/Progress"));
		Assert.Equal(1, SkilltreeAchievements.Instance.Wins);

		Restart();
		Click("NewProfile");
		Click("NewProfilePopup/Reset1");
		Assert.Equal(0, SkilltreeAchievements.Instance.Wins);
		// After the reset the stored progress reads -1, which the list shows as 0 / 25.
		Assert.Equal(-1, Achievements.GetAchievementProgress("Wins"));
		Click("Tutorial/Step1/Skip");
		Click("Mensch");
		Click("MainMenu/Buttons/Achievements");
		Assert.Equal("0 / 25", Text("Achievements(Clone)/List/Wins/Progress"));
		// The new start after the reset is the profile's first login again.
		Assert.Equal("1 / 10", Text("Achievements(Clone)/List/Logins/Progress"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void IncrementFollowsItsRulesAndGrantsWithOnePopup()
	{
		Boot();
		AchievementManager m = Achievements;
		int tCount = m.CountAchievements();
		// The call with a third argument sets the progress to that value outright: 8 here, and 3
		// further down.
		Assert.Equal(1, m.IncrementAchievement("Moskito", 5));
		Assert.Equal(8, m.IncrementAchievement("Moskito", 1, 8));
		Assert.False(m.IsAchievementAchieved("Moskito"));
		Assert.Empty(Manager.popupEventList);

		// 8 + 2 reaches 10, which grants the achievement and raises the count by one.
		Assert.Equal(10, m.IncrementAchievement("Moskito", 2));
		Assert.True(m.HasPlayerAchieved("Moskito"));
		Assert.Equal(tCount + 1, m.CountAchievements());
		// Another increment after the grant queues no second popup, so the list holds only
		// Moskito's event.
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
		// The reward text is the first queued event's, Logins.
		Assert.Equal("Reward: 50 XP, 50 gold, 1 diamonds", Text("Popups/AchievementPopup/Reward"));
		// A return to the city clears the pending events while the popup is up.
		Manager.popupEventList.Clear();
		Click("Popups/AchievementPopup");
		// With the list cleared, closing still leaves the worker no longer showing.
		Assert.False(Driver.Find("Popups").GetComponent<PopupEventWorker>().showing);
		Assert.Null(Popup());

		// A level-up popup of the post-fight screen's LevelUpWorker is no event of the list.
		LevelUpWorker tWorker = Manager.getPostFightGUI().GetComponentsInChildren<LevelUpWorker>(true)[0];
		Queue(-2);
		tWorker.ShowPopup();
		tWorker.popup.ClosePopup();
		Assert.False(tWorker.showing);
		// Closing the post-fight worker's own popup leaves the -2 event queued here in the list.
		Assert.Single(Manager.popupEventList);
	}

	[Fact]
	public void CountersAreKeptPerProfileAndClearedByAReset()
	{
		Boot();
		SkilltreeAchievements sk = SkilltreeAchievements.Instance;
		Achievements.SaveAchievements();
		// Two Wins++ and one IncrWins leave the counter at 2 but the achievement at 1: the counter
		// and the achievement advance separately.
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
		// Setting the flag grants Dungeon1Win and queues its one popup.
		sk.Dungeon1Win = true;
		Assert.True(Achievements.HasPlayerAchieved("Dungeon1Win"));
		Assert.Single(Manager.popupEventList);

		// Switching profiles shows profile 2's own counters, all at zero.
		GameManager.profile = 2;
		Assert.Equal(0, sk.Wins);
		Assert.Equal(0, sk.BrownieKills);
		Assert.False(sk.Dungeon1Win);

		GameManager.profile = 1;
		// The reset clears profile 1's counters and its Dungeon1Win grant.
		Manager.ResetProfile();
		Assert.Equal(0, sk.Wins);
		Assert.Equal(0, sk.BrownieKills);
		Assert.False(Achievements.HasPlayerAchieved("Dungeon1Win"));
	}

	[Fact]
	public void TheWaldsLastBossGivesTheXpGoldAndDiamondOfItsAchievement()
	{
		NewGame();
		EnterWood();
		// Level 30's encounter, made as the dungeon makes the next one.
		Manager.dungeon.SetDungeonProgress(29, -1);
		Manager.getPreFightGUI().gameObject.SetActive(false);
		Manager.EndEncounter(true);
		Driver.Advance(0.5f);
		Player tHero = Manager.Player;
		// The gold before the fight, and the XP that will be left once the fight's XP has paid for
		// the next level: XP now + the monster's reward − the need.
		int tGold = tHero.Gold, tXp = tHero.PlayerXP + Manager.encounter.fighterTwo.XpForVictory() - tHero.NeededXP();
		WinFight();
		// Closes the popups that come first until the boss achievement's title shows.
		while (Popup() != null && Popup() != "Lord of the forest")
			Click("Popups/AchievementPopup");
		Assert.Equal("Reward: 200 XP, 200 gold, 1 diamonds", Text("Popups/AchievementPopup/Reward"));
		Assert.Equal(tGold + 200, tHero.Gold);
		Assert.Equal(2, tHero.Diamond);
		// The fight's XP made level 4, the achievement's 200 XP come on top.
		Assert.Equal(4, tHero.level);
		Assert.Equal(tXp + 200, tHero.PlayerXP);
	}

	/// <summary>
	/// Clicks Next at most 20 times until the named tutorial step exists.
	/// </summary>
	static void Tutorial(string pStep)
	{
		for (int i = 0; i < 20 && Driver.Find("Tutorial/" + pStep) == null; i++)
			Click("Tutorial/Next");
	}

	[Fact]
	public void TheTutorialsFirstStepsSurviveItsSave()
	{
		Boot();
		Tutorial("Race");
		Click("Tutorial/Race/Elf");
		Tutorial("Fight");
		WinFight();
		Click("PostFight/Loot/Pick");
		Tutorial("End");
		Click("Tutorial/End/City");
		Assert.True(Manager.CheckForMainMenu());
		Assert.Equal(1, Achievements.GetAchievementProgress("10_Winstreak"));
		// Two achievements of one title sort as equals, and one as equal to itself.
		Achievement a = Make<Achievement>(), b = Make<Achievement>();
		Assert.Equal(0, a.CompareTo(b));
		Assert.Equal(0, a.CompareTo(a));
	}

	[Fact]
	public void AClosedPopupStaysClosedWhenTheRunResumes()
	{
		NewGame();
		EnterWood();
		Manager.Player.LevelUp(false);
		WinFight();
		Click("Dismiss");
		// The level-up event from before the fight is still queued after the first win.
		Assert.Single(Manager.popupEventList);
		Click("Popups/LevelUpPopup");
		WinFight();
		Click("Dismiss");
		// Closing the level-up popup removed its event, and the second fight queued nothing.
		Assert.Empty(Manager.popupEventList);
		Restart();
		Click("Profile1");
		Assert.True(Manager.PrefightIsActive());
		// After the restart the run resumes at the pre-fight screen, and the closed popup's event
		// does not come back.
		Assert.Empty(Manager.popupEventList);
	}
}
