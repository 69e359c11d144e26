// Stand-in for DOTween's Sequence: a timeline of tweens, intervals and callbacks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public class Sequence : Tween
    {
        private class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> items = new List<Item>();
        private float length;
        private float lastInsert;

        internal Sequence() { }

        public override float Duration()
        {
            return length;
        }

        /// <summary>
        /// Puts the tween at the end of the timeline.
        /// </summary>
        public Sequence Append(Tween t)
        {
            return Insert(length, t);
        }

        /// <summary>
        /// Starts the tween with the last tween appended, joined or inserted.
        /// </summary>
        public Sequence Join(Tween t)
        {
            return Insert(lastInsert, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            if (!Adopt(t)) return this;
            items.Add(new Item { at = atPosition, tween = t });
            lastInsert = atPosition;
            length = Mathf.Max(length, atPosition + t.Duration());
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            length += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return InsertCallback(length, callback);
        }

        /// <summary>
        /// Runs the callback at the start, before anything else placed there.
        /// </summary>
        public Sequence PrependCallback(TweenCallback callback)
        {
            items.Insert(0, new Item { at = 0f, callback = callback });
            return this;
        }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            items.Add(new Item { at = atPosition, callback = callback });
            length = Mathf.Max(length, atPosition);
            return this;
        }

        /// <summary>
        /// A tween placed in a sequence is played by it, no longer on its own.
        /// </summary>
        private bool Adopt(Tween t)
        {
            if (t == null || t.isNested)
            {
                Debug.LogWarning("DOTween: a null or already nested tween can't be added to a Sequence");
                return false;
            }
            t.isNested = true;
            DOTween.tweens.Remove(t);
            return true;
        }

        /// <summary>
        /// In time order (at the same time, in the order placed): each callback reached runs
        /// once, and each tween reached moves to its own time.
        /// </summary>
        protected override void ApplyPosition()
        {
            foreach (Item item in items.OrderBy(i => i.at).ToList())
            {
                if (position < item.at) break;
                if (item.tween != null)
                {
                    item.tween.GoTo(position - item.at);
                }
                else if (!item.fired)
                {
                    item.fired = true;
                    Call(item.callback);
                }
            }
        }
    }
}
