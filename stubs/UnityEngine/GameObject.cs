// Stand-in for the engine's game object: a named node holding a transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool mActive = true, inScene;
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool scene)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			if (scene)
			{
				inScene = true;
				Driver.roots.Add(this);
			}
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return mActive; } }

		public bool activeInHierarchy
		{
			get { return mActive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		// Active in a hierarchy that belongs to the scene: the state in which it gets messages.
		internal bool live
		{
			get
			{
				if (destroyed)
					return false;
				for (Transform t = transform; ; t = t.parent)
				{
					if (!t.gameObject.mActive)
						return false;
					if (t.parent is null)
						return t.gameObject.inScene;
				}
			}
		}

		public void SetActive(bool value)
		{
			if (mActive == value)
				return;
			bool was = live;
			mActive = value;
			Changed(was);
		}

		internal void Changed(bool was)
		{
			bool now = live;
			if (now && !was)
				Activate();
			else if (was && !now)
				Deactivate();
		}

		internal Component Attach(Component c)
		{
			c.mGameObject = this;
			components.Add(c);
			return c;
		}

		internal void Activate()
		{
			foreach (Component c in components.ToArray())
			{
				if (!live)
					return;
				if (!(c is Transform) && !c.destroyed)
					c.Enable();
			}
			foreach (Transform t in transform.children.ToArray())
				if (t.gameObject.mActive && live)
					t.gameObject.Activate();
		}

		internal void Deactivate()
		{
			foreach (Component c in components.ToArray())
			{
				c.Disable();
				Coroutine.StopAll(c);
			}
			foreach (Transform t in transform.children.ToArray())
				if (t.gameObject.mActive)
					t.gameObject.Deactivate();
		}

		internal void DestroyTree()
		{
			if (live)
				Deactivate();
			MarkDestroyed();
			if (transform.parent is null)
				Driver.roots.Remove(this);
			else
				transform.parent.children.Remove(transform);
			inScene = false;
		}

		void MarkDestroyed()
		{
			foreach (Component c in components.ToArray())
			{
				Coroutine.StopAll(c);
				if (c.awake)
					c.Invoke("OnDestroy");
				c.destroyed = true;
			}
			destroyed = true;
			foreach (Transform t in transform.children.ToArray())
				t.gameObject.MarkDestroyed();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className) { return AddComponent(PrefabLoader.FindType(className, "AddComponent")); }

		internal Component AddComponent(Type type)
		{
			if (!typeof(Component).IsAssignableFrom(type) || type == typeof(Transform) || type.IsAbstract)
				throw new ArgumentException("Cannot add " + type.Name + " as a component");
			Component c = Attach(Serialized((Component)Activator.CreateInstance(type, true)));
			if (live)
				c.Enable();
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in components)
				if (c is T)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return activeInHierarchy ? First<T>() : default(T);
		}

		T First<T>()
		{
			T found = GetComponent<T>();
			foreach (Transform t in transform.children)
				if (found == null && t.gameObject.mActive)
					found = t.gameObject.First<T>();
			return found;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			if (includeInactive || activeInHierarchy)
				Gather(list, includeInactive);
			return list.ToArray();
		}

		void Gather<T>(List<T> list, bool includeInactive)
		{
			list.AddRange(GetComponents<T>());
			foreach (Transform t in transform.children)
				if (includeInactive || t.gameObject.mActive)
					t.gameObject.Gather(list, includeInactive);
		}

		// Calls the method on every component; objects that are not active get no messages.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			// A method that no component has is passed over silently here. With its default
			// option, Unity logs an error when a message finds no receiver.
			foreach (Component c in components.ToArray())
				if (!(c is Transform) && !c.destroyed)
					c.Invoke(methodName, value);
		}

		public static GameObject Find(string name) { return Driver.Find(name, true); }
	}
}
