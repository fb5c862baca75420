// Stand-in for the Unity engine's audio: an AudioClip is a name and a length; an AudioSource holds
// its clip, volume, pitch, loop and play state (a non-looping clip stops when its length has played,
// counted in scaled time times pitch); AudioListener.volume is a plain value. No sound is made.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour, ITicking
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public float time;
		bool playing, autoPlayed;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = clip != null; time = 0f; }
		public void Stop() { playing = false; time = 0f; }
		public void Pause() { playing = false; }

		void ITicking.Tick(float deltaTime)
		{
			if (!autoPlayed) { autoPlayed = true; if (playOnAwake && enabled && clip != null) Play(); }
			if (!playing || !enabled) return;
			time += deltaTime * pitch;
			if (time >= clip.length) { if (loop && clip.length > 0f) time %= clip.length; else { playing = false; time = 0f; } }
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
