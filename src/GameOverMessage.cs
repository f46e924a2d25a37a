using System.Collections.Generic;

/// <summary>
/// 关卡结束的结果：这次的星数、之前最好的星数、这次得到的奖励（已经加到玩家身上）
/// </summary>
public class GameOverMessage
{
    public ModelLevelMessage Full_Message;
    /// <summary>
    /// 这次得到的星数
    /// </summary>
    public int starNumber;
    /// <summary>
    /// 这次之前的最好星数
    /// </summary>
    public int bestStarNum;
    public List<Item> rewardItems = new List<Item>();
    /// <summary>
    /// 1到3星的奖励，下标0是1星
    /// </summary>
    public List<Item>[] Star_Reward;
}
