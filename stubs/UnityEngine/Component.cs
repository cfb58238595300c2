// Stand-in for the engine's component: a part of a game object that receives messages by name.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal GameObject mGameObject;
		internal bool awake, started, onEnabled;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name
		{
			get { return mGameObject != null ? mGameObject.name : base.name; }
			set { if (mGameObject != null) mGameObject.name = value; else base.name = value; }
		}
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		internal virtual bool isEnabled { get { return true; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		/// <summary>
		/// A missing method passes silently in this stub; Unity's SendMessage logs an error by
		/// default when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value = null) { mGameObject.SendMessage(methodName, value); }

		// Calls the method of that name, of any visibility, declared lowest in the class chain.
		internal object Invoke(string message, object arg = null)
		{
			MethodInfo m;
			Type type = GetType();
			if (!methods.TryGetValue((type, message), out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					foreach (MethodInfo x in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (x.Name == message && !x.IsGenericMethodDefinition && x.GetParameters().Length <= 1
							&& (m == null || x.GetParameters().Length == 0))
							m = x;
				methods[(type, message)] = m;
			}
			if (m == null)
				return null;
			try
			{
				return m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				return null;
			}
		}

		internal void Enable()
		{
			if (!awake)
			{
				awake = true;
				Invoke("Awake");
			}
			if (isEnabled && !onEnabled && !destroyed && mGameObject.live)
			{
				onEnabled = true;
				Invoke("OnEnable");
			}
		}

		internal void Disable()
		{
			if (onEnabled)
			{
				onEnabled = false;
				Invoke("OnDisable");
			}
		}

		internal void DestroyComponent()
		{
			Disable();
			Coroutine.StopAll(this);
			if (awake)
				Invoke("OnDestroy");
			destroyed = true;
			mGameObject.components.Remove(this);
		}
	}
}
