// Stand-in for DOTween's DOTweenAnimation component: one tween set up from its inspector fields, played by DOPlay and the like.
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public enum DOTweenAnimationType { None, Move, LocalMove, Rotate, LocalRotate, Scale, Color, Fade }

    public partial class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType = DOTweenAnimationType.None;
        public Component target;
        public float duration = 1f, delay;
        public Ease easeType = Ease.OutQuad;
        public AnimationCurve easeCurve;
        public LoopType loopType = LoopType.Restart;
        public int loops = 1;
        public string id = "";
        public bool isRelative, isFrom, isIndependentUpdate, autoKill = true, autoPlay = true;
        public float endValueFloat;
        public Vector3 endValueV3;
        public Color endValueColor = Color.white;
        public Tween tween;

        partial void CreateUITween(Component on, ref Tween t);

        void Awake() { CreateTween(); }
        void OnDestroy() { if (tween != null && tween.active) tween.Kill(); tween = null; }

        /// <summary>Builds the tween of animationType on target (this object when unset); None builds nothing.</summary>
        public void CreateTween()
        {
            Component on = target != null ? target : transform;
            Transform tr = on.transform;
            Tween t = null;
            switch (animationType)
            {
                case DOTweenAnimationType.Move: t = tr.DOMove(endValueV3, duration); break;
                case DOTweenAnimationType.LocalMove: t = tr.DOLocalMove(endValueV3, duration); break;
                case DOTweenAnimationType.Rotate: t = tr.DORotate(endValueV3, duration); break;
                case DOTweenAnimationType.LocalRotate: t = tr.DOLocalRotate(endValueV3, duration); break;
                case DOTweenAnimationType.Scale: t = tr.DOScale(endValueV3, duration); break;
                default: CreateUITween(on, ref t); break;
            }
            if (t == null) return;
            t.isRelative = isRelative;
            if (isFrom) { t.isFrom = true; t.PrepareValues(); t.Apply(0f, 0f, true); }
            t.SetDelay(delay).SetLoops(loops, loopType).SetAutoKill(autoKill).SetUpdate(isIndependentUpdate).SetId(id).SetTarget(gameObject);
            if (easeCurve != null && easeCurve.length > 0) t.SetEase(easeCurve); else t.SetEase(easeType);
            if (!autoPlay) t.Pause();
            tween = t;
        }

        public void DOPlay() { tween?.Play(); }
        public void DOPause() { tween?.Pause(); }
        public void DORewind() { tween?.Rewind(); }
        public void DORestart() { tween?.Restart(); }
        public void DOComplete() { tween?.Complete(); }
        public void DOPlayById(string id) { foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>()) if (a.id == id) a.DOPlay(); }
        public void DORestartById(string id) { foreach (DOTweenAnimation a in GetComponents<DOTweenAnimation>()) if (a.id == id) a.DORestart(); }
    }
}
