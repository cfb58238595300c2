// Stand-in for a particle effect: plays until stopped, or for a non-looping effect until its duration has passed.
namespace UnityEngine
{
	public class ParticleSystem : Behaviour
	{
		public float duration = 1;
		public bool loop;

		bool playing;
		float time;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = true;
			time = 0;
		}

		public void Stop() { playing = false; }

		void Update()
		{
			if (!playing || loop)
				return;
			time += Time.deltaTime;
			if (time >= duration)
				playing = false;
		}
	}
}
