/*
 * Drives the dungeon through clicks on named UI objects: the city map, fights, loot, level
 * progress, death, retreat and the final boss. Each test starts a new game in the city with
 * EnterCity or EnterWood. Before a fight it uses NoSpecials, NextLoot and GoToLevel to fix the
 * dungeon's chances, the loot kind and the level. WinFight and LoseFight set one side to 1 HP and
 * step the engine until the post-fight or death screen shows. Every test ends by asserting that
 * the driver logged no errors.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DungeonTests : GameTest
{
	/// <summary>
	/// Read from GameManager.Instance() on every access, so after a Restart it gives the new
	/// manager's player.
	/// </summary>
	static Player Hero { get { return GameManager.Instance().Player; } }

	static bool Shows(string path)
	{
		// True only when Driver.Find returns an object at the path.
		return Driver.Find(path) != null;
	}

	/// <summary>
	/// The true argument makes GetComponentsInChildren include inactive children, so the loot
	/// chances can be set before the post-fight screen is shown.
	/// </summary>
	static LootManager Loot { get { return Manager.getPostFightGUI().GetComponentsInChildren<LootManager>(true)[0]; } }

	// A new Elf of profile 1 in the city (level 3, 200 gold), the tutorial skipped.
	void EnterCity()
	{
		NewGameInCity("Elf");
	}

	/// <summary>
	/// Opens the map from the city, selects Wood and clicks Go. As
	/// MapRefusesTheCaveAndChargesTheForestTravel shows, this costs 10 gold and ends on the level 1
	/// pre-fight screen.
	/// </summary>
	void EnterWood()
	{
		EnterCity();
		Click("MainMenu/Buttons/Dungeon");
		Click("Wood");
		Click("Go");
	}

	// The loot of the next won fight: 1 gold, 2 diamond, 3 gear, 4 potion.
	static void NextLoot(int pKind)
	{
		// The chosen kind gets 100 and the others 0. With 4 all three are 0, and the tests then
		// find a potion in the showcase.
		Loot.mGoldChance = pKind == 1 ? 100 : 0;
		Loot.mDiamondChance = pKind == 2 ? 100 : 0;
		Loot.mGearChance = pKind == 3 ? 100 : 0;
	}

	// A fight from the pre-fight screen's button until one side is dead.
	static void Fight(Combatant pLoser)
	{
		// One hit ends the fight at 1 HP. The loop steps at most 20 times by 0.5 seconds and stops
		// once either end screen is active; the callers make the assertions.
		pLoser.HPNow = 1;
		Click("StartCombat");
		for (int i = 0; i < 20 && !Manager.PostfightIsActive() && !Manager.GUIDeathIsActive(); i++)
			Driver.Advance(0.5f);
	}

	// The hero outlasts even a deep level's monster, which may strike first.
	static void WinFight()
	{
		// 10000 HP keeps the hero alive through whatever blows the monster lands before its single
		// remaining hit point is gone.
		Hero.HPNow = 10000;
		Fight(Manager.encounter.fighterTwo);
		Assert.True(Manager.PostfightIsActive());
	}

	static void LoseFight()
	{
		Fight(Hero);
		Assert.True(Manager.GUIDeathIsActive());
	}

	static void NoSpecials()
	{
		// Needs a dungeon to exist, so it must be called after Go. With all three chances at 0,
		// Dismiss leads straight to the next pre-fight screen.
		Manager.dungeon.chanceOfFountain = 0;
		Manager.dungeon.chanceOfMerchant = 0;
		Manager.dungeon.chanceOfTreasure = 0;
	}

	[Fact]
	public void MapRefusesTheCaveAndChargesTheForestTravel()
	{
		EnterCity();
		Click("MainMenu/Buttons/Dungeon");
		Click("Cave");
		// The Cave shows its 50 gold cost, yet Go is refused for the hero's level: no dungeon is
		// made and the 200 gold stay.
		Assert.Equal("(50 Gold)", Text("Map/Go/Cost"));
		Click("Go");
		Assert.Equal("Level too low", Text("NotEnoughLevel/Title"));
		Assert.Null(Manager.dungeon);
		Assert.Equal(200, Hero.Gold);
		Click("NotEnoughLevel");
		Assert.False(Shows("NotEnoughLevel"));

		Click("Wood");
		Assert.Equal("(10 Gold)", Text("Map/Go/Cost"));
		Click("Go");
		// 200 gold minus the 10 gold Wood travel.
		Assert.Equal(190, Hero.Gold);
		Assert.True(Manager.PrefightIsActive());
		Assert.Equal("Wald", Manager.dungeon.dungeonName);
		Assert.Equal("Level 1 " + Manager.encounter.fighterTwo.name, Text("Prefight/Monster/MonsterName"));
		Assert.Equal(1, PlayerPrefs.GetInt("Profile1ActiveDungeonLevel"));
		Assert.True(Manager.dungeon.mThemes[0].isPlaying);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void WonFightGivesXpAndTheLevelUpRewardHeals()
	{
		EnterWood();
		NoSpecials();
		// Read before the fight, while fighterTwo is still this level's monster.
		int tXp = Manager.encounter.fighterTwo.XpForVictory();
		WinFight();
		Assert.Equal("+ " + tXp, Text("PostFight/XP/Gain"));
		// The new city hero starts with 180 XP. With the 70 XP a level 1 monster gives a level 3
		// hero, that is 250.
		Assert.Equal(180 + tXp, Hero.PlayerXP);
		Assert.Equal((180 + tXp).ToString(), Text("PostFight/XP/Now"));
		Assert.False(Shows("PostFight/LevelUp"));
		Click("Dismiss");

		// One point short of NeededXP, so this win takes the hero from level 3 to 4.
		Hero.PlayerXP = Hero.NeededXP() - 1;
		WinFight();
		Assert.Equal(4, Hero.level);
		// Lowered before the reward click, so the heal to GetMaxHP can be seen.
		Hero.HPNow = 5;
		Assert.Equal("Level 4", Text("PostFight/LevelUp/Level"));
		Click("PostFight/LevelUp");
		Assert.False(Shows("PostFight/LevelUp"));
		Assert.Equal(Hero.GetMaxHP(), Hero.HPNow);
		Assert.False(Hero.Leveled);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void LootIsPickedOrDismissedAndTheNextLevelFollows()
	{
		EnterWood();
		NoSpecials();
		NextLoot(3);
		WinFight();
		// Read before Pick, which moves the item out of the showcase.
		Gear tGear = (Gear)Loot.mShowcase.Item;
		Click("Pick");
		// The picked gear is parented under the hero's inventory but stays pending; the retreat
		// test shows this flag cleared once the run ends.
		Assert.Same(Hero.mInventory, tGear.transform.parent);
		Assert.True(tGear.pending);
		// Picking also moves the dungeon on to the next level.
		Assert.Equal(2, Manager.dungeon.GetDungeonLevel());
		Assert.StartsWith("Level 2 ", Text("Prefight/Monster/MonsterName"));

		NextLoot(4);
		WinFight();
		Item tPotion = Loot.mShowcase.Item;
		Click("Dismiss");
		// Compared with == because Unity's overloaded operator reports a destroyed object as null,
		// while Assert.Null only checks the reference.
		Assert.True(tPotion == null);
		Assert.Equal(4, Hero.ShowInventory().Length);
		Assert.Equal(3, Manager.dungeon.GetDungeonLevel());
		Assert.Equal(3, PlayerPrefs.GetInt("Profile1ActiveDungeonLevel"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void RetreatKeepsTheLootAndDeathLosesItUnlessInsured()
	{
		EnterWood();
		NoSpecials();
		NextLoot(3);
		WinFight();
		Gear tKept = (Gear)Loot.mShowcase.Item;
		Click("Pick");
		Click("Retreat");
		Assert.Equal("You retreated", Text("PlayerDeath(Clone)/Headline"));
		Assert.Equal("You keep the items you found.", Text("PlayerDeath(Clone)/Items/Desc"));
		// Exactly one card: the single gear picked in this run.
		Assert.Single(Driver.Find("PlayerDeath(Clone)/Items/Grid").GetComponentsInChildren<InvShowcase>());
		Assert.False(tKept.pending);
		// The active-dungeon key is removed once the run ends.
		Assert.False(PlayerPrefs.HasKey("Profile1ActiveDungeon"));
		Click("PlayerDeath(Clone)/Leave");
		Assert.True(Manager.CheckForMainMenu());
		Assert.Null(Manager.dungeon);

		// Go is clicked without choosing a place again. The dungeon is made anew here, so
		// NoSpecials and NextLoot must be set again after it.
		Click("MainMenu/Buttons/Dungeon");
		Click("Go");
		NoSpecials();
		NextLoot(3);
		WinFight();
		Gear tLost = (Gear)Loot.mShowcase.Item;
		Click("Pick");
		LoseFight();
		Assert.Equal("You are dead", Text("PlayerDeath(Clone)/Headline"));
		Assert.Equal("The items you found are lost.", Text("PlayerDeath(Clone)/Items/Desc"));
		Click("PlayerDeath(Clone)/Leave");
		// The gear found in this run is destroyed by the death; the gear kept by the earlier
		// retreat survives.
		Assert.True(tLost == null);
		Assert.True(tKept != null);

		Click("MainMenu/Buttons/Shop");
		Click("Shop(Clone)/BuyInsurance");
		Click("Shop(Clone)/Back");
		// Buying insurance sets the flag, which is checked after leaving the shop.
		Assert.True(Hero.goblinEnsurance);
		Click("MainMenu/Buttons/Dungeon");
		Click("Go");
		NoSpecials();
		NextLoot(3);
		WinFight();
		Gear tInsured = (Gear)Loot.mShowcase.Item;
		Click("Pick");
		LoseFight();
		Assert.Equal("The goblin insurance saved your items.", Text("PlayerDeath(Clone)/Items/Desc"));
		Click("PlayerDeath(Clone)/Leave");
		Assert.True(tInsured != null);
		Assert.False(tInsured.pending);
		// The death used up the insurance.
		Assert.False(Hero.goblinEnsurance);
		// Leaving the death screen restores full HP.
		Assert.Equal(Hero.GetMaxHP(), Hero.HPNow);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void QuittingInsideARunResumesTheSameLevel()
	{
		EnterWood();
		NoSpecials();
		WinFight();
		Click("Dismiss");
		// Kept to check that the same monster comes back after the restart.
		string tMonster = Manager.encounter.name;
		Assert.Equal(2, Manager.dungeon.GetDungeonLevel());

		// Restart keeps the prefs file, so opening Profile1 resumes the saved dungeon at level 2
		// with the same encounter.
		Restart();
		Click("Profile1");
		Assert.True(Manager.PrefightIsActive());
		Assert.Equal("Wald", Manager.dungeon.dungeonName);
		Assert.Equal(2, Manager.dungeon.GetDungeonLevel());
		Assert.Equal(tMonster, Manager.encounter.name);
		Assert.Equal("Level 2 " + Manager.encounter.fighterTwo.name, Text("Prefight/Monster/MonsterName"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void MapShowsTheTopLevelReached()
	{
		EnterWood();
		NoSpecials();
		WinFight();
		Click("Dismiss");
		WinFight();
		Click("Dismiss");
		Click("Retreat");
		Click("PlayerDeath(Clone)/Leave");
		Click("MainMenu/Buttons/Dungeon");
		// Two wins from level 1 reached level 3. The Cave was never entered, so it shows 0.
		Assert.Equal("3", Text("Map/TopValue"));
		Click("Cave");
		Assert.Equal("0", Text("Map/TopValue"));
		Assert.Empty(Driver.Errors);
	}

	// The encounter of a chosen level, made as the dungeon makes the next one.
	static Monster GoToLevel(int pLevel)
	{
		// Progress is set one below the wanted level, and EndEncounter(true) then advances it as a
		// won fight would. The Advance step lets the new encounter be made. The cast throws if
		// fighterTwo is not a Monster.
		Manager.dungeon.SetDungeonProgress(pLevel - 1, -1);
		Manager.getPreFightGUI().gameObject.SetActive(false);
		Manager.EndEncounter(true);
		Driver.Advance(0.5f);
		return (Monster)Manager.encounter.fighterTwo;
	}

	[Fact]
	public void BossAndEliteLevelsAndTheLastBossEndTheRun()
	{
		EnterWood();
		NoSpecials();
		Assert.False(((Monster)Manager.encounter.fighterTwo).elite);
		Monster tElite = GoToLevel(5);
		// Level 5 gives an elite that is not a Boss; the label gets " (Elite)" and the picture
		// changes sprite.
		Assert.True(tElite.elite);
		Assert.False(tElite is Boss);
		Assert.Equal("Level 5 " + tElite.name + " (Elite)", Text("Prefight/Monster/MonsterName"));
		Assert.Equal("MonsterElite", Driver.Find("Prefight/Monster/Image").GetComponent<UISprite>().spriteName);

		// Level 20 gives a Boss, but not the last boss.
		Monster tSubBoss = GoToLevel(20);
		Assert.True(tSubBoss is Boss);
		Assert.False(tSubBoss.elite);
		Assert.NotEqual(Manager.lastBoss.name, tSubBoss.gameObject.name);
		Assert.EndsWith(" (Boss)", Text("Prefight/Monster/MonsterName"));
		// Entering the combat HUD on a boss level plays the second theme; the pre-fight menu is
		// then shown again for the next step.
		Manager.ShowCombatHUD();
		Assert.True(Manager.dungeon.mThemes[1].isPlaying);
		Manager.ShowPreFightMenu();

		// Staying on a level keeps its monster.
		Monster tSame = GoToLevel(21);
		// EndEncounter(false) keeps both the level and its monster.
		Manager.EndEncounter(false);
		Driver.Advance(0.5f);
		Assert.Equal(21, Manager.dungeon.GetDungeonLevel());
		Assert.Equal(tSame.gameObject.name, Manager.encounter.name);

		// Level 30 holds the last boss. Winning it ends the run as a victory, stores
		// WoodBossFinished in the prefs, and the map then shows Completed with the top-level label
		// disabled.
		Monster tLast = GoToLevel(30);
		Assert.Equal(Manager.lastBoss.name, tLast.gameObject.name);
		WinFight();
		Click("Dismiss");
		Assert.True(Manager.PlayerVictorious);
		Assert.Equal("You are victorious", Text("PlayerDeath(Clone)/Headline"));
		Assert.Equal(1, PlayerPrefs.GetInt("Profile1WoodBossFinished"));
		Click("PlayerDeath(Clone)/Leave");
		Click("MainMenu/Buttons/Dungeon");
		Assert.Equal("Completed", Text("Map/Complete"));
		Assert.False(Driver.Find("Map/TopValue").GetComponent<UILabel>().enabled);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void XpFallsWithTheLevelDifference()
	{
		EnterWood();
		Monster tMonster = (Monster)Manager.encounter.fighterTwo;
		// 60 + 10 * 1.07 for a level 1 monster; full up to 3 levels below the player.
		Assert.Equal(70, tMonster.XpForVictory());
		Hero.level = 5;
		// A level 5 hero is four levels above the level 1 monster, so the 70 is halved to 35. It
		// stays 35 at ten levels above and drops to 0 at eleven.
		Assert.Equal(35, tMonster.XpForVictory());
		Hero.level = 10;
		Assert.Equal(35, tMonster.XpForVictory());
		Hero.level = 11;
		Assert.Equal(0, tMonster.XpForVictory());
		Hero.level = 1;
		tMonster.level = 4;
		// A monster above the hero is not reduced, and the level 4 monster gives a little more
		// than the level 1 monster's 70.
		Assert.Equal(73, tMonster.XpForVictory());
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void BonusesComeInTheirOrderOnly()
	{
		EnterWood();
		NoSpecials();
		GoToLevel(15);
		WinFight();
		// Level 15 grants no bonus while the next bonus in order is still due.
		Assert.False(Shows("PostFight/Bonus/SkillBonus"));
		Click("Dismiss");

		GoToLevel(5);
		WinFight();
		Assert.Equal("As a bonus you receive 10 diamonds.", Text("PostFight/Bonus/SkillBonus/Text"));
		// The level 5 win grants the bonus and moves the next bonus index to 2.
		Assert.Equal(2, PlayerPrefs.GetInt("Profile1NextBonus"));
		Click("PostFight/Bonus/SkillBonus");
		// The starting single diamond plus the 10 bonus diamonds.
		Assert.Equal(11, Hero.Diamond);
		Assert.False(Shows("PostFight/Bonus/SkillBonus"));
		Click("Dismiss");

		GoToLevel(30);
		WinFight();
		Assert.False(Shows("PostFight/Bonus/SkillBonus"));
		// Level 30 grants nothing while bonus 2 is due, and the index stays at 2.
		Assert.Equal(2, PlayerPrefs.GetInt("Profile1NextBonus"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void SpecialEncountersFollowTheirChances()
	{
		EnterWood();
		NoSpecials();
		Manager.dungeon.chanceOfFountain = 100;
		WinFight();
		Click("Dismiss");
		Assert.Equal("Fountain", Text("Fountain(Clone)/Title"));
		// With the fountain at 100, Dismiss leads to the fountain instead of the pre-fight screen;
		// Continue then reaches level 2.
		Assert.False(Manager.PrefightIsActive());
		Click("Fountain(Clone)/Continue");
		Assert.True(Manager.PrefightIsActive());
		Assert.Equal(2, Manager.dungeon.GetDungeonLevel());

		Manager.dungeon.chanceOfFountain = 0;
		Manager.dungeon.chanceOfMerchant = 100;
		WinFight();
		Click("Dismiss");
		Assert.True(Manager.merchantActive);
		Click("Merchant(Clone)/Resume");
		Assert.True(Manager.PrefightIsActive());
		Assert.Equal(3, Manager.dungeon.GetDungeonLevel());

		Manager.dungeon.chanceOfMerchant = 0;
		Manager.dungeon.chanceOfTreasure = 100;
		// Gold loot; Pick advances the level to 4 before the treasure chest is opened.
		NextLoot(1);
		WinFight();
		Click("Pick");
		Assert.Equal(4, Manager.dungeon.GetDungeonLevel());
		Click("Treasure(Clone)/Open");
		Assert.Equal("Treasure!", Text("PostFight/Headline/Victory"));
		// LootGold(4) is cast to int to match the label's text.
		int tXp = Hero.PlayerXP, tGold = Hero.Gold, tLoot = (int)Manager.GetComponent<GoldStats>().LootGold(4);
		Assert.Equal(tLoot.ToString(), Text("PostFight/Loot/Card/Value"));
		Click("Pick");
		Assert.Equal(tGold + tLoot, Hero.Gold);
		// The treasure gives gold only, with no XP.
		Assert.Equal(tXp, Hero.PlayerXP);
		Assert.False(Shows("Treasure(Clone)"));
		Assert.Equal(4, Manager.dungeon.GetDungeonLevel());

		// The roll looks at the encounter made next: none before a boss.
		GoToLevel(19);
		NextLoot(2);
		WinFight();
		Click("Pick");
		// The starting diamond plus the one looted. Treasure is still at 100, but the next
		// encounter is the level 20 Boss, so the pre-fight screen follows directly.
		Assert.Equal(2, Hero.Diamond);
		Assert.True(Manager.PrefightIsActive());
		Assert.True(Manager.encounter.fighterTwo is Boss);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void TheFountainHealsHitPointsAndManaEachTimeItShows()
	{
		EnterWood();
		NoSpecials();
		Manager.dungeon.chanceOfFountain = 100;
		// Run twice to show the fountain refills on each appearance.
		for (int i = 0; i < 2; i++)
		{
			WinFight();
			// Set after the win and before Dismiss, so the fountain shown next must refill both to
			// the maximums checked on the pre-fight labels.
			Hero.HPNow = 1;
			Hero.ManaNow = 1;
			Click("Dismiss");
			Click("Fountain(Clone)/Continue");
			Assert.Equal(Hero.GetMaxHP().ToString(), Text("Prefight/Life/Now"));
			Assert.Equal(Hero.totalManaPoints().ToString(), Text("Prefight/Mana/Now"));
		}
		Assert.Empty(Driver.Errors);
	}
}
