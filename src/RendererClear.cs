/*
 * On each enable, it sets the trail's time to 0 to drop stale trail points, then after 0.04
 * seconds restores the length saved in Awake. Without a TrailRenderer, the script disables itself.
 */
using UnityEngine;
using System.Collections;

//使用残影时如果角色横向旋转速度变化会问题出现残影，添加此脚本后可改善
public class RendererClear : MonoBehaviour {
    //消除拖影的Renderer
    private TrailRenderer rend;
    private float time;
    //初始化
    void Awake()
    {
        rend = GetComponent<TrailRenderer>();
        if (rend == null)
        {
            enabled = false;
            return;
        }
        // Captured once here because OnEnable zeroes time, so it could not be read back later.
        time = rend.time;
    }
	//动画被激活时，将拖影Renderer的拖影时间设置为0，重新开始拖影的激活
    void OnEnable()
    {
        if (rend)
            rend.time = 0;
        // Cancels a restore still pending from an earlier enable before starting a new one.
        StopAllCoroutines();
        StartCoroutine("ShowRendTime");
        
    }
	//短暂延时后恢复原有的拖影时间
    IEnumerator ShowRendTime()
    {
        yield return new WaitForSeconds(0.04f);
        // Restores the saved length only while time is still below 0.1, so a longer value set by
        // other code in the meantime is kept.
        if (rend && rend.time < 0.1f)
            rend.time = time;
    }
}
