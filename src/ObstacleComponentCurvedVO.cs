using UnityEngine;

/// <summary>
/// 障碍沿弯道摆放时的弯曲参数
/// </summary>
public class ObstacleComponentCurvedVO : IDataSerializable
{
    [DataSerializable]
    public bool isCurved;

    /// <summary> 弯曲角度（度） </summary>
    [DataSerializable]
    public float angle;

    [DataSerializable]
    public Vector3 center;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("isCurved", ref isCurved);
        dataSerializer.Serialize("angle", ref angle);
        dataSerializer.Serialize("center", ref center);
    }
}
