// Stand-in for NGUI's UIPlayTween: plays the tweens of one group on a target (on click or by call).
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup = 0;
    public bool includeChildren = false;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private int mActive = 0;

    void OnClick()
    {
        if (enabled) Play(true);
    }

    /// <summary>
    /// Plays the target's tweens of tweenGroup forward or in reverse; an inactive target plays
    /// nothing. onFinished runs when the last of them ends.
    /// </summary>
    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy) return;

        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();

        mActive = 0;
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            ++mActive;
            tw.Play(forward);
            EventDelegate.Add(tw.onFinished, new EventDelegate(this, "OnTweenFinished"), true);
        }
    }

    private void OnTweenFinished()
    {
        if (--mActive == 0) EventDelegate.Execute(onFinished);
    }
}
