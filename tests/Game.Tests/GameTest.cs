using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine, memory-only PlayerPrefs, a fixed random seed and profile 1.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Driver.Reset();
		UnityEngine.Random.InitState(7);
		GameManager.profile = 1;
	}

	public virtual void Dispose()
	{
		Driver.Reset();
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

	protected static T Make<T>(string name = "Test") where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}
}
