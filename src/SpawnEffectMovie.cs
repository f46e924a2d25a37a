/*
 * Deactivates its own GameObject duration seconds after each enable; with a duration of zero or
 * less it stays active.
 */
using UnityEngine;

public class SpawnEffectMovie : MonoBehaviour
{
    float time;
    [HowinInspectorLabel("持续时间")]
    public float duration = 0;
    void OnEnable()
    {
        time = duration;
    }

    void Update()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;
            if (time <= 0)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
