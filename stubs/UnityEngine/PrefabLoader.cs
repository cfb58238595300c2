// Reads a prefab (src/Resources/<path>.json) into a game object tree outside the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly string[] NodeKeys = { "name", "active", "pos", "scale", "components", "children" };
		static Dictionary<string, Type> types;

		class Context
		{
			public string path;
			public GameObject root;
			public List<Action> late;
		}

		internal static Type FindType(string name, string where)
		{
			if (types == null)
			{
				types = new Dictionary<string, Type>();
				foreach (Type t in typeof(Object).Assembly.GetTypes())
					if (!t.IsNested && (t.Namespace == null || t.Namespace == "UnityEngine") && !types.ContainsKey(t.Name))
						types[t.Name] = t;
			}
			Type type;
			if (!types.TryGetValue(name, out type))
				throw new InvalidDataException(where + ": unknown type " + name);
			return type;
		}

		// late collects the scene references ("@/A/B") to set once all roots exist; without it they stay null.
		internal static GameObject Build(string path, List<Action> late, Action<GameObject> created = null)
		{
			string file = Driver.ResourcesRoot == null ? null : Path.Combine(Driver.ResourcesRoot, path + ".json");
			if (file == null || !File.Exists(file))
				return null;
			var ctx = new Context { path = path, late = late };
			var parts = new List<(Component, JsonElement)>();
			ctx.root = Node(JsonDocument.Parse(File.ReadAllText(file)).RootElement, null, parts, ctx);
			if (created != null)
				created(ctx.root);
			foreach ((Component c, JsonElement data) in parts)
				SetMembers(c, data, ctx);
			return ctx.root;
		}

		static GameObject Node(JsonElement e, Transform parent, List<(Component, JsonElement)> parts, Context ctx)
		{
			JsonElement v;
			if (!e.TryGetProperty("name", out v))
				throw new InvalidDataException(ctx.path + ": an object without a name");
			var go = new GameObject(v.GetString(), false);
			foreach (JsonProperty p in e.EnumerateObject())
				if (Array.IndexOf(NodeKeys, p.Name) < 0)
					throw new InvalidDataException(ctx.path + ": " + go.name + " has an unknown key " + p.Name);
			if (e.TryGetProperty("active", out v))
				go.mActive = v.GetBoolean();
			if (e.TryGetProperty("pos", out v))
				go.transform.localPosition = (Vector3)Convert(v, typeof(Vector3), ctx, null);
			if (e.TryGetProperty("scale", out v))
				go.transform.localScale = (Vector3)Convert(v, typeof(Vector3), ctx, null);
			if (parent != null)
				go.transform.SetParentRaw(parent);
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					string where = ctx.path + ": " + go.name;
					Type t = FindType(c.GetProperty("type").GetString(), where);
					if (!typeof(Component).IsAssignableFrom(t) || t == typeof(Transform) || t.IsAbstract)
						throw new InvalidDataException(where + ": " + t.Name + " is not a component to add");
					parts.Add((go.Attach((Component)Activator.CreateInstance(t, true)), c));
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray())
					Node(c, go.transform, parts, ctx);
			return go;
		}

		static void SetMembers(object target, JsonElement data, Context ctx)
		{
			foreach (JsonProperty p in data.EnumerateObject())
			{
				if (p.Name == "type" && target is Component)
					continue;
				// "member:type" sets a member that is itself called type.
				string name = p.Name.StartsWith("member:") ? p.Name.Substring(7) : p.Name;
				MemberInfo m = null;
				for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
				{
					m = t.GetField(name, Members);
					PropertyInfo prop = m == null ? t.GetProperty(name, Members) : null;
					if (prop != null && prop.CanWrite)
						m = prop;
				}
				string where = ctx.path + ": " + (target is Component ? ((Component)target).name + "." : "") + target.GetType().Name + "." + p.Name;
				if (m == null)
					throw new InvalidDataException(where + ": no such member");
				FieldInfo f = m as FieldInfo;
				Action<object> set = value =>
				{
					if (f != null)
						f.SetValue(target, value);
					else
						((PropertyInfo)m).SetValue(target, value);
				};
				try
				{
					set(Convert(p.Value, f != null ? f.FieldType : ((PropertyInfo)m).PropertyType, ctx, set));
				}
				catch (Exception e) when (!(e is InvalidDataException))
				{
					throw new InvalidDataException(where + ": " + e.Message, e);
				}
			}
		}

		static object Convert(JsonElement v, Type t, Context ctx, Action<object> later)
		{
			if (v.ValueKind == JsonValueKind.Null)
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string))
				return v.GetString();
			if (t == typeof(bool))
				return v.GetBoolean();
			if (t.IsEnum)
				return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			if (t == typeof(int))
				return v.GetInt32();
			if (t == typeof(float))
				return v.GetSingle();
			if (t == typeof(double))
				return v.GetDouble();
			if (t == typeof(long))
				return v.GetInt64();
			if (t == typeof(Vector3))
				return new Vector3(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle());
			if (t == typeof(Color))
				return new Color(v[0].GetSingle(), v[1].GetSingle(), v[2].GetSingle(), v.GetArrayLength() > 3 ? v[3].GetSingle() : 1);
			if (t.IsArray)
			{
				Type et = t.GetElementType();
				Array a = Array.CreateInstance(et, v.GetArrayLength());
				int i = 0;
				foreach (JsonElement x in v.EnumerateArray())
				{
					int k = i++;
					a.SetValue(Convert(x, et, ctx, o => a.SetValue(o, k)), k);
				}
				return a;
			}
			if (Object.IsList(t))
			{
				Type et = t.GetGenericArguments()[0];
				var l = (IList)Activator.CreateInstance(t);
				foreach (JsonElement x in v.EnumerateArray())
				{
					int k = l.Count;
					l.Add(Convert(x, et, ctx, o => l[k] = o));
				}
				return l;
			}
			bool engineObject = typeof(Object).IsAssignableFrom(t);
			if (v.ValueKind == JsonValueKind.Object && (engineObject ? !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject)
				: t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false)))
			{
				object o = Activator.CreateInstance(t, true);
				SetMembers(o, v, ctx);
				return o;
			}
			if (engineObject && v.ValueKind == JsonValueKind.String)
				return Reference(v.GetString(), t, ctx, later);
			throw new InvalidDataException(ctx.path + ": cannot read " + v.GetRawText() + " as " + t.Name);
		}

		static object Reference(string s, Type t, Context ctx, Action<object> later)
		{
			if (s.StartsWith("res:"))
				return Resources.Load(s.Substring(4), t) ?? throw new InvalidDataException(ctx.path + ": no resource " + s);
			if (s.StartsWith("asset:"))
			{
				var o = (Object)Activator.CreateInstance(t, true);
				o.name = s.Substring(6);
				return o;
			}
			if (s.StartsWith("@/"))
			{
				if (ctx.late != null)
					ctx.late.Add(() => later(Pick(Driver.Find(s.Substring(1), false), t, ctx, s)));
				return null;
			}
			if (s.StartsWith("@"))
				return Pick(s.Length == 1 ? ctx.root.transform : ctx.root.transform.Find(s.Substring(1)), t, ctx, s);
			throw new InvalidDataException(ctx.path + ": unknown reference " + s);
		}

		static object Pick(object found, Type t, Context ctx, string s)
		{
			GameObject go = found is Transform ? ((Transform)found).gameObject : found as GameObject;
			object r = go is null ? null : t.IsAssignableFrom(typeof(GameObject)) ? go : (object)go.GetComponent(t);
			return r ?? throw new InvalidDataException(ctx.path + ": " + s + " has no " + t.Name);
		}
	}
}
