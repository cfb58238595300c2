using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
	static bool Shown(string path) { return Driver.Find(path) != null; }

	// Clicks the tutorial's continue button until the step is shown; a click on a line still
	// being spoken only completes it.
	static void NextUntil(string step)
	{
		for (int i = 0; i < 20 && !Shown("Tutorial/" + step); i++)
			Click("Tutorial/Next");
		Assert.True(Shown("Tutorial/" + step), "tutorial step " + step + " not reached");
	}

	[Fact]
	public void NewProfileRunsTheTutorialToTheCity()
	{
		Boot();
		GameManager gm = GameManager.Instance();
		Assert.StartsWith("Welcome", Driver.Find("Tutorial/Step1").GetComponent<UILabel>().text);
		NextUntil("Race");
		Assert.False(Shown("Tutorial/Next"));
		Click("Tutorial/Race/Elf");
		Driver.Advance(2f);
		Assert.Equal("An elf! Your intelligence makes your magic stronger.", Driver.Find("Tutorial/RaceLine").GetComponent<UILabel>().text);
		Assert.Equal(Player.Race.Elf, gm.Player.race);

		// The guided fight: the tutorial's own dungeon, the player at 60 hit points.
		NextUntil("Fight");
		Assert.False(Shown("Tutorial/Next"));
		Assert.True(gm.PrefightIsActive());
		Assert.Equal("Tutorial", gm.dungeon.name);
		Assert.Equal(60, gm.Player.HPNow);
		Assert.Equal("Level 1 Mosquito", Driver.Find("PreFight/Camera/Anchor/Prefight/Monster/MonsterName").GetComponent<UILabel>().text);
		Fight(gm);
		Assert.True(Shown("Tutorial/Round"));
		Assert.Equal(133, gm.Player.SkillSet[0].mMagicalPercent);
		Assert.True(gm.encounter.fighterTwo.HPNow <= 0);
		Click("PostFight/Loot/Pick");
		Assert.True(Shown("Tutorial/Won"));
		Assert.False(gm.PrefightIsActive());
		Assert.Equal(2, gm.Player.SkillSet[0].mSkillXp);
		NextUntil("End");
		Click("Tutorial/End/City");

		Assert.Null(gm.tutorial);
		Assert.False(gm.hiddenTut.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Profile1TutorialDone"));
		Assert.True(gm.CheckForMainMenu());
		Assert.Equal("Elf", Driver.Find("MainMenu/Race/Value").GetComponent<UILabel>().text);
		Assert.Equal("1", Driver.Find("MainMenu/Level/Value").GetComponent<UILabel>().text);
		Assert.Equal("Elementargeschoss", gm.Player.SkillSet[0].name);
		// What the tutorial gave is saved and loaded back.
		Assert.Equal(2, gm.Player.SkillSet[0].mSkillXp);
		Assert.True(gm.Player.PlayerXP > 0);
		Assert.Null(gm.dungeon);
		// The tutorial's player is handed over, not kept beside the loaded one.
		Assert.Single(Driver.Roots, r => r.GetComponent<Player>() != null);
		Assert.True(gm.cityDialog.gameObject.activeSelf);
		Assert.Empty(Driver.Errors);
	}

	void TutorialToCity(string pRace)
	{
		NextUntil("Race");
		Click("Tutorial/Race/" + pRace);
		NextUntil("Fight");
		Fight(GameManager.Instance());
		Click("PostFight/Loot/Pick");
		NextUntil("End");
		Click("Tutorial/End/City");
	}

	[Fact]
	public void TheTutorialTakesOverADeathInItsFight()
	{
		Boot();
		GameManager gm = GameManager.Instance();
		NextUntil("Race");
		Click("Tutorial/Race/Zwerg");
		NextUntil("Fight");
		Make<NullPlayerHP>("Faint");
		Assert.Equal(0, gm.Player.HPNow);
		Click("PreFight/Camera/Anchor/Prefight/StartCombat");
		for (int k = 0; k < 40 && !gm.PrefightIsActive(); k++)
			Driver.Advance(0.5f);

		// No death screen: the player stands again before the same monster, the tutorial waits on.
		Assert.True(gm.PrefightIsActive());
		Assert.False(gm.GUIDeathIsActive());
		Assert.Equal(gm.Player.GetMaxHP(), gm.Player.HPNow);
		Assert.True(Shown("Tutorial/Round"));
		Assert.True(Driver.Errors.Count == 0, string.Join("\n", Driver.Errors));
		Fight(gm);
		Click("PostFight/Loot/Pick");
		Assert.True(Shown("Tutorial/Won"));
	}

	[Fact]
	public void SecondNewProfileSkipsTheTutorialFromItsFirstLine()
	{
		Boot();
		TutorialToCity("Mensch");
		// The profile choice reloads the scene; the tutorial is back for a profile without it.
		Click("MainMenu/Buttons/Settings");
		Click("Settings(Clone)/Profiles");
		Click("Profile2");
		GameManager gm = GameManager.Instance();
		Assert.True(gm.tutorial.gameObject.activeSelf);
		Assert.True(Shown("Tutorial/Step1"));
		Click("Tutorial/Step1/Skip");
		Assert.Null(gm.tutorial);
		Assert.True(gm.tutSkipped);
		Click("Zwerg");
		Assert.True(gm.CheckForMainMenu());
		Assert.Equal("3", Text("MainMenu/Level/Value"));
		Assert.Equal("200", Text("MainMenu/Money/Gold/Value"));
		Assert.Equal("1", Text("MainMenu/Money/Diamond/Value"));
		// The starter kit: the weapon equipped from the inventory, two caps, Elementargeschoss.
		Assert.Equal(3, gm.Player.ShowInventory().Length);
		Assert.Same(gm.Player.mInventory, gm.Player.equipment.WeaponSlot.transform.parent);
		Assert.Equal("Elementargeschoss", gm.Player.ShowSkillInventory()[0].name);
		Assert.Equal(1, PlayerPrefs.GetInt("Profile2TutorialDone"));
		Assert.Equal("Mensch", PlayerPrefs.GetString("Profile1CharacterRace"));
		Assert.Empty(Driver.Errors);
	}

	[Fact]
	public void CityDialogShowsOnceAndNotAfterARestart()
	{
		Boot();
		TutorialToCity("Elf");
		GameManager gm = GameManager.Instance();
		Assert.True(gm.cityDialog.gameObject.activeSelf);
		for (int i = 0; i < 6 && gm.cityDialog.gameObject.activeSelf; i++)
			Next(gm.cityDialog);
		Assert.False(gm.cityDialog.gameObject.activeSelf);
		// Back in the city from a menu: no dialog.
		Click("MainMenu/Buttons/Settings");
		Click("Settings(Clone)/Back");
		gm.ShowMainMenu(true);
		Driver.Advance(0.5f);
		Assert.False(gm.cityDialog.gameObject.activeSelf);

		Restart();
		Click("Profile1");
		gm = GameManager.Instance();
		Assert.True(gm.CheckForMainMenu());
		Assert.False(gm.cityDialog.gameObject.activeSelf);
		Assert.DoesNotContain("Welcome to the city", NGUIDriver.Render());
		Assert.Empty(Driver.Errors);
	}
	// The scene with a profile past the tutorial, so no tutorial step runs beside the dialogs.
	static GameManager BootPastTutorial()
	{
		PlayerPrefs.SetInt("Profile1TutorialDone", 1);
		Boot();
		return GameManager.Instance();
	}

	static string Screen() { return NGUIDriver.Render(); }

	[Fact]
	public void SecondDialogWaitsBehindTheFirstThenShows()
	{
		GameManager gm = BootPastTutorial();
		DialogManager dm = GameObject.Find("Dialogs").GetComponent<DialogManager>();
		gm.cityDialog.gameObject.SetActive(true);
		Driver.Advance(0.5f);
		gm.lowHpDialog.gameObject.SetActive(true);
		Driver.Advance(0.5f);
		Assert.Contains("Welcome to the city!", Screen());
		Assert.DoesNotContain("Your hit points are low", Screen());
		Assert.Same(gm.cityDialog, dm.currentDialog);

		// Each line: the first click shows it whole, the second goes on.
		for (int i = 0; i < 6; i++)
			Next(gm.cityDialog);
		Assert.False(gm.cityDialog.gameObject.activeSelf);
		Driver.Advance(2f);
		Assert.Contains("Your hit points are low!", Screen());
		Assert.Same(gm.lowHpDialog, dm.currentDialog);

		// The line is whole by now, so one click ends it.
		Next(gm.lowHpDialog);
		Assert.False(gm.lowHpDialog.gameObject.activeSelf);
		Assert.False(dm.IsDialogActive());
		// The chain that queued them is gone, so the next dialog plays on its own.
		Assert.Null(dm.GetComponent<SequentialEventManager>());
		gm.firstTreasureDialog.gameObject.SetActive(true);
		Driver.Advance(2f);
		Assert.Contains("A treasure chest! Take what lies inside.", Screen());
		Assert.Same(gm.firstTreasureDialog, dm.currentDialog);
	}

	[Fact]
	public void TheMarketDialogQueuedBehindTheCitysSecondLinePlaysAfterIt()
	{
		NewGameInCity("Elf");
		GameManager gm = Manager;
		for (int i = 0; i < 4 && !Shown("Dialogs/cityDialog/2"); i++)
			Next(gm.cityDialog);
		Click("MainMenu/Buttons/Shop");
		ReadThrough(gm.cityDialog);
		Driver.Advance(2f);
		Assert.Contains("The market! Here you buy gear, potions and new skills for gold.", Screen());
		ReadThrough(gm.marketDialog);
		Assert.False(GameObject.Find("Dialogs").GetComponent<DialogManager>().IsDialogActive());
	}

	[Fact]
	public void SkipButtonCompletesTheLineThenEndsTheDialog()
	{
		GameManager gm = BootPastTutorial();
		gm.dungeonForest5Dialog.gameObject.SetActive(true);
		Driver.Step(3);
		UILabel line = GameObject.Find("Dialogs/dungeonForest5Dialog/1").GetComponent<UILabel>();
		Assert.NotEqual("Level 5! You are making good progress.", line.text);
		Assert.StartsWith(line.text, "Level 5! You are making good progress.");

		Click("Dialogs/dungeonForest5Dialog/1/Next");
		Assert.Equal("Level 5! You are making good progress.", line.text);
		Assert.True(line.gameObject.activeSelf);

		Click("Dialogs/dungeonForest5Dialog/1/Next");
		Assert.False(line.gameObject.activeSelf);
		Assert.StartsWith("Watch your", GameObject.Find("Dialogs/dungeonForest5Dialog/2").GetComponent<UILabel>().text);
		Click("Dialogs/dungeonForest5Dialog/2/Next");
		Click("Dialogs/dungeonForest5Dialog/2/Next");
		Assert.False(gm.dungeonForest5Dialog.gameObject.activeSelf);
		Assert.False(GameObject.Find("Dialogs").GetComponent<DialogManager>().IsDialogActive());
	}

	[Fact]
	public void LinesAreShownInTheProfileLanguage()
	{
		GameManager gm = BootPastTutorial();
		gm.SetLanguage("Deutsch");
		gm.lowMpDialog.gameObject.SetActive(true);
		Driver.Advance(3f);
		Assert.Contains("Dein Mana geht zur Neige! Ein Manatrank füllt es wieder auf.", Screen());
	}

	static void ReadThrough(SequentialEventManager pDialog)
	{
		for (int i = 0; i < 12 && pDialog.gameObject.activeSelf; i++)
			Next(pDialog);
		Assert.False(pDialog.gameObject.activeSelf);
	}

	// Clicks the Next button of the dialog's first line on show; each line has its own.
	static void Next(SequentialEventManager pDialog)
	{
		Click("Dialogs/" + pDialog.name + "/" + Array.Find(pDialog.sEvent, e => e.gameObject.activeSelf).name + "/Next");
	}

	// Fights round after round until the fight is over.
	static void Fight(GameManager gm)
	{
		for (int i = 0; i < 10 && gm.PrefightIsActive(); i++)
		{
			Click("PreFight/Camera/Anchor/Prefight/StartCombat");
			for (int k = 0; k < 40 && !gm.PrefightIsActive() && !gm.PostfightIsActive() && !gm.GUIDeathIsActive(); k++)
				Driver.Advance(0.5f);
		}
		Assert.True(gm.PostfightIsActive());
	}

	[Fact]
	public void LowHpHintShowsOnceAfterAFightThatLeavesThePlayerUnder35Percent()
	{
		NewGameInCity("Elf");
		GameManager gm = GameManager.Instance();
		ReadThrough(gm.cityDialog);
		Click("MainMenu/Buttons/Dungeon");
		ReadThrough(gm.dungeonDialog);
		Click("Wood");
		Click("Go");
		gm.dungeon.chanceOfFountain = gm.dungeon.chanceOfMerchant = gm.dungeon.chanceOfTreasure = 0;

		// A won fight that ends above 35 % of the hit points: no hint.
		Fight(gm);
		Assert.True(gm.Player.HPNow >= (int)(gm.Player.GetMaxHP() * 0.35f));
		Assert.False(gm.lowHpDialog.gameObject.activeSelf);
		Click("PostFight/Loot/Pick");

		gm.Player.HPNow = (int)(gm.Player.GetMaxHP() * 0.35f) + 1;
		Fight(gm);
		Assert.InRange(gm.Player.HPNow, 1, (int)(gm.Player.GetMaxHP() * 0.35f) - 1);
		Assert.True(gm.lowHpDialog.gameObject.activeSelf);
		Driver.Advance(3f);
		Assert.Contains("Your hit points are low! Drink a healing potion or return to the city.", NGUIDriver.Render());
		ReadThrough(gm.lowHpDialog);

		// Once only.
		Click("PostFight/Loot/Pick");
		gm.Player.HPNow = (int)(gm.Player.GetMaxHP() * 0.35f) + 1;
		Fight(gm);
		Assert.True(gm.Player.HPNow < (int)(gm.Player.GetMaxHP() * 0.35f));
		Assert.False(gm.lowHpDialog.gameObject.activeSelf);
		Assert.True(Driver.Errors.Count == 0, string.Join("\n", Driver.Errors));
	}

	static SequentialEvent MakeEvent(string condition, string value, bool skipIfUnmet, int timer, UIButton button)
	{
		GameObject go = new GameObject("Step");
		go.SetActive(false);
		SequentialEvent e = go.AddComponent<SequentialEvent>();
		e.activateCondition = condition;
		e.conditionValue = value;
		e.skipIfUnmet = skipIfUnmet;
		e.timedFinish = timer;
		e.theButton = button;
		e.activate = new[] { new GameObject("Shown") };
		e.activate[0].SetActive(false);
		e.setCondition = "StepRan";
		e.setValue = "yes";
		return e;
	}

	[Fact]
	public void SequentialEventRunsOnlyWhenItsConditionHolds()
	{
		GameManager gm = BootPastTutorial();
		UIButton button = Make<UIButton>("Button");

		// Unmet and waiting: nothing is shown until the global matches, then it runs late and
		// waits for its button.
		SequentialEvent wait = MakeEvent("Door", "open", false, -1, button);
		wait.gameObject.SetActive(true);
		Driver.Advance(0.2f);
		Assert.False(wait.activate[0].activeSelf);
		Assert.False(wait.Finished);
		Assert.Equal("", gm.Globals.GetGlobal("StepRan"));
		gm.Globals.SetGlobal("Door", "open");
		Driver.Advance(0.1f);
		Assert.True(wait.activate[0].activeSelf);
		Assert.Equal("yes", gm.Globals.GetGlobal("StepRan"));
		Assert.False(wait.Finished);
		Assert.True(NGUIDriver.Click("Button"));
		Assert.True(wait.Finished);

		// Unmet with skipIfUnmet: finished at once, nothing run.
		SequentialEvent skip = MakeEvent("Window", "open", true, -1, null);
		skip.gameObject.SetActive(true);
		Assert.True(skip.Finished);
		Assert.False(skip.activate[0].activeSelf);

		// Late run without button or timer: nothing to wait for.
		SequentialEvent late = MakeEvent("Window", "open", false, -1, null);
		late.gameObject.SetActive(true);
		Driver.Advance(0.1f);
		Assert.False(late.Finished);
		gm.Globals.SetGlobal("Window", "open");
		Driver.Advance(0.05f);
		Assert.True(late.Finished);
		Assert.True(late.activate[0].activeSelf);
	}

	[Fact]
	public void SequentialEventTimerCountsFixedStepsWhileItsConditionHolds()
	{
		GameManager gm = BootPastTutorial();
		UIButton button = Make<UIButton>("Button");
		int clicks = 0;
		button.gameObject.AddComponent<ClickCounter>().onClick = () => clicks++;

		SequentialEvent timed = MakeEvent("Clock", "on", false, 5, button);
		timed.gameObject.SetActive(true);
		Driver.Advance(0.5f);
		Assert.Equal(5, timed.timedFinish);
		Assert.False(timed.Finished);

		gm.Globals.SetGlobal("Clock", "on");
		Driver.Step(1);
		Assert.InRange(timed.timedFinish, 1, 4);
		Assert.False(timed.Finished);
		Assert.Equal(0, clicks);
		Driver.Advance(0.1f);
		Assert.True(timed.Finished);
		Assert.Equal(0, timed.timedFinish);
		// The timer clicks the button once, which also finishes the event through SEventButton.
		Assert.Equal(1, clicks);

		// Without a button, a clicked object without one does not finish it; the timer does.
		SequentialEvent clock = MakeEvent("", "", false, 3, null);
		clock.click = new[] { new GameObject("Plain") };
		clock.gameObject.SetActive(true);
		Assert.False(clock.Finished);
		Driver.Advance(0.1f);
		Assert.True(clock.Finished);
	}
}

public class ClickCounter : MonoBehaviour
{
	public System.Action onClick;
	void OnClick() { onClick(); }
}
