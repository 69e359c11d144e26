// Stand-in for NGUI's UIPlayAnimation: plays an Animation's clip when clicked, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
    public Animation target;
    public string clipName;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool mPlaying;

    void Start()
    {
        if (target == null) target = GetComponentInChildren<Animation>();
    }

    void OnClick()
    {
        if (enabled) Play();
    }

    /// <summary>
    /// Plays clipName, or the Animation's own clip when no name is given.
    /// </summary>
    public void Play()
    {
        if (target == null) return;
        mPlaying = string.IsNullOrEmpty(clipName) ? target.Play() : target.Play(clipName);
    }

    void Update()
    {
        if (mPlaying && (target == null || !target.isPlaying))
        {
            mPlaying = false;
            EventDelegate.Execute(onFinished);
        }
    }
}
