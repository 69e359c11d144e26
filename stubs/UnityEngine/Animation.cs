// Stand-in for the Unity engine's API: legacy Animation (a clip plays for its length over frames, firing its events; nothing moves).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationEvent
	{
		public string functionName = "";
		public float time;
		public string stringParameter = "";
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
		public AnimationState animationState { get; internal set; }
	}

	public class AnimationClip : Object
	{
		List<AnimationEvent> m_events = new List<AnimationEvent>();
		/// <summary>Seconds; a new clip is empty (0) until set.</summary>
		public float length { get; set; }
		public float frameRate { get; set; } = 60f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; } = true;
		public bool empty { get { return length <= 0; } }
		public AnimationEvent[] events
		{
			get { return m_events.ToArray(); }
			set { m_events = new List<AnimationEvent>(value ?? new AnimationEvent[0]); m_events.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		/// <summary>At that time of the clip the function is sent to the playing object.</summary>
		public void AddEvent(AnimationEvent evt) { m_events.Add(evt); m_events.Sort((a, b) => a.time.CompareTo(b.time)); }
		internal List<AnimationEvent> Events { get { return m_events; } }
	}

	public class AnimationState
	{
		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public bool enabled { get { return playing; } set { playing = value; } }
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip != null ? clip.length : 0f; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
		internal bool playing;
		internal int playFrame;
	}

	/// <summary>Play runs the clip for its length over the frames (isPlaying meanwhile); Once clips then stop and rewind.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		public bool animatePhysics;
		[NonSerialized] readonly List<AnimationState> states = new List<AnimationState>();

		public Animation() { Engine.tickers.Add(this); }

		public AnimationState this[string name] { get { return State(name); } }
		public bool isPlaying { get { foreach (AnimationState s in states) if (s.playing) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = State(name); return s != null && s.playing; }

		AnimationState State(string name)
		{
			foreach (AnimationState s in states) if (s.name == name) return s;
			if (clip != null && clip.name == name) return AddState(clip, name);
			return null;
		}

		AnimationState AddState(AnimationClip c, string name)
		{
			AnimationState s = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
			states.Add(s);
			return s;
		}

		public void AddClip(AnimationClip c, string newName)
		{
			RemoveClip(newName);
			AddState(c, newName);
		}
		public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip c) { states.RemoveAll(s => s.clip == c); }
		public AnimationClip GetClip(string name) { AnimationState s = State(name); return s != null ? s.clip : null; }
		public int GetClipCount() { return states.Count; }

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode)
		{
			if (clip == null) return false;
			AnimationState s = null;
			foreach (AnimationState x in states) if (x.clip == clip) { s = x; break; }
			if (s == null) s = AddState(clip, clip.name);
			return Play(s);
		}
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = State(name);
			if (s == null)
			{
				Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			return Play(s);
		}
		bool Play(AnimationState s)
		{
			if (m_go == null || !m_go.activeInHierarchy) return false;
			foreach (AnimationState o in states) if (o != s) { o.playing = false; o.time = 0; }
			if (!s.playing) { s.time = 0; s.playing = true; s.playFrame = Engine.frameCount; }
			return true;
		}
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name, mode); }
		public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = State(name); if (s != null) { s.playing = false; s.time = 0; } }
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		public void Rewind(string name) { AnimationState s = State(name); if (s != null) s.time = 0; }
		public void Sample() { }

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		internal override void EngineEnable() { if (playAutomatically && clip != null) Play(); }
		internal override void EngineDisable() { Stop(); }

		internal override void EngineTick(float dt)
		{
			if (!m_enableCalled) return;
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.playing || s.playFrame == Engine.frameCount) continue;
				float len = s.length, prev = s.time;
				s.time += dt * s.speed;
				WrapMode w = s.wrapMode;
				bool loops = w == WrapMode.Loop || w == WrapMode.PingPong;
				if (loops && len > 0)
				{
					while (s.time >= len) { Fire(s, prev, len); prev = 0; s.time -= len; }
					Fire(s, prev, s.time);
				}
				else if (s.time >= len)
				{
					Fire(s, prev, len);
					if (w == WrapMode.ClampForever) s.time = len;
					else { s.playing = false; s.time = 0; }
				}
				else Fire(s, prev, s.time);
				if (m_destroyed) return;
			}
		}

		void Fire(AnimationState s, float from, float to)
		{
			foreach (AnimationEvent e in s.clip.Events.ToArray())
			{
				if (!(e.time > from || (from == 0 && e.time == 0)) || e.time > to) continue;
				e.animationState = s;
				object arg = !string.IsNullOrEmpty(e.stringParameter) ? e.stringParameter : (object)e.objectReferenceParameter ?? e;
				if (!Engine.Send(m_go, e.functionName, arg) && e.messageOptions == SendMessageOptions.RequireReceiver)
					Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver!");
			}
		}
	}
}
