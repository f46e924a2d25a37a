/*
 * Each frame points the object's forward away from the player, so its back faces them, unless it
 * is within a positive disableDistance.
 */
using UnityEngine;


public class LookPlayer : MonoBehaviour
{
    [HowinInspectorLabel("禁用距离")]
    public float disableDistance = 0;
    void Update()
    {
        if (PlayerControl.Instance != null)
        {
            Vector3 dir = PlayerControl.Instance.transform.position - transform.position;
            if (disableDistance <= 0 || dir.magnitude > disableDistance)
            {
                transform.forward = -dir.normalized;
            }
        }
    }
}
