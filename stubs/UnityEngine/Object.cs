// Stand-in for the engine's base object: names, deferred destruction, copies and lookups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		internal static List<Object> destroyQueue = new List<Object>();
		internal bool destroyed;
		string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		public static void Destroy(Object obj)
		{
			if (obj != null)
				destroyQueue.Add(obj);
		}

		internal static void FlushDestroyed()
		{
			for (int i = 0; i < destroyQueue.Count; i++)
				DestroyNow(destroyQueue[i]);
			destroyQueue.Clear();
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject)
				((GameObject)obj).DestroyTree();
			else if (obj is Transform)
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component)
				((Component)obj).DestroyComponent();
			else
				obj.destroyed = true;
		}

		public static Object Instantiate(Object original) { return Copy(original, null, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Copy(original, position, rotation); }

		static Object Copy(Object original, Vector3? position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject src = original is Component ? ((Component)original).gameObject : original as GameObject;
			if (src == null)
			{
				Object o = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, o, map);
				o.name = original.name + "(Clone)";
				return o;
			}
			GameObject copy = CloneTree(src, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform))
					CopyFields(kv.Key, kv.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.rotation = position.HasValue ? rotation : src.transform.rotation;
			copy.inScene = true;
			Driver.roots.Add(copy);
			if (copy.activeSelf)
				copy.Activate();
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false);
			go.mActive = src.mActive;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			foreach (Component c in src.components)
				if (!(c is Transform))
					map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in src.transform.children)
				CloneTree(child.gameObject, map).transform.SetParentRaw(go.transform);
			return go;
		}

		// Copies what the engine would serialize: public fields, and private ones marked to be kept.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
				&& t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				bool priv = t.IsDefined(typeof(SerializePrivateVariables), false);
				foreach (FieldInfo f in t.GetFields(Fields))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.Name.StartsWith("<")
						&& (f.IsPublic || priv || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
						f.SetValue(to, CloneValue(f.GetValue(from), map));
			}
			if (from is Behaviour)
				((Behaviour)to).mEnabled = ((Behaviour)from).mEnabled;
		}

		// The engine's serializer never leaves a script's serialized string, array or list null: a new component has "", [] and an empty list.
		internal static Component Serialized(Component c)
		{
			if (!(c is MonoBehaviour))
				return c;
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				bool priv = t.IsDefined(typeof(SerializePrivateVariables), false);
				foreach (FieldInfo f in t.GetFields(Fields))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.Name.StartsWith("<") && f.GetValue(c) == null
						&& (f.IsPublic || priv || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
					{
						// Only strings, arrays and lists get filled in. A null field of a custom
						// Serializable class stays null here, whereas Unity's serializer, which
						// keeps no null for such classes, gives it a new instance.
						if (f.FieldType == typeof(string))
							f.SetValue(c, "");
						else if (f.FieldType.IsArray)
							f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
						else if (IsList(f.FieldType))
							f.SetValue(c, Activator.CreateInstance(f.FieldType));
					}
			}
			return c;
		}

		internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (IsList(t))
				return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType && t.Namespace == "UnityEngine")
				return true;
			return t.Assembly == typeof(Object).Assembly && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false);
		}

		static object CloneValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null || v is string)
				return v;
			if (v is Object)
			{
				Object n;
				return map.TryGetValue((Object)v, out n) ? n : v;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || (t.IsValueType && t.Namespace == "UnityEngine"))
				return v;
			if (v is Array)
			{
				var a = (Array)v;
				Array b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					b.SetValue(CloneValue(a.GetValue(i), map), i);
				return b;
			}
			if (IsList(t))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v)
					l.Add(CloneValue(x, map));
				return l;
			}
			object c = t.IsValueType ? v : Activator.CreateInstance(t, true);
			CopyFields(v, c, map);
			return c;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Driver.Collect(true))
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c))
						return c;
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static bool operator ==(Object a, Object b)
		{
			if (a is null)
				return b is null || b.destroyed;
			if (b is null)
				return a.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !(o == null); }

		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }
	}
}
