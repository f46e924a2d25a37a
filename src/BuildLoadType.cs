/// <summary>
/// 装饰方案的加载方式
/// </summary>
public enum BuildLoadType
{
    /// <summary> 随赛道一起创建 </summary>
    随赛道加载,
    /// <summary> 玩家接近时才显示 </summary>
    靠近时加载
}
