/// <summary>
/// 道具类型
/// </summary>
public enum PropSpawnType
{
    无,
    磁铁,
    护盾,
    加速
}
