// Stands in for the engine's particles: ParticleEmitter (legacy) and ParticleSystem, as state only; nothing is simulated.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f, minEnergy = 3;
		public Vector3 rndVelocity;
		public void Emit() { }
		public void Emit(int count) { }
	}

	public class ParticleSystem : Component
	{
		bool _playing;
		public bool isPlaying { get { return _playing; } }
		public void Play() { _playing = true; }
		public void Pause() { _playing = false; }
		public void Stop() { _playing = false; }
		public void Clear() { }
	}
}
