/// <summary>
/// 障碍基础数据类型，值即 ObstaclesBaseDataFactory 的类型 id；FishBoss 与 章鱼Boss 是同一类型
/// </summary>
public enum ObstaclesBaseDataType
{
    默认 = 0,
    章鱼Boss = 1,
    FishBoss = 1
}
