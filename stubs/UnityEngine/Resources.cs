// Stand-in for loading assets by path: prefabs from src/Resources/<path>.json, text from .txt, blank art.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>
		/// Asks for a GameObject, where Unity's one-argument Load accepts any Object type.
		/// </summary>
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance;
			bool prefab = type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type);
			string key = prefab ? path : type.Name + ":" + path;
			Object asset;
			if (!cache.TryGetValue(key, out asset))
			{
				if (prefab)
					asset = PrefabLoader.Build(path, null, go => cache[key] = go);
				else if (type == typeof(TextAsset))
				{
					string file = Driver.ResourcesRoot == null ? null : Path.Combine(Driver.ResourcesRoot, path + ".txt");
					if (file != null && File.Exists(file))
						asset = cache[key] = new TextAsset { text = File.ReadAllText(file), name = Path.GetFileName(path) };
				}
				else
				{
					// A blank object even when no file exists; Unity gives null.
					asset = cache[key] = (Object)Activator.CreateInstance(type, true);
					asset.name = Path.GetFileName(path);
				}
			}
			if (asset is null || !prefab || type.IsAssignableFrom(typeof(GameObject)))
				return asset;
			return ((GameObject)asset).GetComponent(type);
		}
	}
}
