// Stand-in for an animation clip: a name, a length in seconds and whether it loops.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
		public bool loop;
	}
}
