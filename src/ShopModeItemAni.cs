/*
 * Scales its transform from zero to one, with a set ease and delay.
 */
using UnityEngine;
using DG.Tweening;

public class ShopModeItemAni : MonoBehaviour
{

    public float delay;

    public float duration;

    public DG.Tweening.Ease ease;

    public void StartAni()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(1, duration).SetEase(ease).SetDelay(delay);
    }
}
