// Stand-in for the Unity engine's API: AudioClip, AudioSource (playing prints "Sound: <clip name>") and AudioListener.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// <summary>Seconds (from a WAV header; 1 otherwise).</summary>
		public float length { get; internal set; } = 1f;
		public int frequency { get; internal set; } = 44100;
		public int channels { get; internal set; } = 1;
		public int samples { get { return (int)(length * frequency); } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { m_name = name, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
		}

		internal static AudioClip FromFile(string name, byte[] data)
		{
			AudioClip c = new AudioClip { m_name = name };
			if (data.Length >= 44 && data[0] == 'R' && data[1] == 'I' && data[2] == 'F' && data[3] == 'F')
			{
				int byteRate = BitConverter.ToInt32(data, 28);
				c.channels = BitConverter.ToInt16(data, 22);
				c.frequency = BitConverter.ToInt32(data, 24);
				int i = 12;
				while (i + 8 <= data.Length)
				{
					int size = BitConverter.ToInt32(data, i + 4);
					if (data[i] == 'd' && data[i + 1] == 'a' && data[i + 2] == 't' && data[i + 3] == 'a')
					{
						if (byteRate > 0) c.length = (float)size / byteRate;
						break;
					}
					i += 8 + size;
				}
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
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool ignoreListenerVolume { get; set; }
		public int priority { get; set; } = 128;
		public bool isPlaying { get { return Engine.realTimeD < m_until; } }

		public void Play()
		{
			if (clip == null) return;
			Console.Out.WriteLine("Sound: " + clip.name);
			m_until = loop ? double.MaxValue : Engine.realTimeD + clip.length / Math.Max(0.01f, Math.Abs(pitch));
		}
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) Console.Out.WriteLine("Sound: " + c.name); }
		public void Stop() { m_until = 0; }
		public void Pause() { m_until = 0; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { if (c != null) Console.Out.WriteLine("Sound: " + c.name); }

		internal override void EngineEnable() { if (playOnAwake && clip != null) Play(); }
		internal override void EngineDisable() { Stop(); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
