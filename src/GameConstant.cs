/// <summary>
/// 游戏常量
/// </summary>
public static class GameConstant
{
    /// <summary>
    /// 第一种鱼的物品id，第 n 种鱼是 ID_1200 + n - 1
    /// </summary>
    public const int ID_1200 = 1200;
}
