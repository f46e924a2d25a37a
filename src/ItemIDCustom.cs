/// <summary>
/// Several names share a value, so converting a value back to a name may not give the expected one.
/// </summary>
public enum ItemIDCustom
{
    None = 0,
    Diamond = 1,
    Coin = 2,
    Shield = 3,
    DoubleCoin = 4,

    Pet_Skill = 11,
    Magnet = 20,
    RideShard = 21,

    PetXiaobai = 30,
    Pet1 = 31,
    Pet2 = 32,
    Pet3 = 33,
    PetMax = 49,

    /// <summary>
    /// Suipian1 to Suipian10 are consecutive, so code may compute them as 50 plus an index.
    /// </summary>
    Suipian1 = 51,
    Suipian2 = 52,
    Suipian3 = 53,
    Suipian4 = 54,
    Suipian5 = 55,
    Suipian6 = 56,
    Suipian7 = 57,
    Suipian8 = 58,
    Suipian9 = 59,
    Suipian10 = 60,

    PetNet = 70,

    Fish1 = 71,
    Fish2 = 72,
    Fish3 = 73,
    Fish4 = 74,
    Fish5 = 75,
    Fish6 = 76,

    Role1 = 100,
    Role2 = 101,
    Role3 = 102,
    Role4 = 103,
    Role5 = 104,
    Role6 = 105,
    /// <summary>
    /// Same value as Role4, so the two are interchangeable.
    /// </summary>
    张小杰 = 103,

    RolePackage = 122,
    PetPackage = 123,
    RiderPackage = 130,
    WeaponPackage = 131,
    TimeLimitedPackage = 132,
    FlyEquipmentPackage = 134,




    Skill = 150,

    ToyCard1 = 201,
    ToyCard2 = 202,
    ToyCard3 = 203,
    ToyCard4 = 204,

    Physical = 240,

    Resurrect = 800,
    Lottery = 801,
    Free_Game = 802,
    VIP = 803,
    Level_Star = 804,
    Car = 805,
    Boomb = 806,
    Grass = 807,
    Time = 808,
    Oil = 820,
    Equip_Start = 850,

    Skin_Start = 900,

    Rider_Start = 930,

    Snow_Board = 960,//滑板

    DoubleAttack = 1000,//双倍攻击

    HpRecover = 1001,//红血瓶效果

    YiJiBiSha = 1002,//一击必杀

    /// <summary>
    /// Same value as Time.
    /// </summary>
    红包炸弹 = 808,

    兑换券瓦努阿图 = 2000,
    兑换券加拿大 = 2001,
    兑换券澳大利亚 = 2002,
    兑换券斯里兰卡 = 2003,
    兑换券古巴 = 2004,
    兑换券泰国 = 2005,
    兑换券日本 = 2006,
    话费 = 2007,
    红包 = 2008,

    /// <summary>
    /// Same value as 解救同伴 below.
    /// </summary>
    实物转盘消耗 = 300,

    在线领取奖励 = 3000,

    导演的礼物 = 3001,

    翻牌界面消耗 = 3002,

    重新录制 = 3003,

    PAOZHU = 1003,

    ReelStart = 1020,

    FragmentStart = 1040,

    WeaponStart = 1100,

    GameLevel = 1150,

    Egg = 1160,

    Hat = 400,
    Backpack = 500,
    Collocation = 600,
    Package = 700,
    Fish = 1200,
    Ship = 1300,
    Companion = 1400,

    /// <summary>
    /// Start and End pairs are inclusive range bounds, 2101 to 2109 gives nine feed items.
    /// </summary>
    FeedItemStart = 2101,
    FeedItemEnd = 2109,

    ShopModeItemStart = 2201,
    ShopModeItemEnd = 2215,

    /// <summary>
    /// The RowingDLL ranges use a separate numbering that overlaps Coin and Shield values here.
    /// </summary>
    FeedItemStartOnRowingDLL = 2,
    FeedItemEndOnRowingDLL = 10,

    ShopModeItemStartOnRowingDLL = 11,
    ShopModeItemEndOnRowingDLL = 25,

    /// <summary>
    /// Same value as 在线领取奖励.
    /// </summary>
    人物复活 = 3000,
    解救同伴 = 300,
    人物强化满级 = 301,
    人物金币强化 = 303,
    人物积分强化 = 302,
    人物攻击力强化 = 304,

    FlyEquipmentStart = 2500,
    // The keys of the model helpers (GameModelHelper.getGameModelHelperByItemIDStart), each the first item id of
    // its kind (the helper counts and offsets item ids from it): the pet's and the rider's helper are each asked
    // for under more than one name, and the light bears (roles 105 and 102, LightBearUI) are the roles' helper's.
    Pet = Pet1,
    Rider = Rider_Start,
    FlyEquipment = FlyEquipmentStart,
    LightBear = Role1,
    PET_1 = Pet,
    飞行器组合礼包 = 3009,
    全宠物礼包_多个 = 3010,
    全坐骑礼包_多个 = 3011,
    全武器礼包_多个 = 3012,
    Role = Role1,
    PetStart = Pet,
    AccessoryStart = Rider,
    Weapon = WeaponStart,
}
