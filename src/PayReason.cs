/// <summary>
/// Why a payment is made, for the pay-intent log.
/// </summary>
public enum PayReason
{
    购买物品,
    UpgradeActive,
    Buy,
    Lottery,
    KeyGetReward,
    PR_UPGRADE,
    Clear,
    购买能力提升界面,
    升级技能,
    玩法内购,
    unlock,
    upgrade,
    Upgrade_Role,
    提升VIP等级,
    ChuiTui,
    NORMAL_FREE,
    PAY_RESURRECT,
    无尽模式补充弹药,
    online,
    PayResurrection,
    Resurrection,
    购买道具,
    分享付费点,
    UseItem,
    Free,
}
