using UnityEngine;

/// <summary>
/// Ids are explicit and have gaps at 1, 3 and 14; keep existing numbers when adding pages.
/// </summary>
public enum PageID
{
    /// <summary>
    /// 选人界面
    /// </summary>
    选人界面 = 2,

    /// <summary>
    /// 宠物界面
    /// </summary>
    宠物界面 = 4,

    /// <summary>
    /// 坐骑界面
    /// </summary>
    坐骑界面 = 5,

    /// <summary>
    /// 变身界面
    /// </summary>
    变身界面 = 6,

    /// <summary>
    /// 选关界面
    /// </summary>
    选关界面 = 7,

    /// <summary>
    /// 推送界面
    /// </summary>
    关前推送界面 = 8,

    /// <summary>
    /// 结算推送界面
    /// </summary>
    结算推送界面 = 9,

    /// <summary>
    /// 升级界面
    /// </summary>
    升级界面 = 10,

    /// <summary>
    /// 游戏中升级界面
    /// </summary>
    游戏中升级界面 = 11,

    /// <summary>
    /// 商店界面
    /// </summary>
    商店界面 = 12,

    /// <summary>
    /// 抽奖界面
    /// </summary>
    十连抽界面 = 13,
    
    /// <summary>
    /// VIP等级界面
    /// </summary>
    VIP界面 = 15,

    /// <summary>
    /// 跑步界面
    /// </summary>
    运行界面 = 16,

    /// <summary>
    /// 死亡复活界面
    /// </summary>
    死亡复活界面 = 17,

    提升能力界面 = 18,

    /// <summary>
    /// 待机界面
    /// </summary>
    待机界面 = 19,

    关卡描述界面 = 20,

    /// <summary>
    /// 关卡结算界面
    /// </summary>
    关卡结算界面 = 21,

    翻牌界面 = 22,

    

    PK赛界面 = 23,
}
