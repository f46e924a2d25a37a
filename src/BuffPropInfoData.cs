using UnityEngine;

/// <summary>
/// 赛道上一个增益道具的摆放
/// </summary>
public class BuffPropInfoData : IDataSerializable
{
    [DataSerializable]
    public int propId;

    [DataSerializable]
    public Vector3 localPosition;

    [DataSerializable]
    public Quaternion localRotation = Quaternion.identity;

    /// <summary> 是否奖励道具 </summary>
    [DataSerializable]
    public bool isReward;

    /// <summary> 是否按概率出现 </summary>
    [DataSerializable]
    public bool isRandomRate;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("propId", ref propId);
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("isReward", ref isReward);
        dataSerializer.Serialize("isRandomRate", ref isRandomRate);
    }
}
