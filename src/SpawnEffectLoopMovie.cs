/*
 * Keeps target blinking in a loop: whenever it is inactive, plays soundName and reactivates it,
 * then deactivates it again after duration seconds.
 */
using UnityEngine;

public class SpawnEffectLoopMovie : MonoBehaviour
{
    float time;

    [HowinInspectorLabel("持续时间")]
    public float duration = 0;

    [HowinInspectorLabel("控制对象")]
    public GameObject target;

    [HowinInspectorLabel("播放声音")]
    public string soundName;

    void OnEnable()
    {
        time = duration;
    }

    void Update()
    {
        if (!target.activeSelf)
        {
            DLLMgr.PlaySound(soundName);
            target.SetActive(true);
            time = duration;
        }
        else
        {
            // A duration of zero or less never starts the countdown, so target stays active once
            // shown.
            if (time > 0)
            {
                time -= Time.deltaTime;
                if (time <= 0)
                {
                    target.SetActive(false);
                }
            }
        }
    }
}
