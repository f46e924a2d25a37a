/*
 * Fades its CanvasGroup to full opacity along a curve after a delay.
 */
using UnityEngine;
using DG.Tweening;

public class ShopModeRewardAni : MonoBehaviour
{

    public float duration;

    public AnimationCurve curve;

    public float delay;

    public void StartAni()
    {
        CanvasGroup c = GetComponent<CanvasGroup>();
        c.DOFade(1, duration).SetEase(curve).SetDelay(delay);
    }
}
