// Stand-in for the Unity engine's API: AudioClip and AudioSource (playing prints "Sound: <clip name>").
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds (from a WAV header; 1 otherwise).</summary>
		public float length { get; internal set; } = 1f;

		internal static AudioClip FromFile(string name, byte[] data)
		{
			AudioClip c = new AudioClip { m_name = name };
			if (data.Length < 44 || data[0] != 'R' || data[1] != 'I' || data[2] != 'F' || data[3] != 'F') return c;
			int byteRate = BitConverter.ToInt32(data, 28);
			for (int i = 12; i + 8 <= data.Length; i += 8 + BitConverter.ToInt32(data, i + 4))
				if (data[i] == 'd' && data[i + 1] == 'a' && data[i + 2] == 't' && data[i + 3] == 'a')
				{
					if (byteRate > 0) c.length = (float)BitConverter.ToInt32(data, i + 4) / byteRate;
					break;
				}
			return c;
		}
	}

	public class AudioSource : Behaviour
	{
		[NonSerialized] double m_until;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		/// <summary>As in the engine, on by default: the clip plays when the source is enabled.</summary>
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get { return Engine.realTimeD < m_until; } }

		public void Play()
		{
			if (clip == null) return;
			Console.Out.WriteLine("Sound: " + clip.name);
			m_until = loop ? double.MaxValue : Engine.realTimeD + clip.length / Math.Max(0.01f, Math.Abs(pitch));
		}
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) Console.Out.WriteLine("Sound: " + c.name); }
		public void Stop() { m_until = 0; }

		internal override void EngineEnable() { if (playOnAwake && clip != null) Play(); }
		internal override void EngineDisable() { Stop(); }
	}
}
