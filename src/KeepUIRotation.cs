/*
 * Billboards a UI object toward the main camera each frame. When OffsetTarget is set, the object
 * sits ZOffset units from the target, along the line from the camera through the object's own
 * position.
 */
using UnityEngine;

public class KeepUIRotation : MonoBehaviour
{

    #region PublicVars

    public float ZOffset;
    public Transform OffsetTarget;

    #endregion


    #region PrivateVars


    #endregion


    #region UnityMethods

    void Update()
    {
        if(OffsetTarget != null)
        {
            // Uses the position from before this frame's move, so the direction follows the
            // previous frame's placement.
            Vector3 dir = (transform.position - Camera.main.transform.position).normalized;
            transform.position = OffsetTarget.position + dir * ZOffset;
        }
        transform.rotation = Camera.main.transform.rotation;
    }


    #endregion

}
