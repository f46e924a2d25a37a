/// <summary>
/// Only Normal is fixed; the rest count up from 0 in declaration order.
/// </summary>
public enum PropConfigType
{
    Normal = 0,   // Counting 依次累加并且无关开局的任务

    Model,        // Model mode 中的任务

    PropGift,     // 与道具相关的礼包

    RoleGift,     // 与角色相关的礼包

    PetGift,      // 与宠物相关的礼包

    RiderGift,    // 与坐骑相关的礼包
}
