// Stand-in for the Unity engine's API: AudioClip and AudioSource (playing prints "Sound: <clip name>").
using System;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch { get; set; } = 1f;

		public void PlayOneShot(AudioClip c) { if (c != null) Console.Out.WriteLine("Sound: " + c.name); }
	}
}
