using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 延时执行：Play(秒, 回调)。由 DortanorInstanceMono&lt;BackgroundWorker&gt;.Instance 取得
/// </summary>
public class BackgroundWorker : MonoBehaviour
{
    public void Play(float delay, Action callback)
    {
        StartCoroutine(PlayCoroutine(delay, callback));
    }

    private IEnumerator PlayCoroutine(float delay, Action callback)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        if (callback != null) callback();
    }
}
