// Stand-in for the running application: scene loading, quitting, links and language, all handled by the driver.
namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get { return Driver.LoadedScene; } }
		public static string loadedLevelName { get { return Driver.LoadedSceneName; } }
		public static SystemLanguage systemLanguage { get { return Driver.SystemLanguage; } }

		public static void LoadLevel(int index)
		{
			var names = Driver.SceneNames;
			if (index >= 0 && index < names.Count)
				LoadLevel(names[index]);
			else
				Debug.LogError("Level index " + index + " is not in the build.");
		}

		public static void LoadLevel(string name)
		{
			if (Driver.SceneNames.Contains(name))
				Driver.pendingScene = name;
			else
				Debug.LogError("Level '" + name + "' is not in the build.");
		}

		public static void Quit() { Driver.QuitRequested = true; }

		public static void OpenURL(string url)
		{
			// Only logs the link here, where Unity opens it in the browser.
			Driver.Log.WriteLine("OpenURL: " + url);
		}
	}
}
