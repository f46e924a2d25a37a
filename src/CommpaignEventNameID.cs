/// <summary>
/// Ids of the campaign events that have a charge point of their own.
/// </summary>
public enum CommpaignEventNameID
{
    卡牌收集VIP翻牌领取 = 1,
    卡牌收集领取按钮2 = 2,
}
