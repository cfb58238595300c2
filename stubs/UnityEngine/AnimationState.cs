// Stand-in for the play state of one clip in an Animation; a missing state tests false.
namespace UnityEngine
{
	public class AnimationState
	{
		public int layer;
		public AnimationClip clip;

		public string name { get { return clip.name; } }

		public static implicit operator bool(AnimationState state) { return !ReferenceEquals(state, null); }
	}
}
