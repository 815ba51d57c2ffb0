// A plain stand-in for the Unity engine: an Animation plays its clips in time (each frame, after the scripts' Update, the
// playing states move on by Time.deltaTime and their speed, and the events a clip holds are sent to the object as they
// are passed); it draws nothing. A clip has the length and events its asset gives (a blank prefab's "clip" lines or a
// "<path>.anim" file, Resources.cs), else none, and then ends at once; a clip file (a camera's) may give the one pose it
// holds its object at, which is set when it starts to play. Audio keeps the values set on it and plays nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
	public enum AnimationCullingType { AlwaysAnimate = 0 }
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1 }

	public sealed class AnimationEvent
	{
		public float time { get; set; }
		public string functionName { get; set; }
		public string stringParameter { get; set; }
	}

	public class AnimationClip : Object
	{
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();
		public float length { get; internal set; }
		// The local position and rotation (Euler angles) the clip holds its object at, if its asset gives them.
		internal Vector3[] m_Pose;
		public AnimationEvent[] events { get { return m_Events.ToArray(); } }
		public void AddEvent(AnimationEvent evt) { m_Events.Add(evt); m_Events.Sort((a, b) => a.time.CompareTo(b.time)); }
	}

	public class AnimationState
	{
		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
		public AnimationClip clip { get; private set; }
		public string name { get; set; }
		public float time { get; set; }
		public float length { get { return clip == null ? 0f : clip.length; } }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }

		// Moves on by dt; the events passed on the way go to the animation's object. A state that is not looped ends at its
		// length (ClampForever holds there, still playing).
		internal void Advance(Animation anim, float dt)
		{
			float from = time, to = time + dt * speed, len = length;
			time = to;
			if (clip != null && len > 0f && to > from)
			{
				if (wrapMode == WrapMode.Loop)
				{
					float t0 = from % len, t1 = t0 + (to - from);
					for (float k = 0f; k * len < t1; k++) Fire(anim, t0 - k * len, t1 - k * len);
				}
				else Fire(anim, from, Math.Min(to, len));
			}
			if (wrapMode != WrapMode.Loop && wrapMode != WrapMode.ClampForever && time >= len) { enabled = false; time = 0f; }
		}

		void Fire(Animation anim, float from, float to)
		{
			foreach (AnimationEvent e in clip.m_Events)
				if ((e.time > from || (from == 0f && e.time == 0f)) && e.time <= to && anim.gameObject != null && !anim.m_Destroyed)
					anim.gameObject.SendMessage(e.functionName, e.stringParameter);
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> s_Playing = new List<Animation>();
		List<AnimationState> m_States = new List<AnimationState>();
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
			// Taken under another name, the clip is a copy that bears it (the scripts find a state's clip by that name).
			if (clip != null && clip.name != newName)
			{
				AnimationClip named = new AnimationClip { name = newName, length = clip.length, m_Pose = clip.m_Pose };
				named.m_Events.AddRange(clip.m_Events);
				clip = named;
			}
			m_States.Add(new AnimationState(clip, newName) { wrapMode = wrapMode });
		}
		public void RemoveClip(AnimationClip clip) { m_States.RemoveAll(s => s.clip == clip); }
		public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public int GetClipCount() { return m_States.Count; }

		public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }
		// Starts the state (going on from where it is, as Unity does) and stops the others.
		public bool Play(string animation)
		{
			AnimationState st = this[animation];
			if (st == null) return false;
			foreach (AnimationState s in m_States) if (s != st) { s.enabled = false; s.time = 0f; }
			st.enabled = true;
			st.weight = 1f;
			if (st.clip != null && st.clip.m_Pose != null) { transform.localPosition = st.clip.m_Pose[0]; transform.localEulerAngles = st.clip.m_Pose[1]; }
			if (!s_Playing.Contains(this)) s_Playing.Add(this);
			return true;
		}
		// Nothing is drawn, so a fade is the change at once.
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { AnimationState s = this[animation]; if (s != null && !isPlaying) Play(animation); return s; }
		public void Blend(string animation, float targetWeight) { AnimationState s = this[animation]; if (s != null) s.weight = targetWeight; }
		public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }

		// The engine's step after the scripts' Update: each playing animation of an active object moves on.
		internal static void AdvanceAll(float dt)
		{
			foreach (Animation a in s_Playing.ToArray())
			{
				if (a.m_Destroyed || a.gameObject == null || a.gameObject.m_Destroyed) { s_Playing.Remove(a); continue; }
				if (!a.m_Enabled || !a.gameObject.activeInHierarchy) continue;
				foreach (AnimationState s in a.m_States.ToArray()) if (s.enabled) s.Advance(a, dt);
				if (!a.isPlaying) s_Playing.Remove(a);
			}
		}

		// A copy (Instantiate) has states of its own.
		internal void CopyStates()
		{
			AnimationState[] from = m_States.ToArray();
			m_States = new List<AnimationState>();
			foreach (AnimationState s in from) m_States.Add(new AnimationState(s.clip, s.name) { wrapMode = s.wrapMode, speed = s.speed });
		}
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
