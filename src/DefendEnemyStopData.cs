using UnityEngine;

/// <summary>
/// 关卡数据里的一个防守停步（DefendEnemyStop）
/// </summary>
public class DefendEnemyStopData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;
    [DataSerializable]
    public Quaternion localRotation = Quaternion.identity;
    [DataSerializable]
    public Vector3 localScale = Vector3.one;
    [DataSerializable]
    public float groundTimeTotal = 2;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("groundTimeTotal", ref groundTimeTotal);
    }
}
