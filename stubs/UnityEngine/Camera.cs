// Stand-in for a camera; nothing is drawn, so screen points equal world points.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 1;

		// The first enabled camera on an active object in the scene.
		public static Camera main
		{
			get
			{
				foreach (GameObject root in Driver.Roots)
					foreach (Camera c in root.GetComponentsInChildren<Camera>())
						if (c.enabled)
							return c;
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}
}
