/// <summary>
/// 障碍播放的一个动画片段
/// </summary>
public class ObstacleAnimClipData : IDataSerializable
{
    /// <summary> 片段名 </summary>
    [DataSerializable]
    public string clipName = "";

    [DataSerializable]
    public float speed = 1;

    [DataSerializable]
    public bool loop;

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("clipName", ref clipName);
        dataSerializer.Serialize("speed", ref speed);
        dataSerializer.Serialize("loop", ref loop);
    }
}
