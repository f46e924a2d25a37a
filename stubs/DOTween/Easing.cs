// Stand-in for DOTween's ease equations: each family's In curve, with Out and InOut made from it.
using System;
using UnityEngine;

namespace DG.Tweening.Core
{
    internal static class Easing
    {
        const float Back = 1.70158f, Period = 0.3f;

        internal static float Evaluate(Ease ease, AnimationCurve curve, float t)
        {
            if (curve != null)
            {
                float end = curve.length > 0 ? curve[curve.length - 1].time : 1f;
                return curve.Evaluate(t * end);
            }
            if (ease == Ease.Unset) ease = DOTween.defaultEaseType;
            if (ease == Ease.Linear || ease >= Ease.Flash) return ease == Ease.INTERNAL_Zero ? 1f : t;
            int kind = ((int)ease - 2) % 3;   // 0 In, 1 Out, 2 InOut
            Func<float, float> inCurve = In(ease);
            if (kind == 0) return inCurve(t);
            if (kind == 1) return 1f - inCurve(1f - t);
            return t < 0.5f ? inCurve(2f * t) * 0.5f : 1f - inCurve(2f - 2f * t) * 0.5f;
        }

        static Func<float, float> In(Ease ease)
        {
            switch (((int)ease - 2) / 3)
            {
                case 0: return t => 1f - (float)Math.Cos(t * Math.PI / 2);
                case 1: return t => t * t;
                case 2: return t => t * t * t;
                case 3: return t => t * t * t * t;
                case 4: return t => t * t * t * t * t;
                case 5: return t => t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                case 6: return t => 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
                case 7: return t => t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1 - Period / 4) * 2 * Math.PI / Period));
                case 8: return t => t * t * ((Back + 1) * t - Back);
                default: return t => 1f - OutBounce(1f - t);
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
        }
    }
}
