/*
 * Turns this object to face the CameraFollow camera each frame, optionally adding a fixed Euler
 * rotation. The camera transform is fetched once in Start, so if CameraFollow.Instance is null
 * then, the object never turns.
 */
using UnityEngine;

public class LookCamera : MonoBehaviour
{
    private Transform cameraTrans;
    [HowinInspectorLabel("自定义旋转")]
    public bool isRot = false;
    [HowinInspectorLabel("旋转")]
    public Vector3 quat;
    [HowinInspectorLabel("禁用距离")]
    public float disableDistance = 0;

    void Start()
    {
        if (CameraFollow.Instance != null)
        {
            cameraTrans = CameraFollow.Instance.cam.transform;
        }
    }

    void Update()
    {
        if (cameraTrans != null)
        {
            Vector3 vec = cameraTrans.position - transform.position;
            // A disableDistance of zero or less means always face the camera. Otherwise turning
            // stops once the camera is that close or closer.
            if (disableDistance <= 0 || vec.magnitude > disableDistance)
            {
                if (isRot)
                {
                    // Faces the camera, then applies quat as an extra rotation in local space.
                    transform.rotation = Quaternion.LookRotation(vec.normalized) * Quaternion.Euler(quat);
                }
                else
                {
                    transform.LookAt(cameraTrans);
                }           
            }
        }
    }
}
