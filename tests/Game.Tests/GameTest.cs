using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, PlayerPrefs in a temporary file, a fixed random seed and
/// profile 1. A test fails when the game logged an exception during it.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string mPrefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".json");
	readonly System.Collections.Generic.List<string> mExceptions = new System.Collections.Generic.List<string>();

	protected GameTest()
	{
		Driver.Reset();
		Driver.PrefsPath = mPrefs;
		UnityEngine.Random.InitState(7);
		GameManager.profile = 1;
	}

	public virtual void Dispose()
	{
		ResetEngine();
		File.Delete(mPrefs);
		Assert.True(mExceptions.Count == 0, string.Join("\n", mExceptions));
	}

	protected static GameManager Manager { get { return GameManager.Instance(); } }

	// The engine emptied, the exceptions the game logged so far kept for Dispose.
	void ResetEngine()
	{
		mExceptions.AddRange(Driver.Errors.FindAll(e => System.Text.RegularExpressions.Regex.IsMatch(e, @"^\w*Exception: ")));
		Driver.Reset();
	}

	/// <summary>
	/// A start with the prefs file as the last run left it.
	/// </summary>
	protected void Restart()
	{
		ResetEngine();
		Driver.PrefsPath = mPrefs;
		Boot();
	}

	/// <summary>
	/// Starts the game as the start program does: scene "Preload", which loads "ReleaseIOS".
	/// </summary>
	protected static void Boot()
	{
		Driver.LoadScene("Preload");
		Driver.Advance(0.5f);
	}

	/// <summary>
	/// A new English profile 1 of the given race in the city, the tutorial skipped (level 3, 200
	/// gold, one diamond, the starter kit).
	/// </summary>
	protected static void NewGameInCity(string pRace)
	{
		PlayerPrefs.SetString("GameLanguage", "English");
		Boot();
		Click("Profile1");
		Click("Tutorial/Step1/Skip");
		Click(pRace);
	}

	protected static void Click(string path)
	{
		Assert.True(NGUIDriver.Click(path), "nothing to click at " + path);
		Driver.Advance(0.5f);
	}

	protected static string Text(string path)
	{
		GameObject go = Driver.Find(path);
		Assert.True(go != null, "no object at " + path);
		return go.GetComponent<UILabel>().text;
	}

	protected static T Make<T>(string name = "Test") where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}
}
