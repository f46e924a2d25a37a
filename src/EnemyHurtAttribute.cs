/*
 * Flashes an enemy's own material on a hit by switching the shader int "_IsSetColor" between the
 * value of type and 0. ShowHurtEffect turns the colour on, and UpdateHurtEffect, called every
 * frame, toggles it each time interval seconds pass, ending with it off. HideHurtEffect stops a
 * running flash at once, and Reset also restores the cached material. Initialization must run
 * first, because every other method works on the cached hurtMaterial.
 */
using UnityEngine;

[System.Serializable]
public class EnemyHurtAttribute
{
    public Renderer hurtRenderer;

    private bool showHurtEffect;
    private float curLoop;
    private float curTime;
    public ShaderColorType type = ShaderColorType.显示设定颜色;
    public int loop = 1;
    public float interval = 1f;

    private Material hurtMaterial;

    public enum ShaderColorType { 显示设定颜色 = 1, 原色与显示色叠加 = 2, 原色与显示色叠加带alpha = 3 }

    public void Initialization()
    {
        if (hurtRenderer != null)
        {
            // Renderer.material gives this renderer its own material instance, so changing the
            // shader int affects only this enemy.
            hurtMaterial = hurtRenderer.material;
        }
    }

    public void Reset()
    {
        if (hurtMaterial != null)
            hurtRenderer.material = hurtMaterial;
        HideHurtEffect();
    }

    /// <summary>
    /// 开启受伤效果
    /// </summary>
    private void OpenHurtEffect()
    {
        hurtMaterial.SetInt("_IsSetColor", (int)type);
    }

    /// <summary>
    /// 关闭受伤效果
    /// </summary>
    private void CloseHurtEffect()
    {
        hurtMaterial.SetInt("_IsSetColor", 0);
    }

    /// <summary>
    /// 显示受伤效果
    /// </summary>
    public void ShowHurtEffect()
    {
        if (hurtMaterial == null)
            return;

        // A hit that arrives while a flash is running is ignored rather than restarting it.
        // Materials without "_IsSetColor" never flash.
        if (!showHurtEffect && hurtMaterial.HasProperty("_IsSetColor"))
        {
            showHurtEffect = true;
            curLoop = curTime = 0;
            OpenHurtEffect();
        }
    }

    /// <summary>
    /// 设置受伤效果
    /// </summary>
    public void UpdateHurtEffect()
    {
        if (showHurtEffect)
        {
            // The flash makes loop*2-1 toggles in total. Example: with loop 2 the sequence is
            // close, open, close, and then the effect stops with the colour off.
            if (curLoop < loop * 2 - 1)
            {
                //循环时间没达到
                if (curTime < interval)
                    curTime += Time.deltaTime;//没到间隔时间
                else
                {
                    curTime = 0;
                    // The post-increment tests the old count: even counts close and odd counts
                    // reopen, so the last toggle always closes.
                    if ((curLoop++ % 2) == 0)
                    {
                        CloseHurtEffect();
                    }
                    else
                    {
                        OpenHurtEffect();
                    }
                }
            }
            else
                showHurtEffect = false;
        }
    }

    /// <summary>
    /// 关闭受伤效果
    /// </summary>
    public void HideHurtEffect()
    {
        // Writes 0 only if a flash is running, so calling it while idle does nothing.
        if (showHurtEffect)
        {
            showHurtEffect = false;
            CloseHurtEffect();
        }
    }
}
