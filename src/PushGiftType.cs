using UnityEngine;

/// <summary>
/// 推送礼包类型
/// </summary>
[System.Serializable]
public enum PushGiftType
{
    /// <summary>
    /// 所有的
    /// </summary>
    Random = 0,

    /// <summary>
    /// 角色
    /// </summary>
    Role = 1,

    /// <summary>
    /// 宠物
    /// </summary>
    Pet = 2,

    /// <summary>
    /// 坐骑
    /// </summary>
    Rider = 3,

    /// <summary>
    /// 枪械或者武器
    /// </summary>
    Weapon=4,

    /// <summary>
    /// 角色成长礼包
    /// </summary>
    RoleGift = 5,

    /// <summary>
    /// 宠物星级成长礼包
    /// </summary>
    PetGift = 6,

    /// <summary>
    /// 坐骑成长礼包
    /// </summary>
    RiderGift = 7,

    /// <summary>
    /// Gift kinds 5 to 8 mirror Role, Pet, Rider and Weapon at 1 to 4, each plus 4.
    /// </summary>
    WeaponGift = 8,

    /// <summary>
    /// 限时礼包
    /// </summary>
    TimeLimitedGift = 9,
    NULL = 10,
}
