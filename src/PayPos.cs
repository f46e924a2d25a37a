/// <summary>
/// Where a payment starts, for the pay-intent log. PayPosCustom values are cast to it, so the
/// positions both name keep PayPosCustom's numbers; the others follow its last one.
/// </summary>
public enum PayPos
{
    None = -1,
    宠物界面 = 4,
    商店界面 = 12,
    VIP界面 = 15,
    能力提升界面 = 68,
    Rider = 69,
    PP_ROLE_STRENGTH = 70,
    RetreatPanelAsk = 71,
    GiftUI_BuyNow = 72,
    POS_100003 = 73,
    无尽模式复活界面 = 74,
    onlineGift = 75,
    ResurrectPanel = 76,
    ClearUI = 77,
    shopRedPacketIconNoDiamond = 78,
    JudgeShip = 79,
    卡牌界面VIP = 80,
    卡牌界面领取全部 = 81,
    Shop = 82,
}
