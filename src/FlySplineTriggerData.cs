/*
 * Holds the settings of a fly trigger: its transform, a collider box given by centre and size,
 * flight parameters and optional spline nodes. Serialize hands each field to the DataSerializer
 * under a string key. The field is passed by ref, so the serializer can also assign it back when
 * reading.
 */
using UnityEngine;

public class FlySplineTriggerData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Quaternion localRotation;

    [DataSerializable]
    public Vector3 localScale;

    [DataSerializable]
    public Vector3 colcenter;

    [DataSerializable]
    public Vector3 colsize;

    [DataSerializable]
    public bool stopFly;

    [DataSerializable]
    public bool useSpline;

    /// <summary> 飞跃高度 </summary>
    [DataSerializable]
    public float height = 10f;
    /// <summary> 飞跃时间 </summary>
    [DataSerializable]
    public float Duration = 1.0f;
    /// <summary> 飞跃方向模式，使用GameRoleOrientationMode枚举 </summary>
    [DataSerializable]
    public int OrientationMode = 1;
    /// <summary> 飞跃模式 为1</summary>
    [DataSerializable]
    public int WrapMode = 1;
    /// <summary> 终点自动结束飞跃，需要平滑运动到终点true结束，如果结束后切入其他手动的控制飞跃需要填false（如进入车可以结束自动飞行填true，跳起自行车回来不结束飞行就填false） </summary>
    [DataSerializable]
    public bool AutoClose = true;

    [DataSerializable]
    public Vector3[] splineNodePos;

    [DataSerializable]
    public Quaternion[] splineNodeRot;

    /// <summary>
    /// The calls follow the declaration order. The key for each field is a literal string equal to
    /// the field name, so renaming a field does not change the key written here.
    /// </summary>
    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("colcenter", ref colcenter);
        dataSerializer.Serialize("colsize", ref colsize);
        dataSerializer.Serialize("stopFly", ref stopFly);
        dataSerializer.Serialize("useSpline", ref useSpline);
        // In a fresh instance height is 10, Duration 1, OrientationMode 1, WrapMode 1 and
        // AutoClose true, from the field initialisers. Data read back can replace them.
        dataSerializer.Serialize("height", ref height);
        dataSerializer.Serialize("Duration", ref Duration);
        dataSerializer.Serialize("OrientationMode", ref OrientationMode);
        dataSerializer.Serialize("WrapMode", ref WrapMode);
        dataSerializer.Serialize("AutoClose", ref AutoClose);
        // Spline positions and rotations go out as two separate arrays, and nothing here ties
        // their lengths together.
        dataSerializer.Serialize("splineNodePos", ref splineNodePos);
        dataSerializer.Serialize("splineNodeRot", ref splineNodeRot); 
    }
}
