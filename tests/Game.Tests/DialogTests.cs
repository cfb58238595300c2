using UnityEngine;
using Xunit;

public class DialogTests : GameTest
{
	[Fact]
	public void Explore()
	{
		PlayerPrefs.SetInt("Profile1TutorialDone", 1);
		Boot();
		GameManager gm = GameManager.Instance();
		System.Console.WriteLine(string.Join("\n", Driver.Errors).Substring(0, System.Math.Min(2000, string.Join("\n", Driver.Errors).Length)));
		gm.cityDialog.gameObject.SetActive(true);
		Driver.Advance(0.5f);
		gm.lowHpDialog.gameObject.SetActive(true);
		Driver.Advance(0.5f);
		System.Console.WriteLine(NGUIDriver.Render());
		for (int i = 0; i < 12; i++) {
			NGUIDriver.Click("Dialogs/cityDialog/Next"); Driver.Advance(0.5f);
			NGUIDriver.Click("Dialogs/lowHpDialog/Next"); Driver.Advance(0.5f);
			System.Console.WriteLine("---" + i + "\n" + NGUIDriver.Render());
		}
		System.Console.WriteLine(string.Join("\n", Driver.Errors).Substring(0, System.Math.Min(2000, string.Join("\n", Driver.Errors).Length)));
	}
}
