// Stand-in for the engine's rotation; only the identity is used.
namespace UnityEngine
{
	public struct Quaternion
	{
		public float w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}
}
