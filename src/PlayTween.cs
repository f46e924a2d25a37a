/*
 * Plays every DOTweenAnimation on this object, collected once in Awake, when PlayTweenAni is
 * called or picked from the context menu.
 */
using UnityEngine;
using DG.Tweening;

public class PlayTween : MonoBehaviour {

    DOTweenAnimation[] anis;

    void Awake()
    {
        anis = GetComponents<DOTweenAnimation>();
    }

    [ContextMenu("播放动画")]
    public void PlayTweenAni()
    {
        foreach (var item in anis)
        {
            item.DOPlay();
        }
    }
}
