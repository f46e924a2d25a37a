// Stand-in for DOTween's Sequence: tweens and intervals placed on one timeline.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        class Item { public float at; public Tween tween; }
        readonly List<Item> items = new List<Item>();
        internal float lastInsert;

        internal Sequence() { DOTween.Add(this); }

        internal Sequence Place(float at, Tween t)
        {
            if (!active || t == null || !t.active || t == this) return this;
            DOTween.Remove(t);
            t.parent?.items.RemoveAll(i => i.tween == t);
            t.parent = this;
            t.autoKill = false;
            t.playing = true;
            at += t.delay;
            t.delay = t.elapsedDelay = 0f;
            if (t.loops < 0) t.loops = 1;
            lastInsert = at;
            items.Add(new Item { at = at, tween = t });
            items.Sort((a, b) => a.at.CompareTo(b.at));
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        internal Sequence Interval(float interval)
        {
            if (!active) return this;
            duration += interval;
            return this;
        }

        internal override void Apply(float from, float to, bool fresh)
        {
            Split(from, out int l0, out float p0);
            Split(to, out int l1, out float p1);
            if (from == to && !fresh) { Walk(p0, p1); return; }
            if (to < from) { Walk(p0, p1); return; }
            if (fresh) { l0 = 0; p0 = 0f; }
            for (int l = l0; l <= l1 && active; l++)
            {
                bool back = loopType == LoopType.Yoyo && l % 2 == 1;
                float a = l == l0 ? p0 : back ? duration : 0f;
                float b = l == l1 ? p1 : back ? 0f : duration;
                if (l > l0 && loopType != LoopType.Yoyo) Walk(duration, 0f);
                Walk(a, b);
            }
        }

        /// <summary>Moves the nested tweens from one local time to another.</summary>
        void Walk(float a, float b)
        {
            if (b >= a)
            {
                foreach (Item i in items.ToArray())
                {
                    if (!active) return;
                    if (i.tween.active && (b >= i.at || i.tween.started) && !(i.tween.complete && b - i.at >= i.tween.FullDuration))
                        i.tween.Goto(b - i.at);
                }
            }
            else
            {
                for (int n = items.Count - 1; n >= 0 && active; n--)
                {
                    Item i = items[n];
                    if (i.tween.active && i.tween.started) i.tween.Goto(b - i.at, false);
                }
            }
        }

        internal override void KillNested()
        {
            foreach (Item i in items) if (i.tween != null && i.tween.active) { i.tween.active = false; i.tween.KillNested(); }
        }
    }
}
