// Stand-in for NGUI's UIPlayAnimation: plays an Animation's clip when clicked, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public class UIPlayAnimation : MonoBehaviour
{
    public Animation target;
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
    /// Plays the Animation's clip.
    /// </summary>
    public void Play()
    {
        if (target == null) return;
        mPlaying = target.Play();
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
