/*
 * Draws one link of a lightning chain. objChain is placed at a start point, aimed at an end point
 * and stretched on its local x axis by the distance divided by 40. A render queue value is written
 * to its shared material in Awake, and again from the context menu. The flash coroutine grows the
 * x scale from 0 to endScale in ten equal timed steps.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 闪电链生成物体控制脚本
/// </summary>
public class FlashChainItem : MonoBehaviour
{
    public GameObject objChain;
    public int renderQueue = 5000;
    Renderer chainRender = null;
    private void Awake()
    {
        // sharedMaterial is the material asset, so the queue change applies to every renderer that
        // uses it.
        chainRender = objChain.GetComponent<Renderer>();   
        if(chainRender)chainRender.sharedMaterial.renderQueue = renderQueue;    
    }
    Vector3 posBegin = new Vector3();
    Vector3 posEnd = new Vector3();
    public void setPosition(Vector3 posB, Vector3 posE)
    {
        posBegin = posB;
        posEnd = posE;
        transform.position = posBegin;
        transform.LookAt(posEnd);
        // For example, points 80 units apart give an x scale of 2.
        objChain.transform.localScale = new Vector3(Vector3.Distance(posBegin, posEnd) / 40, objChain.transform.localScale.y, objChain.transform.localScale.z);
    }

    /// <summary>
    /// 检查代码使用
    /// </summary>
    [ContextMenu("重新设置渲染顺序")]
    void setRenderQueue()
    {
        if (chainRender) chainRender.sharedMaterial.renderQueue = renderQueue;    
    }
    IEnumerator flash(float endScale,float time)
    {
        objChain.transform.localScale = new Vector3(0, objChain.transform.localScale.y, objChain.transform.localScale.z);
        for (int i = 1; i <= 10; ++i)
        {
            // Each of the ten steps waits time / 10; a time of 0.5 gives 0.05 s steps, reaching
            // endScale at step ten.
            yield return new WaitForSeconds(time / 10);
            objChain.transform.localScale = new Vector3(endScale * i / 10, objChain.transform.localScale.y, objChain.transform.localScale.z);
        }
    }
}
