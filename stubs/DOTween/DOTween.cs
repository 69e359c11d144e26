// Stand-in for DOTween's DOTween class: makes sequences and plays every tween on the frame loop.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        /// <summary>
        /// A new empty sequence; it starts playing on its own from the next frame.
        /// </summary>
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            DOTweenComponent.Create();
            s.createdFrame = Time.frameCount;
            tweens.Add(s);
            return s;
        }

        /// <summary>
        /// One frame: every playing tween made before this frame moves on by deltaTime; one
        /// that completes is dropped.
        /// </summary>
        internal static void Update(float deltaTime)
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.isNested || t.createdFrame == Time.frameCount) continue;
                t.GoTo(t.position + deltaTime);
                if (t.isComplete) tweens.Remove(t);
            }
        }
    }
}
