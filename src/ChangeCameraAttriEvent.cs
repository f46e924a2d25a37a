using UnityEngine;

/// <summary>
/// 改变相机参数事件
/// </summary>
public class ChangeCameraAttriEvent : GameEvent
{
    public const string Name = "CHANGE_CAMERA_ATTRI_EVT";
    /// <summary>
    /// 相机偏转角度
    /// </summary>
    public float shiftAngle;
    /// <summary>
    /// 跟随偏移，为 Vector3.zero 时相机回到默认偏移
    /// </summary>
    public Vector3 delta;
    public float distanceMulti;
    public float heightMulti;
    public float lookHeight;

    public ChangeCameraAttriEvent(float shiftAngle, Vector3 delta, float distanceMulti = 1f, float heightMulti = 1f, float lookHeight = 0f)
        : base(Name)
    {
        this.shiftAngle = shiftAngle;
        this.delta = delta;
        this.distanceMulti = distanceMulti;
        this.heightMulti = heightMulti;
        this.lookHeight = lookHeight;
    }
}
