/// <summary>
/// 捕鱼奖励关的奖励类型
/// </summary>
public enum FishRewardType
{
    鲨鱼,
    鱼群,
    鱼群2
}
