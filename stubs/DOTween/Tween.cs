// Stand-in for DOTween's Tween: something that plays over a known duration on the frame loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal double position;
        internal bool isComplete;
        internal bool isNested;
        internal int createdFrame;

        public abstract float Duration();

        /// <summary>
        /// Moves to the time on the timeline, running what lies on the way; reaching the end
        /// completes the tween.
        /// </summary>
        internal void GoTo(double time)
        {
            if (isComplete) return;
            position = Math.Min(time, Duration());
            ApplyPosition();
            if (position >= Duration()) isComplete = true;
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
