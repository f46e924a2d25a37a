using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 镜头淡出淡入：FadeInOut 先在 fadeTime 内变黑，全黑时调用回调，再在 fadeTime 内变亮
/// </summary>
public class DortanorCameraFade : MonoBehaviour
{
    public float fadeTime = 0.3f;

    /// <summary> 遮黑程度 0..1 </summary>
    public float alpha;

    public bool isFading;

    public void FadeInOut(Action<DortanorCameraFadeType> onBlack)
    {
        StartCoroutine(Fade(onBlack));
    }

    private IEnumerator Fade(Action<DortanorCameraFadeType> onBlack)
    {
        isFading = true;
        while (alpha < 1f)
        {
            alpha = Mathf.Min(1f, alpha + Time.deltaTime / fadeTime);
            yield return null;
        }
        if (onBlack != null)
            onBlack(DortanorCameraFadeType.In);
        while (alpha > 0f)
        {
            alpha = Mathf.Max(0f, alpha - Time.deltaTime / fadeTime);
            yield return null;
        }
        isFading = false;
    }
}
