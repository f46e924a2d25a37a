/// <summary>
/// 可抓取障碍的摆放（CatchObstacleInfo 的存档形式）
/// </summary>
public class CatchObstacleInfoData : CatchObstacleInfo, IDataSerializable
{
    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
    }
}
