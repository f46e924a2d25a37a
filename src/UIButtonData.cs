/*
 * Enumerations and one delegate type naming UI buttons, currencies, spending positions, gifts and
 * game states; members without explicit values count up from the previous one.
 */
using UnityEngine;


public enum AdditionType
{
    /// <summary>
    /// NONE is explicitly zero, so a default-initialized field reads NONE; NUMBIC is 1 and Rate is
    /// 2.
    /// </summary>
    NONE = 0,
    NUMBIC,
    Rate
}

public enum BackBtnType
{
    Close,
    Back_Trans,
    Back
}

public enum BigWheelState
{
    Wheelstart,
    Wheeling,
    Wheelend,
    Refreshing
}
/// <summary>
/// Values follow declaration order from 0, so inserting or reordering members shifts every later
/// stored integer.
/// </summary>
public enum ButtonID
{
    关卡模式按钮,
    无尽模式按钮,
    选人界面大礼包按钮,
    选人界面升级按钮,
    选人界面开始游戏按钮,
    选人界面解锁按钮,
    选人界面一健升级按钮,
    装扮界面解锁按钮,
    装扮界面升级按钮,
    变身界面升级按钮,
    宠物界面升级按钮,
    宠物界面冒险按钮,
    宠物界面一健升级按钮,
    宠物界面解锁按钮,
    坐骑界面升级按钮,
    坐骑界面冒险按钮,
    升级界面升级按钮,
    升级界面一键满级按钮,
    商店界面按钮,
    选关界面无尽按钮,
    星级奖励按钮,
    选关界面十连抽按钮,
    关前推送购买按钮,
    关卡描述领取VIP按钮,
    关卡描述我要变强按钮,
    VIP领取按钮,
    结算推送购买按钮,
    复活购买按钮,
    复活按钮,
    游戏中升级,
    游戏中一键满级,
    十连抽单次按钮,
    十连抽十次按钮,
    十连抽再来一次按钮,
    关卡结算领取VIP按钮,
    关卡结算升级按钮,
    运行界面坐骑图标按钮,
    运行界面护盾道具按钮,
    运行界面吸铁石道具按钮,
    运行界面双倍金币按钮,
    升级技能按钮,
    升级人物按钮,
    升级宠物按钮,
    升级坐骑按钮,
    升级装备按钮,
    开始游戏,
    VIP卡牌,
    领取全部按钮,
    帽子升级按钮,
    帽子一键升级按钮,
    帽子解锁按钮,
    背包升级按钮,
    背包一健升级按钮,
    背包解锁按钮,
    装备升级按钮,
    装备一健升级按钮,
    装备解锁按钮,
}

public enum BuyDiamondType
{
    /// <summary>
    /// Numbering starts at 1, so default(BuyDiamondType) is 0 and matches no named member.
    /// </summary>
    Type_6_d70 = 1,
    Type_d20_magnet4,
    Type_d20_shield4,
    Type_DoubleCoin,
}

public delegate UIMainBottomButtonData Callback_UIMainBottomButtonDta_V();

public enum ChannelIcon
{
    /// <summary>
    /// None is -1, so the two following members take 0 and 1.
    /// </summary>
    None = -1,
    陌陌,
    QIHU360,
}

public enum ComboType
{
    MeshRoom,
    Hit,
    Track,
    Star,
}

public enum ConsumePosition
{
    None = -1,
    UnLock_Role = 1,
    Unlock_Weapon = 2,
    Upgrade_Role = 3,
    Upgrade_Weapon = 4,
    Buy_Prop = 5,
    Buy_Physical = 6,
    Buy_Physical_Forever = 7,
    Resurrect = 8,
    Unlock_Level = 9,
    OneKey_Role = 10,
    OneKey_Weapon = 11,
    Coin_Shop = 12,
    Prop_Shop = 13,
    Game_Run = 14,
    Lottery = 15,
    Level_Star = 16,
    Note_Unlock_Role = 17,
    Colelct_Weapon = 18,
    Game_Level_Resurrect = 19,
    Quick_MAX_UI = 20,
}

/// <summary>
/// Coin and Apple both equal 2 and Diamond and Peach both equal 1, so each pair compares equal and
/// a name lookup may return either alias; RMB follows Apple and is 3.
/// </summary>
public enum CurrencyType
{
    Coin = 2,
    Diamond = 1,
    Melon = 0,
    Peach = 1,
    Apple = 2,
    RMB,
}

public enum DealRiderReason
{
    Unlock,
    Upgrade,
    QuickUpgrade,
}

public enum DealSkillReason
{
    Unlock,
    Upgrade,
    QuickUpgrade,
}

public enum DealSkinReason
{
    Unlock,
    Upgrade,
    QuickUpgrade,
}

public enum EquipType
{
    人物,
    宠物,
    坐骑,
    装备,
    飞行器,
}

public enum FightUIShowType
{
    RoleWithWeapon,
    Pet,
    Rider,
    RoleWithFly,
    Role,
}

public enum FivestarsDir
{
    Horizontally,
    Vertically,
}

public enum GiftType
{
    Pet,
    Role,
    Rider,
    Prop,
    ZJGift,
}

public enum GuessResult
{
    Win,
    Lose,
    BigWin,
}

public enum GuessState
{
    ChooseStart,
    Choosing,
    Choosed,
    Refreshing,
}

public enum GuidToType
{
    /// <summary>
    /// Starts at 1, so the next two members are 2 and 3 and zero is unnamed.
    /// </summary>
    花费大奖赛 = 1,
    全明星赛,
    重走世界尽头,
}

public enum IosThirdADType
{
    主界面,
    选人界面,
    备战界面,
    飞行器界面,
    宠物界面,
    坐骑界面,
    选关界面,
    暂停界面,
    结算界面,
    复活界面,
}
