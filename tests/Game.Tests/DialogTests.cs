using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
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
			Click("Dialogs/cityDialog/Next");
		Assert.False(gm.cityDialog.gameObject.activeSelf);
		Driver.Advance(2f);
		Assert.Contains("Your hit points are low!", Screen());
		Assert.Same(gm.lowHpDialog, dm.currentDialog);

		// The line is whole by now, so one click ends it.
		Click("Dialogs/lowHpDialog/Next");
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
	public void SkipButtonCompletesTheLineThenEndsTheDialog()
	{
		GameManager gm = BootPastTutorial();
		gm.dungeonForest5Dialog.gameObject.SetActive(true);
		Driver.Step(3);
		UILabel line = GameObject.Find("Dialogs/dungeonForest5Dialog/1").GetComponent<UILabel>();
		Assert.NotEqual("Level 5! You are making good progress.", line.text);
		Assert.StartsWith(line.text, "Level 5! You are making good progress.");

		Click("Dialogs/dungeonForest5Dialog/Next");
		Assert.Equal("Level 5! You are making good progress.", line.text);
		Assert.True(line.gameObject.activeSelf);

		Click("Dialogs/dungeonForest5Dialog/Next");
		Assert.False(line.gameObject.activeSelf);
		Assert.StartsWith("Watch your", GameObject.Find("Dialogs/dungeonForest5Dialog/2").GetComponent<UILabel>().text);
		Click("Dialogs/dungeonForest5Dialog/Next");
		Click("Dialogs/dungeonForest5Dialog/Next");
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
	}
}

public class ClickCounter : MonoBehaviour
{
	public System.Action onClick;
	void OnClick() { onClick(); }
}
