// Stand-in for DOTween's Tween and Tweener: a tween's settings, its place on its timeline and its callbacks.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        public float timeScale = 1f;
        public bool IsPlaying() { return active && playing && !complete; }
        public object id;
        public object target;
        internal float duration, delay, elapsedDelay, position;
        internal int loops = 1, completedLoops;
        internal LoopType loopType;
        internal Ease ease = Ease.Unset;
        internal AnimationCurve easeCurve;
        internal bool isRelative, isFrom, autoKill = true, independentUpdate;
        internal bool active = true, playing = true, valuesReady, started, complete, rewound;
        internal Sequence parent;
        internal TweenCallback onStart, onPlay, onStepComplete, onComplete;

        internal float FullDuration { get { return duration <= 0f ? 0f : loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Reads the start values from the target (once, on the first start or on From).</summary>
        internal virtual void PrepareValues() { valuesReady = true; }
        /// <summary>Moves the tween's content from one full position (delay not counted) to another.</summary>
        internal abstract void Apply(float from, float to, bool fresh);

        internal void Split(float full, out int loop, out float local)
        {
            if (duration <= 0f || full >= FullDuration) { loop = Math.Max(loops, 1) - 1; local = duration; }
            else { loop = (int)(full / duration); local = full - loop * duration; }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) local = duration - local;
        }

        internal bool TargetGone { get { return target is UnityEngine.Object o && o == null; } }

        /// <summary>Runs one frame of time on a top-level tween: delay, start, then its timeline.</summary>
        internal void Tick(float dt)
        {
            if (!active || !playing || complete) return;
            if (TargetGone) { DoKill(false); return; }
            dt *= timeScale;
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
            }
            Goto(position + dt);
        }

        internal void Startup()
        {
            if (started) return;
            if (!valuesReady) PrepareValues();
            started = true;
            onPlay?.Invoke();
            onStart?.Invoke();
        }

        /// <summary>Sends the tween to a full position, firing OnUpdate, OnStepComplete and OnComplete as it passes them.</summary>
        internal void Goto(float to, bool callbacks = true)
        {
            if (!active) return;
            bool fresh = !started || rewound;
            rewound = false;
            Startup();
            float full = FullDuration;
            if (to > full) to = full;
            if (to < 0f) to = 0f;
            float from = position;
            int before = completedLoops;
            position = to;
            bool done = to >= full;
            completedLoops = done ? Math.Max(loops, 1) : duration > 0f ? (int)(to / duration) : 0;
            Apply(from, to, fresh);
            if (!callbacks) { complete = done; rewound = to == 0f; return; }
            for (int i = before; i < completedLoops && active; i++) onStepComplete?.Invoke();
            if (done && !complete)
            {
                complete = true;
                onComplete?.Invoke();
                if (parent == null) { if (autoKill) DoKill(false); else playing = false; }
            }
            else if (!done) complete = false;
        }

        internal void DoRewind(bool includeDelay)
        {
            if (!active) return;
            playing = false;
            if (includeDelay) elapsedDelay = 0f;
            if (!started && position == 0f) return;
            if (valuesReady) Goto(0f, false);
            complete = false;
        }

        internal void DoKill(bool complete)
        {
            if (!active) return;
            if (complete && loops >= 0) { elapsedDelay = delay; Goto(FullDuration); }
            if (!active) return;
            active = false;
            DOTween.Remove(this);
            KillNested();
        }

        internal virtual void KillNested() { }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>Sets a new start value (and optionally a new duration) and rewinds the tween to it.</summary>
        public abstract Tweener ChangeStartValue(object newStartValue, float newDuration = -1f);
    }
}

namespace DG.Tweening.Core
{
    /// <summary>A tween of one value read by a getter and written by a setter; T2 is the value that is interpolated.</summary>
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
        public T2 startValue, endValue;
        public TPlugOptions plugOptions;
        public DOGetter<T1> getter;
        public DOSetter<T1> setter;
        readonly Func<T1, T2> read;
        readonly Func<T2, T2, float, T1> eval;
        readonly Func<T2, T2, T2> add;
        bool startGiven;

        internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
            Func<T1, T2> read, Func<T2, T2, float, T1> eval, Func<T2, T2, T2> add)
        {
            this.getter = getter; this.setter = setter; this.endValue = endValue; this.duration = duration;
            this.read = read; this.eval = eval; this.add = add;
            DOTween.Add(this);
        }

        internal override void PrepareValues()
        {
            valuesReady = true;
            if (startGiven) return;
            startValue = getter != null ? read(getter()) : startValue;
            if (isRelative && add != null) endValue = add(startValue, endValue);
            if (isFrom) { T2 s = startValue; startValue = endValue; endValue = s; }
        }

        /// <summary>Sets the start value without reading the target (DOTween.To with a start value, ChangeStartValue).</summary>
        internal void GiveStart(T2 value) { startValue = value; startGiven = true; valuesReady = true; }

        internal void ApplyFrom()
        {
            isFrom = true;
            PrepareValues();
            setter?.Invoke(eval(startValue, endValue, 0f));
        }

        internal override void Apply(float from, float to, bool fresh)
        {
            Split(to, out int loop, out float local);
            float t = duration > 0f ? local / duration : 1f;
            float k = Easing.Evaluate(ease, easeCurve, t);
            if (loopType == LoopType.Incremental && to < FullDuration) k += loop;
            else if (loopType == LoopType.Incremental) k += Math.Max(loops, 1) - 1;
            setter?.Invoke(eval(startValue, endValue, k));
        }

        public override Tweener ChangeStartValue(object newStartValue, float newDuration = -1f)
        {
            object v = newStartValue;
            if (!(v is T2) && typeof(T2) == typeof(float) && v is IConvertible) v = Convert.ToSingle(v);
            if (!(v is T2))
            {
                Debug.LogWarning("ChangeStartValue: incorrect newStartValue type (is " + v?.GetType() + ", should be " + typeof(T2) + ")");
                return this;
            }
            if (newDuration > 0f) duration = newDuration;
            GiveStart((T2)v);
            position = 0f; completedLoops = 0; complete = false;
            if (started) setter?.Invoke(eval(startValue, endValue, 0f));
            return this;
        }
    }
}
