// Stand-in for the legacy animation player: one clip plays at a time, on game time, with a queue.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum QueueMode { CompleteOthers, PlayNow }

	public enum PlayMode { StopSameLayer, StopAll }

	public class Animation : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();

		List<AnimationState> states;
		List<AnimationState> queue = new List<AnimationState>();
		AnimationState current;
		float time;

		public AnimationState this[string name]
		{
			get
			{
				if (states == null)
				{
					states = new List<AnimationState>();
					foreach (AnimationClip c in clips)
						if (c != null)
							states.Add(new AnimationState { clip = c });
				}
				return states.Find(s => s.name == name);
			}
		}

		public bool isPlaying { get { return current != null; } }

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s ? s.clip : null;
		}

		public bool IsPlaying(string name) { return current != null && current.name == name; }

		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }

		/// <summary>
		/// The mode is ignored here: this stub keeps one clip at a time on any layer, while Unity
		/// follows StopSameLayer and StopAll.
		/// </summary>
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (!s)
				return false;
			queue.Clear();
			current = s;
			time = 0;
			return true;
		}

		public void PlayQueued(string name) { PlayQueued(name, QueueMode.CompleteOthers); }

		public void PlayQueued(string name, QueueMode mode)
		{
			AnimationState s = this[name];
			if (!s)
				return;
			if (current == null || mode == QueueMode.PlayNow)
				Play(name);
			else
				queue.Add(s);
		}

		public void Stop()
		{
			queue.Clear();
			current = null;
		}

		void Update()
		{
			if (current == null || current.clip.loop)
				return;
			time += Time.deltaTime;
			if (time < current.clip.length)
				return;
			current = null;
			time = 0;
			if (queue.Count > 0)
			{
				current = queue[0];
				queue.RemoveAt(0);
			}
		}
	}
}
