// Stand-in for saved settings: kept in a JSON file chosen by the driver (memory only without one).
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		internal class Store
		{
			public Dictionary<string, int> Int { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> Float { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> String { get; set; } = new Dictionary<string, string>();
		}

		static Store store = new Store();
		static string path;

		internal static string Path
		{
			get { return path; }
			set
			{
				path = value;
				store = path != null && File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
			}
		}

		public static int GetInt(string key)
		{
			int v;
			return store.Int.TryGetValue(key, out v) ? v : 0;
		}

		public static float GetFloat(string key)
		{
			float v;
			return store.Float.TryGetValue(key, out v) ? v : 0;
		}

		public static string GetString(string key)
		{
			string v;
			return store.String.TryGetValue(key, out v) ? v : "";
		}

		public static void SetInt(string key, int value)
		{
			Remove(key);
			store.Int[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			Remove(key);
			store.Float[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Remove(key);
			store.String[key] = value ?? "";
			Save();
		}

		public static bool HasKey(string key) { return store.Int.ContainsKey(key) || store.Float.ContainsKey(key) || store.String.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Remove(key))
				Save();
		}

		static bool Remove(string key) { return store.Int.Remove(key) | store.Float.Remove(key) | store.String.Remove(key); }

		/// <summary>
		/// The file is written on every change. Unity keeps changes in memory and writes them when
		/// the application quits or when PlayerPrefs.Save is called.
		/// </summary>
		static void Save()
		{
			if (path != null)
				File.WriteAllText(path, JsonSerializer.Serialize(store));
		}
	}
}
