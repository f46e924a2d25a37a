/// <summary>
/// Purchasable leveled item: supplies pay config ids for unlocking and upgrading, and is told of
/// successful deals.
/// </summary>
public interface IPayData
{
    Item Iitem
    {
        get;
    }

    void dealSuccess(DealReason reason, int toLevel);

    int getPayConfigIDUnlock();

    int getPayConfigIDUpgradeByLevel(int level);

    int getPayConfigIDQuickUpgrade();

    int getMaxLevel();

    int getMinLevel();

    bool isGet();
}
