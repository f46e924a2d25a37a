// Stand-in for DOTween's TweenSettingsExtensions (chained settings) and TweenExtensions (control of a tween).
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.easeCurve = null; return t; }
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween { t.easeCurve = animCurve; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t.parent == null) t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independentUpdate = isIndependentUpdate; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (!t.valuesReady) t.isRelative = isRelative; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween { t.onPlay = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        /// <summary>Makes a tween go from the given end value back to the target's current value (it jumps there at once).</summary>
        public static TweenerCore<T1, T2, TPlugOptions> From<T1, T2, TPlugOptions>(this TweenerCore<T1, T2, TPlugOptions> t) where TPlugOptions : struct
        {
            if (!t.valuesReady) t.ApplyFrom();
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t) { return s.Place(s.duration, t); }
        public static Sequence Join(this Sequence s, Tween t) { return s.Place(s.lastInsert, t); }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { return s.Place(atPosition, t); }
        public static Sequence AppendInterval(this Sequence s, float interval) { return s.Interval(interval); }
    }

    public static class TweenExtensions
    {
        public static T Play<T>(this T t) where T : Tween
        {
            // An invalid (null or killed) tween is skipped, as DOTween does with a warning.
            if (t == null || !t.active || t.playing) return t;
            t.playing = true;
            if (t.started && !t.complete) t.onPlay?.Invoke();
            return t;
        }

        public static void PlayForward(this Tween t) { t.Play(); }
        public static bool IsPlaying(this Tween t) { return t.IsPlaying(); }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t == null || !t.active || !t.playing) return t;
            t.playing = false;
            return t;
        }

        // Kill and Rewind pass over a null tween (DOTween logs it as an invalid tween and returns).
        public static void Kill(this Tween t, bool complete = false) { if (t == null) return; t.DoKill(complete); }

        /// <summary>Sends the tween to its end (not with infinite loops), firing its callbacks; autoKill then kills it.</summary>
        public static void Complete(this Tween t) { t.Complete(true); }
        public static void Complete(this Tween t, bool withCallbacks)
        {
            if (!t.active || t.loops < 0 || t.parent != null) return;
            t.elapsedDelay = t.delay;
            t.Goto(t.FullDuration);
        }

        public static void Rewind(this Tween t, bool includeDelay = true) { if (t == null) return; t.DoRewind(includeDelay); }

        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (!t.active) return;
            t.DoRewind(includeDelay);
            t.playing = true;
        }

        public static float Duration(this Tween t, bool includeLoops = true)
        {
            return includeLoops ? t.FullDuration : t.duration;
        }

        public static bool IsActive(this Tween t) { return t != null && t.active; }
        public static bool IsComplete(this Tween t) { return t.active && t.complete; }
    }
}
