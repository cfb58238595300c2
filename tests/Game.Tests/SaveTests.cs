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
}
