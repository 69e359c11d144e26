// Stand-in for NGUI's UITweener: the base of the tweens, moving a factor 0..1 over duration frame by frame.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseInOut,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float delay = 0f;
    public float duration = 1f;
    public int tweenGroup = 0;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor = 0f;
    private bool mForward = true;

    /// <summary>
    /// Factor change per second, negative when playing in reverse.
    /// </summary>
    private float amountPerDelta
    {
        get
        {
            float speed = duration > 0f ? 1f / duration : 1000f;
            return mForward ? speed : -speed;
        }
    }

    public float tweenFactor
    {
        get { return mFactor; }
    }

    /// <summary>
    /// Runs while enabled, moving the factor. A Once tween that reaches its end samples it, runs
    /// onFinished and turns itself off unless a callback started it again.
    /// </summary>
    protected virtual void Update()
    {
        mFactor += amountPerDelta * Time.deltaTime;

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 2f - mFactor;
                mForward = false;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mForward = true;
            }
        }

        if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            EventDelegate.Execute(onFinished);

            bool atEnd = mForward ? mFactor >= 1f : mFactor <= 0f;
            if (atEnd) enabled = false;
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>
    /// Applies the eased factor (through method, then animationCurve) to the target.
    /// </summary>
    private void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);

        if (method == Method.EaseInOut)
        {
            val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
        }
        else if (method == Method.BounceOut)
        {
            val = Bounce(val);
        }

        OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
    }

    /// <summary>
    /// Rises to 1 with three shrinking bounces.
    /// </summary>
    private static float Bounce(float x)
    {
        if (x < 1f / 2.75f) return 7.5625f * x * x;
        if (x < 2f / 2.75f) { x -= 1.5f / 2.75f; return 7.5625f * x * x + 0.75f; }
        if (x < 2.5f / 2.75f) { x -= 2.25f / 2.75f; return 7.5625f * x * x + 0.9375f; }
        x -= 2.625f / 2.75f;
        return 7.5625f * x * x + 0.984375f;
    }

    /// <summary>
    /// Plays from where the tween is, forward (to 1) or in reverse (to 0).
    /// </summary>
    public void Play(bool forward = true)
    {
        mForward = forward;
        enabled = true;
    }

    public void PlayForward()
    {
        Play(true);
    }

    /// <summary>
    /// Goes back to the start of the current direction (0 forward, 1 in reverse).
    /// </summary>
    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Add(onFinished, del);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}
