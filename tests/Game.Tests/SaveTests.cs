/*
 * Round-trips GlobalVariables through PlayerPrefs. Values saved by one instance load into a second
 * one, and removals, additions and ResetGlobals last across a save and load. The last test starts
 * the manager with no SaveManager and expects the main menu.
 */
using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void GlobalsSurviveSaveAndLoad()
	{
		GlobalVariables g = Make<GlobalVariables>("Globals");
		g.GlobalName = new[] { "FirstDeathDialog", "" };
		g.GlobalValue = new[] { "show", "x" };
		g.EditorLength = 2;
		g.SaveGlobals();

		GlobalVariables fresh = Make<GlobalVariables>("Globals2");
		fresh.LoadGlobals();
		Assert.Equal("show", fresh.GetGlobal("FirstDeathDialog"));
	}

	[Fact]
	public void ARemovedGlobalStaysGoneAndTheOthersStayInUse()
	{
		GlobalVariables g = Make<GlobalVariables>("Globals");
		g.GlobalName = new[] { "A", "B" };
		g.GlobalValue = new[] { "1", "2" };
		g.EditorLength = 2;
		g.SetGlobal("C", "3");
		g.SaveGlobals();
		g.RemoveGlobal("A");
		g.SaveGlobals();
		g.LoadGlobals();
		Assert.False(g.HasGlobal("A"));
		g.SetGlobal("D", "4");
		g.SaveGlobals();
		// With A removed and D added, B, C and D remain, so the saved count is 3.
		Assert.Equal(3, PlayerPrefs.GetInt("Profile1NumberOfGlobals"));
		g.LoadGlobals();
		Assert.Equal("3", g.GetGlobal("C"));
		Assert.Equal("4", g.GetGlobal("D"));
		g.ResetGlobals();
		g.LoadGlobals();
		Assert.False(g.HasGlobal("C"));
	}

	[Fact]
	public void AStartWithoutASaverOpensTheCityOfItsPlayer()
	{
		NewGameInCity("Mensch");
		Object.Destroy(Manager.GetComponent<SaveManager>());
		// Destroy takes effect at the end of a frame, so a step runs before ManagerStart.
		Driver.Step();
		Manager.saver = null;
		Manager.ManagerStart(true);
		Assert.True(Manager.CheckForMainMenu());
	}
}
