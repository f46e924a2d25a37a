/*
 * Animates a UI element with DOTween: a scale-in when enabled, a repeating rotation loop, and
 * press and release effects from pointer events. Static fields shared by every instance decide
 * which single looping element rotates, and each loop waits for the last played loop sequence.
 * OnEnable plays the intro, whose completion starts the loop, and OnDisable stops the loop
 * coroutine and flags it for restart on the next enable. A linked Button stays non-interactable
 * during the intro.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TweenButton : UnityEngine.MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    float StartAniDelay = 0f;
    public bool isStart;

    //loopAni
    public bool isToggle;
    public bool isLoop;
    public float LoopAniDelay;

    //clickAni
    public bool isClick;
    /// <summary>
    /// 缩放比例
    /// </summary>
    [DortanorInspectorLabel("点击按钮缩放大小")]
    public float m_ClickScaleValue = 0.8f;
    /// <summary>
    /// 仅按钮有效
    /// </summary>
    public Button button;
    /// <summary>
    /// Set on disable so the next OnEnable restarts the loop; while set, the intro's completion
    /// callback does not start the loop.
    /// </summary>
    bool isInterrupted = false;

    public enum ClickAniType { ShakeScale, ScaleUp }
    public ClickAniType clickAniType;

    Vector3 localScale;
    /// <summary>
    /// Static and shared by all instances: the most recent loop sequence from any button, whose
    /// duration is added to every loop wait.
    /// </summary>
    static Sequence LoopAniSequence;
    static Transform preLoopGameobject;
    static Transform curLoopGameObject;

    public void Start()
    {
        localScale = transform.localScale;

        if (isLoop)
        {
            // Shifts current into previous unless previous exists and current is empty. Example:
            // button A starts with previous and current null, so current becomes A; button B then
            // makes previous A and current B.
            if (preLoopGameobject == null || curLoopGameObject != null)
            {
                preLoopGameobject = curLoopGameObject;
            }
            curLoopGameObject = transform;

            // With isStart set, the intro's completion starts the loop instead.
            if (!isStart)
            {
                startAniLoop();
            }
        }
    }

    public void OnEnable()
    {
        PlayStartAni();

        if (isInterrupted)
        {
            isInterrupted = false;
            startAniLoop();
        }
    }

    public void OnDisable()
    {
        // Only a coroutine started by its string name can be stopped by name, matching the calls
        // in startAniLoop and isPlayAniLoop.
        StopCoroutine("isPlayAniLoop");
        isInterrupted = true;
    }

    #region  开始动画
    void PlayStartAni()
    {
        if (!isStart) return;

        if (button != null)
        {
            button.interactable = false;
            StartCoroutine(UnlockButton());
        }

        // Scales to 1, not to the recorded localScale, starting from 0.5, which is set when the
        // tween begins playing.
        var tween = transform.DOScale(1, TweenUIManager.instance.Button_StartAni_Duration).SetEase(TweenUIManager.instance.Button_StartAni_Ease).SetDelay(StartAniDelay);
        tween.OnPlay(() => tween.ChangeStartValue(Vector3.one * 0.5f)).OnComplete(() =>
        {
            if (!isInterrupted)
                startAniLoop();
            if (button != null)
                button.interactable = true;
        });
    }

    IEnumerator UnlockButton()
    {
        // Fixed 0.7 second unlock, independent of the intro duration; the intro's completion also
        // re-enables the button.
        yield return new WaitForSeconds(0.7f);
        if (button != null)
            button.interactable = true;
    }
    #endregion

    #region  循环动画

    private void startAniLoop()
    {
        if (!isLoop) return;
        StartCoroutine("isPlayAniLoop");
    }

    IEnumerator isPlayAniLoop()
    {
        // For example, a delay of 2 with a last sequence of 0.5 waits 2.5 seconds; before any loop
        // has played, the duration counts as 0.
        yield return new WaitForSeconds(LoopAniDelay + (LoopAniSequence?.Duration() ?? 0));
        // Only the current target plays; if it is gone, the previous target plays, or every
        // waiting instance plays when both are null.
        if (curLoopGameObject != null)
        {
            if (curLoopGameObject == transform)
            {
                PlayLoopAni();
            }
        }
        else
        {
            if (preLoopGameobject == transform)
            {
                PlayLoopAni();
            }
            if (preLoopGameobject == null)//特殊情况，为空时备用播放
            {
                PlayLoopAni();
            }
        }
        // Restarts by name so that each cycle can still be stopped by OnDisable.
        StartCoroutine("isPlayAniLoop");
    }

    void PlayLoopAni()
    {
        // Rotates around Z from zero to RotateStrength and overwrites the shared sequence.
        LoopAniSequence = DOTween.Sequence().Append(transform.DORotate(Vector3.forward * TweenUIManager.instance.RotateStrength, TweenUIManager.instance.Button_LoopAni_Duration).SetEase(TweenUIManager.instance.Button_LoopAni_Ani).ChangeStartValue(Vector3.zero));
    }
    #endregion

    #region  点击动画

    /// <summary>
    /// 闪缩动画
    /// </summary>
    void PointerDownAni_ShakeScale()
    {
        // Restarting an active sequence keeps rapid presses from stacking shakes.
        if (PointDownAniSequence != null)
        {
            if (PointDownAniSequence.IsActive())
            {
                PointDownAniSequence.Restart();
                return;
            }
        }
        PointDownAniSequence = DOTween.Sequence().Append(transform.DOShakeScale(TweenUIManager.instance.Button_ClickAni_ShakeScale_Duration, 0.5f, 10).SetEase(TweenUIManager.instance.Button_ClickAni_ShakeScale_Ease));
    }
    Sequence PointDownAniSequence;

    /// <summary>
    /// 放大动画
    /// </summary>
    /// <param name="PlayReverse">是否还原</param>
    void PointerDownAni_ScaleUp(bool PlayReverse = false)
    {
        // Rewind snaps back to the starting scale; SetAutoKill(false) keeps the finished sequence
        // alive for this.
        if (PointDownAniSequence != null && PlayReverse)
        {
            PointDownAniSequence.Rewind();
            return;
        }
        // The default factor of 0.8 gives localScale × 0.8, so the element shrinks.
        PointDownAniSequence = DOTween.Sequence().Append(transform.DOScale(localScale * m_ClickScaleValue, TweenUIManager.instance.Button_ClickAni_ScaleUp_Duration).SetEase(TweenUIManager.instance.Button_ClickAni_ScaleUp_Ease)).SetAutoKill(false);
    }
    #endregion

    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses are ignored while the linked button is locked, for example during the intro.
        if (button != null && !button.interactable) return;
        if (isClick)
        {
            switch (clickAniType)
            {
                case ClickAniType.ShakeScale:
                    PointerDownAni_ShakeScale();
                    break;
                case ClickAniType.ScaleUp:
                    PointerDownAni_ScaleUp();
                    break;
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (button != null && !button.interactable) return;
        if (isClick)
        {
            switch (clickAniType)
            {
                case ClickAniType.ScaleUp:
                    PointerDownAni_ScaleUp(true);
                    break;
            }
        }
    }
}
