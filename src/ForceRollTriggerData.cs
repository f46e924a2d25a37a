using UnityEngine;

/// <summary>
/// 强制翻滚触发器：位置、大小和开关（ForceRollTrigger.open）
/// </summary>
public class ForceRollTriggerData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Vector3 size = Vector3.one;

    [DataSerializable]
    public bool open = true;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("size", ref size);
        dataSerializer.Serialize("open", ref open);
    }
}
