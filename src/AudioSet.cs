using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the named sound effects. Clips are listed as name and clip pairs; a name with no clip is
/// logged and nothing plays.
/// </summary>
public class AudioSet : MonoBehaviour
{
    private static AudioSet _Instance;

    public AudioSource as_source;
    public List<AudioProfile> list_audioProfile = new List<AudioProfile>();

    private Dictionary<string, AudioClip> _clipMaps = new Dictionary<string, AudioClip>();

    void Awake()
    {
        if (FindObjectsOfType(typeof(AudioSet)).Length > 1)
        {
            Debug.LogWarning("Duplicated AudioSet");
            DestroyImmediate(this);
            return;
        }

        _Instance = this;

        for (int a = 0; a < list_audioProfile.Count; a++)
        {
            _clipMaps[list_audioProfile[a].name] = list_audioProfile[a].clip;
        }
    }

    public static void PlayOneShot(string name)
    {
        PlayOneShot(name, null);
    }

    /// <summary>
    /// Plays on the given source, or on AudioSet's own one when none is given.
    /// </summary>
    public static void PlayOneShot(string name, AudioSource source)
    {
        AudioClip clip;
        if (_Instance == null || !_Instance._clipMaps.TryGetValue(name, out clip) || clip == null)
        {
            Debug.Log("- AudioSet - no clip: " + name);
            return;
        }

        ((source != null) ? source : _Instance.as_source).PlayOneShot(clip);
    }
}
