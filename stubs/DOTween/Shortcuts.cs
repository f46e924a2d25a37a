// Stand-in for DOTween's ShortcutExtensions on Transform and RectTransform (DOMove, DOScale, DORotate, shakes, DOPath ...).
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        internal static T On<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        /// <summary>Kills the tweens whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }
        static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v; }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, x => target.position = Snap(x, snapping), endValue, duration).On(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, x => target.localPosition = Snap(x, snapping), endValue, duration).On(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, x =>
            {
                Vector3 p = target.localPosition;
                p.x = snapping ? Mathf.Round(x.x) : x.x;
                target.localPosition = p;
            }, new Vector3(endValue, 0f, 0f), duration).On(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration).On(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x =>
            {
                Vector3 s = target.localScale;
                s.x = x.x;
                target.localScale = s;
            }, new Vector3(endValue, 0f, 0f), duration).On(target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotation(() => target.rotation, x => target.rotation = x, endValue, duration, mode).On(target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Rotation(() => target.localRotation, x => target.localRotation = x, endValue, duration, mode).On(target);
        }

        /// <summary>Euler angles go from the current ones to the end ones; Fast takes each axis the short way round.</summary>
        static TweenerCore<Quaternion, Vector3, QuaternionOptions> Rotation(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode)
        {
            Func<Vector3, Vector3, float, Quaternion> eval = (a, b, t) =>
            {
                if (mode == RotateMode.Fast) b = a + new Vector3(Mathf.DeltaAngle(a.x, b.x), Mathf.DeltaAngle(a.y, b.y), Mathf.DeltaAngle(a.z, b.z));
                return Quaternion.Euler(Vector3.LerpUnclamped(a, b, t));
            };
            var tw = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(getter, setter, endValue, duration, q => q.eulerAngles, eval, (a, b) => a + b);
            tw.plugOptions.rotateMode = mode;
            tw.isRelative = mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd;
            return tw;
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = snapping ? new Vector2(Mathf.Round(x.x), Mathf.Round(x.y)) : x, endValue, duration).On(target);
        }

        // ---- shakes: random offsets around the start value, fading out, back at the start at the end ----
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return target.DOShakePosition(duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            Func<float, Vector3> offset = Shake(duration, strength, vibrato, fadeOut);
            return new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.localPosition, x => target.localPosition = Snap(x, snapping), strength, duration,
                v => v, (a, b, t) => a + offset(t), null).On(target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOShakeRotation(this Transform target, float duration, float strength = 90f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return target.DOShakeRotation(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Func<float, Vector3> offset = Shake(duration, strength, vibrato, fadeOut);
            return new TweenerCore<Quaternion, Vector3, QuaternionOptions>(() => target.localRotation, x => target.localRotation = x, strength, duration,
                q => q.eulerAngles, (a, b, t) => Quaternion.Euler(a + offset(t)), null).On(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            return target.DOShakeScale(duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOShakeScale(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
        {
            Func<float, Vector3> offset = Shake(duration, strength, vibrato, fadeOut);
            return new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.localScale, x => target.localScale = x, strength, duration,
                v => v, (a, b, t) => a + offset(t), null).On(target);
        }

        /// <summary>The offset at t (0..1): vibrato random points a second, scaled by strength, shrinking when fadeOut, zero at the end.</summary>
        static Func<float, Vector3> Shake(float duration, Vector3 strength, int vibrato, bool fadeOut)
        {
            int n = Math.Max(2, (int)(vibrato * duration));
            var points = new Vector3[n + 1];
            for (int i = 0; i < n; i++)
            {
                Vector3 d = UnityEngine.Random.onUnitSphere;
                float fade = fadeOut ? 1f - (float)i / n : 1f;
                points[i] = new Vector3(d.x * strength.x, d.y * strength.y, d.z * strength.z) * fade;
            }
            return t =>
            {
                if (t <= 0f || t >= 1f) return Vector3.zero;
                float p = t * n;
                int i = (int)p;
                return Vector3.LerpUnclamped(i == 0 ? Vector3.zero : points[i - 1], points[i], p - i);
            };
        }

        /// <summary>Moves through the waypoints from the current position, straight or on a Catmull-Rom curve; each leg takes an equal share of time.</summary>
        public static TweenerCore<Vector3, Vector3, PathOptions> DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            Func<Vector3, Vector3, float, Vector3> eval = (start, end, t) =>
            {
                var p = new Vector3[path.Length + 1];
                p[0] = start;
                path.CopyTo(p, 1);
                int legs = p.Length - 1;
                if (legs < 1) return start;
                float f = Mathf.Clamp01(t) * legs;
                int i = Math.Min((int)f, legs - 1);
                float u = f - i;
                if (pathType == PathType.Linear) return Vector3.LerpUnclamped(p[i], p[i + 1], u);
                Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, legs)];
                return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
            };
            var tw = new TweenerCore<Vector3, Vector3, PathOptions>(() => target.position, x => target.position = x,
                path.Length > 0 ? path[path.Length - 1] : Vector3.zero, duration, v => v, eval, null).On(target);
            tw.plugOptions.pathType = pathType;
            return tw;
        }
    }
}
