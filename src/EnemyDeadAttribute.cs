/*
 * Fades an enemy out on death. Initialization caches every renderer under deadTrans and the first
 * renderer's material; ShowDeadEffect swaps all of them to deadMaterial; each UpdateDeadEffect
 * call then lowers deadMaterial's "_Alpha" from 1 to 0 over duration seconds. Reset puts the
 * cached material back and writes alpha 1 again. Initialization must run before ShowDeadEffect,
 * which reads deadRenderer without a null check.
 */
using UnityEngine;

[System.Serializable]
public class EnemyDeadAttribute
{
    public Transform deadTrans;
    public Material deadMaterial;
    public float duration;

    private Renderer[] deadRenderer;
    private Material initMaterial;
    private float alpha;
    private float curTime;
    private bool showDeadEffect;

    public void Initialization()
    {
        // Passing true includes inactive children, so disabled parts are swapped and restored too.
        deadRenderer = deadTrans.GetComponentsInChildren<Renderer>(true);
        // Needs at least one renderer under deadTrans. Only this one material is kept, and Reset
        // puts it on every renderer.
        initMaterial = deadRenderer[0].material;
    }

    public void Reset()
    {
        if (deadRenderer != null)
        {
            for (int i = 0; i < deadRenderer.Length; i++)
            {
                deadRenderer[i].material = initMaterial;
            }
        }

        alpha = 1;
        showDeadEffect = false;
        // Writes alpha 1 back to deadMaterial so the next fade starts opaque.
        if(deadMaterial != null)
            UpdateAlphaColor();
    }

    public void ShowDeadEffect()
    {
        if (deadMaterial != null)
        {
            curTime = 0;
            showDeadEffect = true;
            for (int i = 0; i < deadRenderer.Length; i++)
            {
                deadRenderer[i].material = deadMaterial;
            }
        }
    }

    public bool UpdateDeadEffect()
    {
        if (showDeadEffect)
        {
            if (curTime < duration)
            {
                curTime += Time.deltaTime;
                // Example: with duration 2 and a 0.5 s frame, curTime becomes 0.5 and alpha 0.75.
                // Four frames in, curTime is clamped to 2, alpha reaches 0 and the effect ends.
                if (curTime >= duration)
                {
                    curTime = duration;
                    showDeadEffect = false;
                }
                alpha = 1 - curTime / duration;
                UpdateAlphaColor();
            }
            else
            {
                // Reached when duration is 0 or less, so alpha is set straight to 0 and there is
                // no division by duration.
                showDeadEffect = false;
                alpha = 0;
                UpdateAlphaColor();
            }
        }
        // True once the fade has finished or was never started.
        return !showDeadEffect;
    }

    private void UpdateAlphaColor()
    {
        if (deadMaterial.HasProperty("_Alpha"))
        {
            deadMaterial.SetFloat("_Alpha", alpha);
        }
    }
}
