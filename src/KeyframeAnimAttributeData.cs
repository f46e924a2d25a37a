/// <summary>
/// 关键帧动画属性（KeyframeAnimAttribute 的存档形式）
/// </summary>
public class KeyframeAnimAttributeData : KeyframeAnimAttribute, IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("keyframeAnimType", ref keyframeAnimType);
        dataSerializer.Serialize("keyframe", ref keyframe);
        dataSerializer.Serialize("totalFrame", ref totalFrame);
        dataSerializer.Serialize("time", ref time);
        dataSerializer.Serialize("position", ref position);
        dataSerializer.Serialize("targetPos", ref targetPos);
        dataSerializer.Serialize("respondPos", ref respondPos);
        dataSerializer.Serialize("runAnimName", ref runAnimName);
        dataSerializer.Serialize("keyframeAnimName", ref keyframeAnimName);
        dataSerializer.Serialize("playerSpeed", ref playerSpeed);
        dataSerializer.Serialize("wayPointIndex", ref wayPointIndex);
        dataSerializer.Serialize("deltaDistance", ref deltaDistance);
    }
}
