// Stand-in for a sound player: plays until stopped, or for a non-looping clip until its length has passed.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool playOnAwake = true;
		public float minDistance = 1;

		bool playing;
		float time;

		public bool isPlaying { get { return playing; } }

		public void Play()
		{
			playing = clip != null;
			time = 0;
		}

		public void Stop() { playing = false; }

		void Awake()
		{
			if (playOnAwake)
				Play();
		}

		void Update()
		{
			if (!playing || loop)
				return;
			time += Time.deltaTime;
			if (time >= clip.length)
				playing = false;
		}
	}
}
