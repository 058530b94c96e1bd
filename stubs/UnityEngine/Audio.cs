// Stands in for the engine's audio: AudioClip, AudioSource and AudioListener. Nothing is heard; a source only keeps its state and clock, the listener its volume.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds; for the host (the engine reads it off the sound file).
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float maxDistance = 500;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		bool _playing;
		float _time;

		public bool isPlaying { get { return _playing; } }

		public void Play()
		{
			_time = 0;
			_playing = clip != null;
		}

		// Plays until the clip's length has gone by (a clip of length 0: until the next frame), or for ever when looping.
		internal override void EngineTick(float dt)
		{
			if (!_playing || loop) return;
			_time += dt;
			if (clip == null || _time >= clip.length) _playing = false;
		}
	}

	public class AudioListener : Behaviour
	{
		// The volume of everything heard (0 silences all sources); a new run starts at 1.
		public static float volume { get; set; } = 1f;
	}
}
