// Stand-in for the Unity engine's API: ParticleSystem (play/stop/emission state over time; no particles are drawn).
using System;

namespace UnityEngine
{
	public class ParticleSystemRenderer : Renderer { }

	[RequireComponent(typeof(ParticleSystemRenderer))]
	public class ParticleSystem : Component
	{
		[NonSerialized] bool m_playing, m_paused;
		[NonSerialized] double m_startedAt;

		public struct EmissionModule
		{
			readonly ParticleSystem ps;
			internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
			public bool enabled { get { return ps.enableEmission; } set { ps.enableEmission = value; } }
			public float rate { get { return ps.emissionRate; } set { ps.emissionRate = value; } }
		}

		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float playbackSpeed { get; set; } = 1f;
		public int maxParticles { get; set; } = 1000;
		public bool enableEmission { get; set; } = true;
		public float emissionRate { get; set; } = 10f;
		public EmissionModule emission { get { return new EmissionModule(this); } }

		public float time { get { return m_playing || m_paused ? (float)(Engine.timeD - m_startedAt) * playbackSpeed : 0f; } }
		/// <summary>From Play until Stop; a non-looping system ends after its duration and particles' lifetime.</summary>
		public bool isPlaying { get { return m_playing && (loop || time < startDelay + duration + startLifetime); } }
		public bool isPaused { get { return m_paused; } }
		public bool isStopped { get { return !isPlaying && !m_paused; } }
		public bool isEmitting { get { return isPlaying && enableEmission && (loop || time < startDelay + duration); } }
		public int particleCount { get { return isEmitting ? Math.Min(maxParticles, (int)Math.Ceiling(emissionRate * Math.Min(time + Engine.FrameTime, startLifetime))) : 0; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			if (!isPlaying || m_paused) m_startedAt = m_paused ? Engine.timeD - time / Math.Max(1e-6f, playbackSpeed) : Engine.timeD;
			m_playing = true;
			m_paused = false;
			if (withChildren) foreach (ParticleSystem c in Children()) c.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			m_playing = m_paused = false;
			if (withChildren) foreach (ParticleSystem c in Children()) c.Stop(false);
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			if (m_playing) { m_startedAt = Engine.timeD - time / Math.Max(1e-6f, playbackSpeed); m_paused = true; m_playing = false; }
			if (withChildren) foreach (ParticleSystem c in Children()) c.Pause(false);
		}
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { return isPlaying; }

		ParticleSystem[] Children()
		{
			ParticleSystem[] all = m_go.GetComponentsInChildren<ParticleSystem>(true);
			return Array.FindAll(all, p => p != this);
		}

		internal override void EngineEnable() { if (playOnAwake) Play(false); }
		internal override void EngineDisable() { Stop(false); }
	}
}
