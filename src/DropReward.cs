/// <summary>
/// 奖励来源（统计用）
/// </summary>
public enum DropReward {
    来自卡牌收集 = 1,
}
