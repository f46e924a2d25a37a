/// <summary>
/// 折线运动中一段的动画（BrokenLineAnimEvent 的存档形式）
/// </summary>
public class BrokenLineAnimEventData : BrokenLineAnimEvent, IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("type", ref type);
        dataSerializer.Serialize("animName", ref animName);
        dataSerializer.Serialize("animSpeed", ref animSpeed);
        dataSerializer.Serialize("loop", ref loop);
        dataSerializer.Serialize("moveSpeed", ref moveSpeed);
    }
}
