/// <summary>
/// 镜头参数（CameraParameterRecorder 的存档形式）
/// </summary>
public class CameraParameterRecorderData : IDataSerializable
{
    [DataSerializable]
    public float distance = 8.99f;

    [DataSerializable]
    public float height = 3.45f;

    [DataSerializable]
    public float shiftAngle = 0f;

    [DataSerializable]
    public float distanceDamping = 10f;

    [DataSerializable]
    public float heightDamping = 1f;

    [DataSerializable]
    public float shiftDamping = 3f;

    [DataSerializable]
    public bool isFollowTarget = true;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("distance", ref distance);
        dataSerializer.Serialize("height", ref height);
        dataSerializer.Serialize("shiftAngle", ref shiftAngle);
        dataSerializer.Serialize("distanceDamping", ref distanceDamping);
        dataSerializer.Serialize("heightDamping", ref heightDamping);
        dataSerializer.Serialize("shiftDamping", ref shiftDamping);
        dataSerializer.Serialize("isFollowTarget", ref isFollowTarget);
    }
}
