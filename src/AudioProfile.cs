/*
 * Serializable record that pairs a name string with an AudioClip.
 */
using UnityEngine;
[System.Serializable]
public class AudioProfile
{
	public string name;
	public AudioClip clip;
}
