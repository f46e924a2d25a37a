using UnityEngine;

/// <summary>
/// 关卡数据里的一个敌人出生点（EnemyControl）
/// </summary>
public class EnemyControlData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;
    [DataSerializable]
    public Quaternion localRotation = Quaternion.identity;
    [DataSerializable]
    public Vector3 localScale = Vector3.one;
    [DataSerializable]
    public int crossType;
    [DataSerializable]
    public int dirType;
    [DataSerializable]
    public int trackId;
    [DataSerializable]
    public float enterSpeed;
    [DataSerializable]
    public float runSpeed;
    [DataSerializable]
    public int level;
    [DataSerializable]
    public int hp;
    [DataSerializable]
    public float appearTime;
    [DataSerializable]
    public int groupId;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("crossType", ref crossType);
        dataSerializer.Serialize("dirType", ref dirType);
        dataSerializer.Serialize("trackId", ref trackId);
        dataSerializer.Serialize("enterSpeed", ref enterSpeed);
        dataSerializer.Serialize("runSpeed", ref runSpeed);
        dataSerializer.Serialize("level", ref level);
        dataSerializer.Serialize("hp", ref hp);
        dataSerializer.Serialize("appearTime", ref appearTime);
        dataSerializer.Serialize("groupId", ref groupId);
    }
}
