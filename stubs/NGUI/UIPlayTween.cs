// Stand-in for NGUI's UIPlayTween: plays the tweens of one group on a target (on click or by call).
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup = 0;
    public bool includeChildren = false;
    public Direction playDirection = Direction.Forward;
    public bool resetOnPlay = false;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private int mActive = 0;

    void OnClick()
    {
        if (enabled) Play(true);
    }

    /// <summary>
    /// Plays the target's tweens of tweenGroup in playDirection (the other way when forward is
    /// false); an inactive target plays nothing. onFinished runs when the last of them ends.
    /// </summary>
    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy) return;

        Direction dir = forward ? playDirection : (Direction)(-(int)playDirection);
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();

        mActive = 0;
        foreach (UITweener tw in tweens)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            ++mActive;
            // Reset after the direction is set, so the tween starts from that direction's start.
            if (resetOnPlay)
            {
                tw.Play(dir == Direction.Forward);
                tw.ResetToBeginning();
            }
            tw.Play(dir == Direction.Forward);
            EventDelegate.Add(tw.onFinished, new EventDelegate(this, "OnTweenFinished"), true);
        }
    }

    private void OnTweenFinished()
    {
        if (--mActive == 0) EventDelegate.Execute(onFinished);
    }
}
