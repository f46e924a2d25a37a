/// <summary>
/// What a PayLogicManager payment does.
/// </summary>
public enum DealPayReason
{
    解锁,
    升级,
    一键满级,
    购买物品,
}
