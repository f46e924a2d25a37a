using UnityEngine;

/// <summary>
/// 道具id。同一个道具常有几个名字（不同模块各自起的名），值与ItemIDCustom、PropType一致
/// </summary>
public enum ItemID
{
    None = 0,
    NONE = 0,

    //钻石
    Diamond = 1,
    DIAMOND = 1,
    钻石 = 1,
    diamonds = 1,
    Currency_Diamond = 1,
    GEM = 1,

    //金币
    Coin = 2,
    COIN = 2,
    金币 = 2,
    ITEM_COIN = 2,
    COINS_ID = 2,
    ITEM_GOLD = 2,

    //潘多拉糖果
    PandoraCandy = 12,
    Currency_Gold = 2,
    Item_GoldCoin = 2,
    Money = 2,

    //道具
    Shield = 3,
    DoubleCoin = 4,
    Henshin = 5,
    Hammer = 6,
    Item_Coupon = 7,
    WANTED = 8,
    SpeakBearLv = 9,
    RunItem_Anime = 10,
    Magnet = 20,

    //宠物，从31开始
    Pet = 31,
    PET_1 = 31,
    PetEggDragon = 31,
    宠物彩蛋 = 31,
    PetEggHorse = 32,
    PET_61036 = 35,
    PetLevel = 31,

    //收集物
    CommonCollectionItem = 1,
    CommonCollectionItemEnd = 9,
    CollectionItemBase = 1500,

    //角色，从100开始
    Role = 100,
    ROLE1 = 100,
    Role_XiongDa = 100,
    LightBear_100 = 3100,
    LightBear_101 = 3101,
    机甲熊大Run = 102,
    Role_5 = 104,

    //礼包
    坐骑收集续费 = 130,

    //玩具卡
    Item_ToyCard1 = 201,
    Item_ToyCard2 = 202,
    Item_ToyCard3 = 203,
    Item_ToyCard4 = 204,

    天使羽毛 = 250,

    BackpackStartID = 500,

    VIP等级 = 803,
    SoOutBook = 810,
    iG_12 = 811,
    Item_ST_slot = 812,
    TargetScore = 813,

    //坐骑，从930开始
    Rider = 930,
    CrocodileFish = 930,

    //武器，从1100开始
    野蛮掌 = 1100,

    //关卡
    A_L1150 = 1150,
    LevelCount = 1150,
    BEAR_CURRENT_LEVEL = 1150,

    ShipStartID = 1300,
    CompanionStartID = 1400,

    //兑换券，2000开始的7个，tag为invitation
    Invitation_SanJiao = 2000,
    Superman = 2007,

    //飞行装备，从2500开始
    践行者 = 2500,
}
