/*
 * Runs the game from launch through the profile screen. It covers the first-launch language
 * choice, profile reset, settings for volume and language, quitting and reloading a profile,
 * action point regeneration, and achievement popups. NewGame sets the language to English,
 * restarts, picks a slot, skips the tutorial and picks a race. QuitAndRestart quits from the
 * settings, restarts and reopens a slot. Most checks read PlayerPrefs keys prefixed with the
 * profile number.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	void NewGame(int pSlot, string pRace)
	{
		PlayerPrefs.SetString("GameLanguage", "English");
		Restart();
		Click("Profile" + pSlot);
		Click("Tutorial/Step1/Skip");
		Click(pRace);
	}

	[Fact]
	public void FirstLaunchTakesTheSystemLanguageAndShowsTheTutorial()
	{
		Driver.SystemLanguage = SystemLanguage.German;
		Boot();
		// With no stored language the system language decides, and the English choice is stored in
		// GameLanguage.
		Assert.Equal(GameManager.Language.Deutsch, Manager.language);
		Assert.Equal("Tutorial überspringen", Text("Tutorial/Step1/Skip/Label"));

		Driver.Reset();
		// After Reset, a second first launch follows with English as the system language.
		Driver.SystemLanguage = SystemLanguage.English;
		Boot();
		Assert.Equal("English", PlayerPrefs.GetString("GameLanguage"));
		Assert.Equal("Skip tutorial", Text("Tutorial/Step1/Skip/Label"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void ProfileResetEmptiesTheSlotAndStartsOver()
	{
		NewGame(2, "Zwerg");
		NewGame(3, "Mensch");
		PlayerPrefs.SetString("GameLanguage", "Deutsch");
		Restart();
		Assert.Equal("Zwerg", Text("Profile2/Race"));
		// The level label is read in the German language set just before the restart.
		Assert.Equal("Stufe 3", Text("Profile2/Level"));
		Assert.Equal(PlayerPrefs.GetString("Profile2SaveDate"), Text("Profile2/SaveDate"));
		Click("NewProfile");
		Assert.True(Driver.Find("Grey").activeSelf);
		// Resetting slot 2 clears its race and shows the tutorial again, while slot 3 keeps its
		// Mensch profile.
		Click("NewProfilePopup/Reset2");
		Assert.Equal("", Manager.GetComponent<SaveManager>().GetProfileRace(2));
		Assert.True(Manager.tutorial.gameObject.activeSelf);

		Restart();
		Assert.Equal("Leer", Text("Profile2/Race"));
		Assert.Equal("", Text("Profile2/Level"));
		Assert.Equal("Mensch", Text("Profile3/Race"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void SettingsChangeMusicVolumeAndLanguageIntoTheSameProfile()
	{
		NewGame(2, "Mensch");
		Driver.Key(KeyCode.Escape);
		Driver.Advance(0.5f);
		Assert.True(Driver.Find("Settings(Clone)").activeSelf);
		Assert.False(Manager.CheckForMainMenu());
		Assert.True(NGUIDriver.SetSlider("Settings(Clone)/MusicVolume", 0.3f));
		// The music slider sets the main menu music volume at once; the effect slider reaches the
		// GUI click sound and the prefs.
		Assert.Equal(0.3f, Manager.mainMenuMusic.volume);
		Assert.True(NGUIDriver.SetSlider("Settings(Clone)/EffectVolume", 0.4f));
		Click("ShowCredits");
		AudioSource tClick = Driver.Find("GuiSoundManager/click").GetComponent<AudioSource>();
		Assert.Equal(0.4f, tClick.volume);
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("OptionEffectVolume"));
		Assert.StartsWith("A role-playing game", Text("Settings(Clone)/Credits/Roll/Text"));

		AchievementManager.Instance().IncrementAchievement("250_Golddrop");
		AchievementManager.Instance().IncrementAchievement("250_Golddrop", 40);
		Click("Language0");
		// 1 + 40 = 41 points survive the language switch, which also keeps profile 2 and the music
		// volume.
		Assert.Equal(41, AchievementManager.Instance().GetAchievementFromList("250_Golddrop").scoreValue);
		Assert.Equal(41, AchievementManager.Instance().GetAchievementProgress("250_Golddrop"));
		Assert.Equal(GameManager.Language.Deutsch, Manager.language);
		Assert.Equal(2, GameManager.profile);
		Assert.Equal("Mensch", Text("MainMenu/Race/Value"));
		Assert.Equal("Einstellungen", Text("MainMenu/Buttons/Settings/Label"));
		Assert.Equal(0.3f, Manager.mainMenuMusic.volume);
		Click("MainMenu/Buttons/Settings");
		Assert.Equal(0.3f, Driver.Find("Settings(Clone)/MusicVolume").GetComponent<UIProgressBar>().value);
		Click("Settings(Clone)/Back");
		Assert.True(Manager.CheckForMainMenu());
		Assert.Empty(Driver.Errors);
	}

	void QuitAndRestart(int pSlot)
	{
		Click("MainMenu/Buttons/Settings");
		Click("Settings(Clone)/Quit");
		Assert.True(Driver.QuitRequested);
		Restart();
		Click("Profile" + pSlot);
	}

	[Fact]
	public void QuitAndRestartKeepsGoldItemsAndSkills()
	{
		NewGame(1, "Elf");
		Manager.Player.IncreaseGold(55, false);
		QuitAndRestart(1);
		Player tPlayer = Manager.Player;
		// 200 + 55 = 255 gold after reloading.
		Assert.Equal("255", Text("MainMenu/Money/Gold/Value"));
		Assert.Equal(3, tPlayer.level);
		Assert.Equal(3, tPlayer.ShowInventory().Length);
		Assert.Equal(1, tPlayer.equipment.WeaponSlot.mItemLevel);
		Assert.Equal("Elementargeschoss", tPlayer.ShowSkillInventory()[0].name);

		// Leaving the settings saves the skills; they load back by name.
		tPlayer.EquipSkill(tPlayer.ShowSkillInventory()[0], 0);
		tPlayer.SkillSet[0].mSkillXp = 4;
		Click("MainMenu/Buttons/Settings");
		Click("Settings(Clone)/Back");
		QuitAndRestart(1);
		SkillMin[] tSkills = Manager.Player.ShowSkillInventory();
		Assert.Single(tSkills);
		Assert.Equal(4, tSkills[0].mSkillXp);
		Assert.Same(tSkills[0], Manager.Player.SkillSet[0]);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void AResetSlotKeepsNoActionPointsOrSkillsOfTheOldCharacter()
	{
		NewGame(1, "Elf");
		Click("MainMenu/Buttons/Shop");
		for (int i = 0; i < 8; i++)
			Click("Shop(Clone)/Next");
		Click("Shop(Clone)/BuySkill");
		Click("Shop(Clone)/Back");
		// The skill bought after eight Next clicks is saved as Profile1PlayerSkill1.
		Assert.Equal("Elementargeschoss", PlayerPrefs.GetString("Profile1PlayerSkill1"));
		// An action point of an hour ago, as the regeneration saves it.
		PlayerPrefs.SetInt("Profile1PlayerActionPoints", 11);
		PlayerPrefs.SetString("Profile1LastAPDateTime", DateTime.Now.AddHours(-1).ToString());
		Click("MainMenu/Buttons/Settings");
		Click("Settings(Clone)/Profiles");
		Click("NewProfile");
		Click("NewProfilePopup/Reset1");
		Click("Tutorial/Step1/Skip");
		Click("Zwerg");
		QuitAndRestart(1);
		// The new character starts at 10 action points, not the old 11 plus an hour's
		// regeneration, and its skill is back at level 3 with seven slots.
		Assert.Equal("10", Text("MainMenu/ActionPoints/Now"));
		Click("MainMenu/Buttons/Skills");
		Assert.Equal("1/7", Text("Skills/ScrollView/Grid/SkillSlotCard"));
		Assert.Equal(3, Manager.Player.ShowSkillInventory()[0].mSkillXp);
	}

	[Fact]
	public void ActionPointsRiseWithTimeAndAfterTimeAway()
	{
		NewGame(1, "Zwerg");
		Player tPlayer = Manager.Player;
		Assert.Equal(10, tPlayer.actionPoints);
		// With one-second frames, 118 s give nothing and 120 s give one point; the finally block
		// restores the 1/30 s frame even if an assert fails.
		Driver.FrameTime = 1f;
		try
		{
			Driver.Advance(118);
			Assert.Equal(10, tPlayer.actionPoints);
			Driver.Advance(2);
		}
		finally
		{
			Driver.FrameTime = 1 / 30f;
		}
		Assert.Equal(11, tPlayer.actionPoints);
		Assert.Equal("11", Text("MainMenu/ActionPoints/Now"));
		Assert.Equal(11, PlayerPrefs.GetInt("Profile1PlayerActionPoints"));
		// The gain also saves the count and stamps the regeneration time as now.
		Assert.True((DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("Profile1LastAPDateTime"))).TotalSeconds < 5);

		// Seven minutes away give three points; the odd minute is dropped.
		PlayerPrefs.SetString("Profile1LastAPDateTime", DateTime.Now.AddMinutes(-7).ToString());
		Restart();
		Click("Profile1");
		// 11 + 3 = 14: 7 minutes at one point per 2 minutes give 3, with 1 minute left over.
		Assert.Equal(14, Manager.Player.actionPoints);
		Assert.Equal(14, PlayerPrefs.GetInt("Profile1PlayerActionPoints"));

		// A long time away fills up to the cap, no further.
		PlayerPrefs.SetString("Profile1LastAPDateTime", DateTime.Now.AddDays(-1).ToString());
		Restart();
		Click("Profile1");
		// A day away fills the points up to the cap of 30.
		Assert.Equal(30, Manager.Player.actionPoints);
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void GrantedAchievementPopsUpOnceAndShowsOnTheScreen()
	{
		NewGame(1, "Mensch");
		AchievementManager tAchievements = Manager.GetComponent<AchievementManager>();
		Manager.Player.Diamond = 5;
		// Passing 5 diamonds grants Earn_5Diamonds, while 7 stays short of 10; a single popup is
		// queued, carrying the achievement's number.
		Manager.Player.Diamond = 7;
		Assert.True(tAchievements.HasPlayerAchieved("Earn_5Diamonds"));
		Assert.False(tAchievements.HasPlayerAchieved("Earn_10Diamonds"));
		Assert.Single(Manager.popupEventList);
		Assert.Equal(tAchievements.GetAchievementNumber("Earn_5Diamonds"), Manager.popupEventList[0].GetValue());

		Click("MainMenu/Buttons/Achievements");
		Assert.Equal("Sparkle", Text("Achievements(Clone)/List/Earn_5Diamonds/Title"));
		// The achievements screen shows the earned one as 1 / 1 and the unearned one as 0 / 1.
		Assert.Equal("1 / 1", Text("Achievements(Clone)/List/Earn_5Diamonds/Progress"));
		Assert.Equal("0 / 1", Text("Achievements(Clone)/List/Earn_10Diamonds/Progress"));
		Assert.Equal("Loot 250 gold.", Text("Achievements(Clone)/List/250_Golddrop/Description"));
		Click("Achievements(Clone)/Back");
		Assert.True(Manager.CheckForMainMenu());
		Assert.Empty(Driver.Errors);
	}
}
