using UnityEngine;
/// <summary>
/// 随机任务的类型
/// </summary>
public enum RandomMissionType
{
    /// <summary>
    /// 不随机
    /// </summary>
    None = 0, 

    /// <summary>
    /// 消灭小白，大约1/3
    /// </summary>
    Xiaobai,

    /// <summary>
    /// 开宝箱制造者，大约1/5
    /// </summary>
    TresureBox,

    /// <summary>
    /// 金币袋子投掷者，大约1/5
    /// </summary>
    CoinBag,

    /// <summary>
    /// 道具收集者
    /// </summary>
    PropItem,

    /// <summary>
    /// 玩家排行
    /// </summary>
    PlayerRank,
}
