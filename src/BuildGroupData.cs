using UnityEngine;

/// <summary>
/// 一套装饰方案：每个装饰物的预制 id 和摆放
/// </summary>
public class BuildGroupData : IDataSerializable
{
    [DataSerializable]
    public int[] buildIds;

    [DataSerializable]
    public Vector3[] localPositions;

    [DataSerializable]
    public Quaternion[] localRotations;

    [DataSerializable]
    public Vector3[] localScales;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("buildIds", ref buildIds);
        dataSerializer.Serialize("localPositions", ref localPositions);
        dataSerializer.Serialize("localRotations", ref localRotations);
        dataSerializer.Serialize("localScales", ref localScales);
    }
}
