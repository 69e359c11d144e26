// Stand-in for the Unity engine's API: legacy Animation (a clip plays for its length over frames; nothing moves).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>Seconds; a new clip is empty (0) until set.</summary>
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip != null ? clip.length : 0f; } }
		internal bool playing;
		internal int playFrame;
	}

	/// <summary>Play runs the clip for its length over the frames (isPlaying meanwhile); Once clips then stop and rewind, Loop clips go on.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		[NonSerialized] readonly List<AnimationState> states = new List<AnimationState>();

		public Animation() { Engine.tickers.Add(this); }

		public AnimationState this[string name] { get { return State(name); } }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool IsPlaying(string name) { AnimationState s = State(name); return s != null && s.playing; }

		AnimationState State(string name)
		{
			AnimationState s = states.Find(x => x.name == name);
			if (s == null && clip != null && clip.name == name) states.Add(s = new AnimationState { name = name, clip = clip });
			return s;
		}

		public void AddClip(AnimationClip c, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = c });
		}

		public bool Play()
		{
			if (clip == null) return false;
			AnimationState s = states.Find(x => x.clip == clip);
			if (s == null) states.Add(s = new AnimationState { name = clip.name, clip = clip });
			return Play(s);
		}
		public bool Play(string name)
		{
			AnimationState s = State(name);
			if (s == null) Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!");
			return s != null && Play(s);
		}
		bool Play(AnimationState s)
		{
			if (m_go == null || !m_go.activeInHierarchy) return false;
			foreach (AnimationState o in states) if (o != s) { o.playing = false; o.time = 0; }
			if (!s.playing) { s.time = 0; s.playing = true; s.playFrame = Engine.frameCount; }
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) { s.playing = false; s.time = 0; } }

		internal override void EngineEnable() { if (playAutomatically && clip != null) Play(); }
		internal override void EngineDisable() { Stop(); }

		internal override void EngineTick(float dt)
		{
			if (!m_enableCalled) return;
			foreach (AnimationState s in states)
			{
				if (!s.playing || s.playFrame == Engine.frameCount) continue;
				s.time += dt * s.speed;
				WrapMode w = s.clip.wrapMode;
				if (s.time < s.length || w == WrapMode.Loop || w == WrapMode.PingPong) continue;
				if (w == WrapMode.ClampForever) s.time = s.length;
				else { s.playing = false; s.time = 0; }
			}
		}
	}
}
