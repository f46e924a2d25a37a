/*
 * On Start, scales the object up from 0.8 to its own scale, using TweenUIManager's duration and
 * ease after delayTime.
 */
using UnityEngine;
using DG.Tweening;

public class TweenPop : MonoBehaviour
{

    public float delayTime = 0f;

    public void Start()
    {
        transform.DOScale(new Vector3(0.8f, 0.8f, 1), TweenUIManager.instance.PopUI_StartAni_Duration).SetEase(TweenUIManager.instance.PopUI_StartAni_Ease).SetDelay(delayTime).From();
    }
}
