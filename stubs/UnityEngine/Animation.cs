// Stands in for the engine's animation types: Animation with its named AnimationStates, AnimationClip, Animator, AnimationInfo. Only clocks run; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length { get; set; }
		public bool loop;
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float length { get { return clip != null ? clip.length : 0; } }
		public float time;
		public float speed = 1;
		// Playing: the clock advances in the engine tick.
		public bool enabled;
		public static implicit operator bool(AnimationState s) { return (object)s != null; }
		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> _states = new List<AnimationState>();

		// The engine's form; the clip's name when none is given.
		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			_states.Add(new AnimationState { name = newName, clip = clip });
		}

		// For the host: a placeholder clip of the given length.
		public void AddClip(string name, float length, bool loop = false)
		{
			AddClip(new AnimationClip { name = name, length = length, loop = loop }, name);
		}

		void RemoveClip(string name) { _states.RemoveAll(s => s.name == name); }

		public AnimationState this[string name] { get { return _states.Find(s => s.name == name); } }

		// The first clip is the default one.
		public bool Play() { return _states.Count > 0 && Play(_states[0].name); }

		// Stops the others; a state already playing goes on from where it is, a stopped one starts from 0.
		public bool Play(string name)
		{
			AnimationState st = this[name];
			if (st == null) return false;
			foreach (AnimationState s in _states)
				if (s != st) { s.enabled = false; s.time = 0; }
			if (!st.enabled) st.time = 0;
			st.enabled = true;
			return true;
		}

		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void Rewind(string name)
		{
			AnimationState st = this[name];
			if (st != null) st.time = 0;
		}

		public void Stop()
		{
			foreach (AnimationState s in _states) { s.enabled = false; s.time = 0; }
		}

		public IEnumerator GetEnumerator() { return _states.ToArray().GetEnumerator(); }

		// A stopped non-looping state keeps its time where it ended.
		internal override void EngineTick(float dt)
		{
			foreach (AnimationState s in _states) {
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if ((s.clip == null || !s.clip.loop) && s.speed >= 0 && s.time >= s.length) s.enabled = false;
			}
		}

		internal override void AfterClone() { _states = _states.ConvertAll(s => s.Copy()); }
	}

	public struct AnimationInfo
	{
		public AnimationClip clip { get; internal set; }
		public float weight { get; internal set; }
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1;
		// For the host: the clip of layer 0's current state.
		public AnimationClip clip = new AnimationClip { length = 1 };
		public float time;

		public AnimationInfo[] GetCurrentAnimationClipState(int layerIndex)
		{
			return layerIndex != 0 || clip == null ? new AnimationInfo[0] : new[] { new AnimationInfo { clip = clip, weight = 1 } };
		}

		public void Update(float deltaTime) { time += deltaTime * speed; }

		internal override void EngineTick(float dt) { time += dt * speed; }
	}
}
