// Stand-in for the Unity engine's API: ParticleSystem (play/stop/emission state over time; no particles are drawn).
using System;

namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer { }

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		[NonSerialized] bool m_playing;
		[NonSerialized] double m_startedAt;

		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		/// <summary>As in the engine, on by default: the system plays when its object becomes active.</summary>
		public bool playOnAwake { get; set; } = true;
		public float startLifetime { get; set; } = 5f;
		public bool enableEmission { get; set; } = true;

		/// <summary>From Play until Stop; a non-looping system ends after its duration and its particles' lifetime.</summary>
		public bool isPlaying { get { return m_playing && (loop || Engine.timeD - m_startedAt < duration + startLifetime); } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (!isPlaying) m_startedAt = Engine.timeD;
			m_playing = true;
			if (withChildren) foreach (ParticleSystem c in m_go.GetComponentsInChildren<ParticleSystem>(true)) if (c != this) c.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			m_playing = false;
			if (withChildren) foreach (ParticleSystem c in m_go.GetComponentsInChildren<ParticleSystem>(true)) if (c != this) c.Stop(false);
		}

		internal override void EngineEnable() { if (playOnAwake) Play(false); }
		internal override void EngineDisable() { Stop(false); }
	}
}
