// The host's side of the engine stand-in: scenes, frames, input and inspection, for the start program and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Driver
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static int frame;
		internal static string pendingScene;
		static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		static double fixedTime, unscaledTime;
		static string resourcesRoot;
		static TextWriter log = TextWriter.Null;

		public static float FrameTime { get; set; } = 1 / 30f;
		public static bool QuitRequested { get; set; }
		public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;
		public static int LoadedScene { get; private set; } = -1;
		public static string LoadedSceneName { get; private set; } = "";
		public static List<string> Errors { get; } = new List<string>();
		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }
		public static List<string> GuiLines { get { return new List<string>(GUILayout.lines); } }
		public static TextWriter Log { get { return log; } set { log = value ?? TextWriter.Null; } }
		public static string PrefsPath { get { return PlayerPrefs.Path; } set { PlayerPrefs.Path = value; } }

		// src/Resources, found upwards from the working folder or the program's folder unless set.
		public static string ResourcesRoot
		{
			get
			{
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (var d = new DirectoryInfo(start); resourcesRoot == null && d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources")) || File.Exists(Path.Combine(d.FullName, "src", "Scenes.json")))
							resourcesRoot = Path.Combine(d.FullName, "src", "Resources");
				return resourcesRoot;
			}
			set { resourcesRoot = value; }
		}

		public static List<string> SceneNames { get { return new List<string>(Scenes().Keys); } }

		static Dictionary<string, string[]> Scenes()
		{
			string file = Path.Combine(ResourcesRoot ?? ".", "..", "Scenes.json");
			return JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file));
		}

		public static void Reset()
		{
			foreach (GameObject go in Collect(false))
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			roots.Clear();
			Object.destroyQueue.Clear();
			Coroutine.running.Clear();
			Resources.cache.Clear();
			PlayerPrefs.Path = null;
			heldKeys.Clear();
			Input.keys.Clear();
			GUILayout.BeginPass();
			GUILayout.EndPass();
			Time.now = fixedTime = unscaledTime = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			frame = 0;
			pendingScene = null;
			QuitRequested = false;
			SystemLanguage = SystemLanguage.English;
			LoadedScene = -1;
			LoadedSceneName = "";
			Errors.Clear();
		}

		// Replaces the scene by the named one's root prefabs; Awake and OnEnable run now, Start with the next frame.
		public static void LoadScene(string name)
		{
			Dictionary<string, string[]> scenes = Scenes();
			if (!scenes.ContainsKey(name))
				throw new ArgumentException("No scene " + name + " in Scenes.json");
			foreach (GameObject go in roots.ToArray())
				Object.DestroyNow(go);
			Object.destroyQueue.Clear();
			LoadedScene = new List<string>(scenes.Keys).IndexOf(name);
			LoadedSceneName = name;
			var late = new List<Action>();
			var made = new List<GameObject>();
			foreach (string path in scenes[name])
			{
				GameObject go = PrefabLoader.Build(path, late) ?? throw new FileNotFoundException("No prefab " + path + " for scene " + name);
				go.inScene = true;
				roots.Add(go);
				made.Add(go);
			}
			foreach (Action a in late)
				a();
			foreach (GameObject go in made)
				if (go.live)
					go.Activate();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++)
				Frame();
		}

		public static void Advance(float seconds)
		{
			double end = unscaledTime + seconds - 1e-6;
			while (unscaledTime < end)
				Frame();
		}

		static void Frame()
		{
			frame++;
			Input.keys = heldKeys;
			heldKeys = new HashSet<KeyCode>();
			unscaledTime += FrameTime;
			// Each frame lasts exactly FrameTime, scaled by timeScale. In Unity, deltaTime instead
			// follows the real time the last frame took.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (Component c in Enabled())
				if (c.onEnabled && !c.started)
				{
					c.started = true;
					var routine = c.Invoke("Start") as System.Collections.IEnumerator;
					if (routine != null && c is MonoBehaviour)
						((MonoBehaviour)c).StartCoroutine(routine);
				}
			float delta = Time.deltaTime;
			Time.deltaTime = 0.02f;
			for (; fixedTime + 0.02 <= Time.now + 1e-6; fixedTime += 0.02)
				Message("FixedUpdate");
			Time.deltaTime = delta;
			Message("Update");
			Coroutine.StepAll();
			Message("LateUpdate");
			GUILayout.BeginPass();
			// OnGUI runs once per frame here. Unity calls it at least twice a frame, for the
			// layout and repaint events, and again for each input event.
			Message("OnGUI");
			GUILayout.EndPass();
			Object.FlushDestroyed();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
			Input.keys.Clear();
		}

		static void Message(string message)
		{
			foreach (Component c in Enabled())
				if (c.onEnabled && c.started)
					c.Invoke(message);
		}

		static List<Component> Enabled()
		{
			var list = new List<Component>();
			foreach (GameObject go in Collect(true))
				foreach (Component c in go.components)
					if (c.onEnabled)
						list.Add(c);
			return list;
		}

		// Scene objects depth-first in root order, skipping inactive branches if asked.
		internal static List<GameObject> Collect(bool activeOnly)
		{
			var list = new List<GameObject>();
			foreach (GameObject go in roots.ToArray())
				Walk(go, activeOnly, list);
			return list;
		}

		static void Walk(GameObject go, bool activeOnly, List<GameObject> list)
		{
			if (activeOnly && !go.activeSelf)
				return;
			list.Add(go);
			foreach (Transform t in go.transform.children)
				Walk(t.gameObject, activeOnly, list);
		}

		// "/A/B" from a root, "A/B" ending anywhere, or a bare name; the first match depth-first.
		internal static GameObject Find(string path, bool activeOnly)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in Collect(activeOnly))
			{
				Transform t = go.transform;
				int i = parts.Length - 1;
				for (; i >= 0 && !(t is null) && t.gameObject.name == parts[i]; i--)
					t = t.parent;
				if (i < 0 && (!path.StartsWith("/") || t is null))
					return go;
			}
			return null;
		}

		public static GameObject Find(string pathOrName) { return Find("/" + pathOrName.TrimStart('/'), true) ?? Find(pathOrName.TrimStart('/'), true); }

		/// <summary>
		/// The keys count as held only during the one frame this steps, so GetKey and GetKeyDown
		/// both see them then and never after. In Unity, GetKey stays true for as long as a key is
		/// held, and GetKeyDown is true only on its first frame.
		/// </summary>
		public static void Key(params KeyCode[] keys)
		{
			heldKeys.UnionWith(keys);
			Step();
		}

		public static void PressGuiButton(string text) { GUILayout.press = text; }

		public static void SetGuiSlider(int index, float value) { GUILayout.sliders[index] = value; }
	}
}
