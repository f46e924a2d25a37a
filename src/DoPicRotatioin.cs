/*
 * Spins this object around Z continuously. A linear looping tween drives mValue up to 360 over
 * rotationDuration, and Update copies mValue into the local Euler angles every frame. Disabling
 * kills the tween and zeroes both mValue and the rotation, so re-enabling starts again from zero.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class DoPicRotatioin : MonoBehaviour
{
    private Image pic;
    private Tween mTween;
    public float rotationDuration = 2f;
    private float mValue = 0f;

    public void Awake()
    {
        pic = GetComponent<Image>();
    }

    public void OnEnable()
    {
        DoAnimation();
    }
    public void OnDisable()
    {
        if (mTween != null)
        {
            mTween.Kill(false);
            mTween = null;
        }
        mValue = 0f;
        transform.localEulerAngles = Vector3.zero;
    }

    public void Update()
    {
        transform.localEulerAngles = new Vector3(0, 0, mValue);
    }

    private void DoAnimation()
    {
        if (mTween != null)
        {
            mTween.Kill(false);
            mTween = null;
        }
        // Killing any running tween before creating a new one stops reSet from stacking two tweens
        // on mValue.
        mTween = DOTween
            .To(
            () => mValue,
            x =>
            {
                mValue = x;
            },
            360, rotationDuration)
            .OnComplete(
            () => {
                transform.localEulerAngles = Vector3.zero;
            }

            )
            .SetLoops(-1)
            .SetEase<TweenerCore<float, float, FloatOptions>>(Ease.Linear);
    }

    [ContextMenu("刷新")]
    void reSet()
    {
        OnEnable();
    }
}
