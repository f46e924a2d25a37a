/// <summary>
/// 多段动画中的一段：在触发距离内播放的片段
/// </summary>
public class ObstacleMultiAnimData : IDataSerializable
{
    [DataSerializable]
    public string animName = "";

    /// <summary> 与玩家相距多远时播放 </summary>
    [DataSerializable]
    public float activeDistance;

    [DataSerializable]
    public float speed = 1;

    [DataSerializable]
    public bool loop;

    public void SetData(ObstacleMultiAnimData other)
    {
        animName = other.animName;
        activeDistance = other.activeDistance;
        speed = other.speed;
        loop = other.loop;
    }

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("animName", ref animName);
        dataSerializer.Serialize("activeDistance", ref activeDistance);
        dataSerializer.Serialize("speed", ref speed);
        dataSerializer.Serialize("loop", ref loop);
    }
}
