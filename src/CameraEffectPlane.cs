using UnityEngine;

/// <summary>
/// 镜头前的效果面片：按 alpha 显示或隐藏，alpha 向目标值渐变
/// </summary>
public class CameraEffectPlane : MonoBehaviour
{
    public float fadeSpeed = 2f;

    public float alpha;

    private float targetAlpha;

    public void Show(bool show)
    {
        targetAlpha = show ? 1f : 0f;
        if (show)
            gameObject.SetActive(true);
    }

    void Update()
    {
        alpha = Mathf.MoveTowards(alpha, targetAlpha, fadeSpeed * Time.deltaTime);
        if (alpha <= 0f && targetAlpha <= 0f)
            gameObject.SetActive(false);
    }
}
