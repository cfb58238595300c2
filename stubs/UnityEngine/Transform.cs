// Stand-in for the engine's transform: position in a parent-child tree (rotation and scale do not move children).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform mParent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		internal Transform() { }

		public Vector3 position
		{
			get { return mParent is null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent is null ? value : value - mParent.position; }
		}

		public Transform root { get { return mParent is null ? this : mParent.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (ReferenceEquals(value, mParent))
					return;
				GameObject go = gameObject;
				bool was = go.live, scene = root.gameObject.inScene;
				Vector3 world = position;
				if (mParent is null)
					Driver.roots.Remove(go);
				else
					mParent.children.Remove(this);
				mParent = null;
				go.inScene = false;
				if (value is null)
				{
					go.inScene = scene;
					if (scene)
						Driver.roots.Add(go);
				}
				else
					SetParentRaw(value);
				position = world;
				go.Changed(was);
			}
		}

		internal void SetParentRaw(Transform parent)
		{
			mParent = parent;
			parent.children.Add(this);
		}

		// Children by name along a path, inactive ones included.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.gameObject.name == part);
				if (t is null)
					return null;
			}
			return t;
		}

		/// <summary>
		/// Adds to localPosition unrotated; Unity's default moves along the object's own axes.
		/// </summary>
		public void Translate(Vector3 translation) { localPosition += translation; }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
