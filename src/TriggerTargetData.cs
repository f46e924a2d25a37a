using UnityEngine;

/// <summary>
/// 障碍触发器的位置和触发盒
/// </summary>
public class TriggerTargetData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Quaternion localRotation = Quaternion.identity;

    [DataSerializable]
    public Vector3 localScale = Vector3.one;

    /// <summary> 触发盒中心 </summary>
    [DataSerializable]
    public Vector3 center;

    /// <summary> 触发盒大小 </summary>
    [DataSerializable]
    public Vector3 size = Vector3.one;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("center", ref center);
        dataSerializer.Serialize("size", ref size);
    }
}
