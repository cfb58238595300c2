// Stand-in for a sound asset; a blank clip has length 0.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}
}
