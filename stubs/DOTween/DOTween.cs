// Stand-in for DOTween's static DOTween class: the list of running tweens, advanced once a frame by the engine stand-in.
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.StandIn;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Ease defaultEaseType = Ease.OutQuad;
        static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            Engine.Updated += Update;
            Engine.Resetting += () => { foreach (Tween t in running) t.active = false; running.Clear(); };
        }

        internal static void Add(Tween t) { running.Add(t); }
        internal static void Remove(Tween t) { running.Remove(t); }

        static void Update()
        {
            foreach (Tween t in running.ToArray())
                if (t.active) t.Tick(t.independentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
        }

        public static Sequence Sequence() { return new Sequence(); }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration, v => v, (a, b, t) => a + (b - a) * t, (a, b) => a + b);
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return new TweenerCore<Vector2, Vector2, VectorOptions>(getter, setter, endValue, duration, v => v, Vector2.LerpUnclamped, (a, b) => a + b);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(getter, setter, endValue, duration, v => v, Vector3.LerpUnclamped, (a, b) => a + b);
        }

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return new TweenerCore<Color, Color, ColorOptions>(getter, setter, endValue, duration, v => v, Color.LerpUnclamped, (a, b) => a + b);
        }

        /// <summary>A tween of a value that lives only in the tween, from startValue to endValue, handed to the setter.</summary>
        public static TweenerCore<float, float, FloatOptions> To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            TweenerCore<float, float, FloatOptions> t = To(null, setter, endValue, duration);
            t.GiveStart(startValue);
            return t;
        }

        /// <summary>Kills the top-level tweens whose target or id is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in Matching(targetOrId)) { t.DoKill(complete); n++; }
            return n;
        }

        /// <summary>Pauses the top-level tweens whose target or id is targetOrId; returns how many.</summary>
        public static int Pause(object targetOrId)
        {
            int n = 0;
            foreach (Tween t in Matching(targetOrId)) if (t.playing) { t.Pause(); n++; }
            return n;
        }

        static List<Tween> Matching(object targetOrId)
        {
            return running.FindAll(t => t.active && targetOrId != null && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)));
        }
    }
}
