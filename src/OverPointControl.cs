/*
 * Copies a transform's world position, rotation and local scale on Init. It deactivates its game
 * object once duration seconds have passed.
 */
using UnityEngine;

public class OverPointControl : MonoBehaviour
{
    [HowinInspectorLabel("持续时间")]
    public float duration;

    private float timeCurr;

    public void Init(Transform tr)
    {
        // Init restarts the countdown; a duration of zero or less deactivates the object on the
        // next Update.
        timeCurr = duration;
        transform.position = tr.position;
        transform.rotation = tr.rotation;
        transform.localScale = tr.localScale;
    }

    void Update()
    {
        timeCurr -= Time.deltaTime;
        if (timeCurr <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
