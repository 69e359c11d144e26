// Stand-in for DOTween's Tween: something that plays over a known duration on the frame loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal TweenCallback onComplete;
        internal double position;
        internal bool isPlaying = true;
        internal bool isActive = true;
        internal bool isComplete;
        internal bool isNested;
        internal int createdFrame;

        public abstract float Duration();

        public bool IsActive()
        {
            return isActive;
        }

        public bool IsPlaying()
        {
            return isActive && isPlaying && !isComplete;
        }

        /// <summary>
        /// Stops the tween for good; with complete, it first jumps to its end, so every callback
        /// left runs.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (!isActive) return;
            if (complete) GoTo(Duration());
            isActive = false;
            DOTween.tweens.Remove(this);
        }

        /// <summary>
        /// Jumps to the end, running every callback left and OnComplete; the tween is then killed.
        /// </summary>
        public void Complete()
        {
            Kill(true);
        }

        /// <summary>
        /// Moves to the time on the timeline, running what lies on the way; reaching the end
        /// completes the tween and runs OnComplete.
        /// </summary>
        internal void GoTo(double time)
        {
            if (isComplete || !isActive) return;
            position = Math.Min(time, Duration());
            ApplyPosition();
            if (position >= Duration())
            {
                isComplete = true;
                Call(onComplete);
            }
        }

        protected abstract void ApplyPosition();

        /// <summary>
        /// A failing callback is reported and the tween goes on.
        /// </summary>
        internal static void Call(TweenCallback callback)
        {
            if (callback == null) return;
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: a callback failed: " + e);
            }
        }
    }
}
