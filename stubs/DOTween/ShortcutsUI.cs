// Stand-in for DOTween's UI shortcuts (DOColor and DOFade on Graphic, DOFade on CanvasGroup).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensionsUI
    {
        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, x => target.color = x, endValue, duration).On(target);
        }

        /// <summary>Tweens only the alpha of the graphic's color.</summary>
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            var t = DOTween.To(() => target.color, x => { Color c = target.color; c.a = x.a; target.color = c; }, new Color(0f, 0f, 0f, endValue), duration).On(target);
            t.plugOptions.alphaOnly = true;
            return t;
        }

        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).On(target);
        }
    }
}
