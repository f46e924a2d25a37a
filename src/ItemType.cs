using UnityEngine;

//道具类型
public enum ItemType
{
    /// <summary>
    /// 金币
    /// </summary>
    Coin,

    /// <summary>
    /// 钻石
    /// </summary>
    Diamond,

    /// <summary>
    /// 人物角色
    /// </summary>
    Role,

    /// <summary>
    /// 枪或者武器
    /// </summary>
    Weapon,

    /// <summary>
    /// 坐骑
    /// </summary>
    Rider,

    /// <summary>
    /// 飞行装备
    /// </summary>
    FlyEquipment,

    /// <summary>
    /// 宠物
    /// </summary>
    Pet,
}
