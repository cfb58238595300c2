// Stand-in for the engine's key names.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		B = 98,
		D = 100,
		E = 101,
		G = 103,
	}
}
