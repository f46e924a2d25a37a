using UnityEngine;

/// <summary>
/// 创建简单的3D GUI转盘  转盘以当前物体的角度坐为坐标
/// </summary>
public class LTRotateGUI : MonoBehaviour
{
    public float Speed = 100;
    public Vector3 Axis = Vector3.forward;
    public float angle = 0;

    private float origSpeed = 0;

    private float toAngle = 0;
    private bool freeRot = true;
    private bool greater = false;
    private float rotatedAngle = 0;

    private float maxAngle = 360;

    void Awake()
    {
        origSpeed = Speed;
        maxAngle = 360;
    }

    public void RotateFree()
    {
        freeRot = true;
        Speed = origSpeed;

        maxAngle = 360;
    }

    public void RotateTo(float angle)
    {
        RotateTo(angle, Speed != 0 ? Speed : origSpeed);
    }

    public void RotateTo(float angle, float newSpeed)
    {
        freeRot = false;
        toAngle = angle;
        Speed = newSpeed;

        rotatedAngle = 0;
        maxAngle = 360;

        // When the start angle is already past the target in the direction of travel, greater
        // delays the stop check until angle wraps and passes back under the target.
        if ((Speed > 0 && this.angle > toAngle) || (Speed < 0 && this.angle < toAngle))
            greater = true;
    }

    public float RotateToAtLeastRound(float _angle, float newSpeed)
    {
        freeRot = false;
        toAngle = _angle;
        Speed = newSpeed;
        rotatedAngle = 0;

        // A target under 180 is pushed one extra turn so the dial spins at least once. For
        // example, 310 stays 310, but 100 becomes 460 with maxAngle 720.
        if (toAngle < 180)//310
        {
            toAngle += 360;//630
            // maxAngle stays at 720 after this call until RotateTo or RotateFree resets it.
            maxAngle = 720;
        }

        greater = false;

        return toAngle;
    }

    void OnEnable()
    {
        angle = 0;
        toAngle = 0;

        freeRot = true;
        Speed = origSpeed;
    }

    void Update()
    {
        float diff = Speed * Time.deltaTime;
        angle += diff;
        // Wraps between 0 and maxAngle by snapping to the opposite end, not by modulo, so the
        // small overshoot is dropped.
        if (angle < 0) angle = 360;
        if (angle > maxAngle)
            angle = 0;

        if (!freeRot)
        {
            if (greater)
            {
                // The stop test uses the absolute angle, matching the final snap of angle to
                // toAngle.
                if ((Speed > 0 && angle < toAngle) || (Speed < 0 && angle > toAngle))
                    greater = false;
            }
            else if ((Speed > 0 && angle >= toAngle) || (Speed < 0 && angle <= toAngle))
            {
                Speed = 0;

                angle = toAngle;
            }

            rotatedAngle += diff;
        }

        transform.localRotation = Quaternion.AngleAxis(angle, Axis);
    }
}
