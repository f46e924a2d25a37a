using UnityEngine;

/// <summary>
/// 关卡数据里的一个防守障碍（DefendEnemyObstacle）
/// </summary>
public class DefendEnemyObstacleData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;
    [DataSerializable]
    public Quaternion localRotation = Quaternion.identity;
    [DataSerializable]
    public Vector3 localScale = Vector3.one;
    [DataSerializable]
    public int obstacleID;
    [DataSerializable]
    public float appearTime;
    [DataSerializable]
    public float waitTime;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("obstacleID", ref obstacleID);
        dataSerializer.Serialize("appearTime", ref appearTime);
        dataSerializer.Serialize("waitTime", ref waitTime);
    }
}
