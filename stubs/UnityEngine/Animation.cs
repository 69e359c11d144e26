// Stand-in for the Unity engine's API: legacy Animation (a clip plays for its length over frames; nothing moves).
using System;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>Seconds; a new clip is empty (0) until set.</summary>
		public float length { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	/// <summary>Play runs the clip for its length over the frames (isPlaying meanwhile); Once clips then stop, Loop clips go on.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[NonSerialized] AnimationClip m_playing;
		[NonSerialized] float m_time;
		[NonSerialized] int m_playFrame;

		public Animation() { Engine.tickers.Add(this); }

		public bool isPlaying { get { return m_playing != null; } }

		/// <summary>Starts the clip from its beginning, unless it is playing already; false on an inactive object.</summary>
		public bool Play()
		{
			if (clip == null || m_go == null || !m_go.activeInHierarchy) return false;
			if (m_playing != clip) { m_playing = clip; m_time = 0; m_playFrame = Engine.frameCount; }
			return true;
		}

		internal override void EngineEnable() { if (clip != null) Play(); }
		internal override void EngineDisable() { m_playing = null; }

		internal override void EngineTick(float dt)
		{
			if (!m_enableCalled || m_playing == null || m_playFrame == Engine.frameCount) return;
			m_time += dt;
			if (m_time >= m_playing.length && m_playing.wrapMode != WrapMode.Loop) m_playing = null;
		}
	}
}
