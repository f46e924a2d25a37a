/// <summary>
/// 多段动画的触发方式
/// </summary>
public class ObstacleMultiAnimTriggerData : IDataSerializable
{
    /// <summary> 是否启用多段动画 </summary>
    [DataSerializable]
    public bool enable;

    /// <summary> 按距离触发（否则按时间） </summary>
    [DataSerializable]
    public bool byDistance = true;

    [DataSerializable]
    public float interval;

    public void SetData(ObstacleMultiAnimTriggerData other)
    {
        enable = other.enable;
        byDistance = other.byDistance;
        interval = other.interval;
    }

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("enable", ref enable);
        dataSerializer.Serialize("byDistance", ref byDistance);
        dataSerializer.Serialize("interval", ref interval);
    }
}
