using UnityEngine;
using Xunit;

public class ScratchShop : GameTest
{
	[Fact]
	public void Explore()
	{
		PlayerPrefs.SetInt("Profile1TutorialDone", 1);
		Boot();
		System.Console.WriteLine(string.Join("\n", Driver.Errors));
		System.Console.WriteLine(NGUIDriver.Render());
	}
}
