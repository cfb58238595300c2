using UnityEngine;
using Xunit;

public class SaveTests : GameTest
{
	static AchievementManager MakeManager()
	{
		GameObject go = new GameObject("GameManager");
		go.SetActive(false);
		Achievement a = new GameObject("Gold").AddComponent<Achievement>();
		a.id = "250_Golddrop";
		a.maxValue = 3;
		a.transform.parent = go.transform;
		AchievementManager m = go.AddComponent<AchievementManager>();
		m.achievements = new[] { a };
		go.SetActive(true);
		return m;
	}

	[Fact]
	public void AchievementProgressIsKeptPerProfile()
	{
		AchievementManager m = MakeManager();
		Assert.Equal(1, m.IncrementAchievement("250_Golddrop"));
		Assert.False(m.GetAchievementFromList("250_Golddrop").achieved);
		Assert.Equal(3, m.IncrementAchievement("250_Golddrop", 2));
		Assert.True(m.IsAchievementAchieved("250_Golddrop"));
		Assert.True(m.GetAchievementFromList("250_Golddrop").achieved);

		GameManager.profile = 2;
		Assert.Equal(-1, m.GetAchievementProgress("250_Golddrop"));
		Assert.Equal(1, m.IncrementAchievement("250_Golddrop", 5));
		Assert.Equal(-1, m.IncrementAchievement("nope"));

		GameManager.profile = 1;
		Assert.Equal(3, m.GetAchievementProgress("250_Golddrop"));
		m.ClearAchievements();
		Assert.Equal(-1, m.GetAchievementProgress("250_Golddrop"));
	}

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
