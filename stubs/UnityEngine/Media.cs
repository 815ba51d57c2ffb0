// A plain stand-in for the Unity engine: animation and audio keep the values set on them and play nothing (their clips hold no data, so they end at once).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Loop = 2, ClampForever = 8 }
	public enum AnimationCullingType { AlwaysAnimate = 0 }
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1 }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public float time { get; set; }
		public float length { get { return 0f; } }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_States = new List<AnimationState>();
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public bool animatePhysics { get; set; }
		public AnimationCullingType cullingType { get; set; }
		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name] { get { return m_States.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			m_States.Add(new AnimationState(clip, newName) { wrapMode = wrapMode });
		}
		public void RemoveClip(AnimationClip clip) { m_States.RemoveAll(s => s.clip == clip); }
		public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public int GetClipCount() { return m_States.Count; }

		// A clip here has no length, so whatever starts is over at once.
		public bool isPlaying { get { return false; } }
		public bool Play(string animation) { return this[animation] != null; }
		public void CrossFade(string animation, float fadeLength) { }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return this[animation]; }
		public void Blend(string animation, float targetWeight) { AnimationState s = this[animation]; if (s != null) s.weight = targetWeight; }
		public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
	}

	public class Animator : Behaviour { }

	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public float time { get; set; }
		public float panStereo { get; set; }
		public bool bypassEffects { get; set; }
		public int priority { get; set; } = 128;
		public AudioRolloffMode rolloffMode { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		// Nothing is heard: a clip has no length, so playing ends at once.
		public bool isPlaying { get { return false; } }
		public void Play() { time = 0f; }
		public void Stop() { time = 0f; }
	}
}
