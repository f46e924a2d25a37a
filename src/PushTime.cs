using UnityEngine;

/// <summary>
/// 推送礼包时机
/// </summary>
public enum PushTime
{
    /// <summary>
    /// 没有(不推送)
    /// </summary>
    None = 0,

    /// <summary>
    /// 关卡胜利推送
    /// </summary>
    Game_Win = 1,

    /// <summary>
    /// 关卡失败推送
    /// </summary>
    Game_Lose=2,

    /// <summary>
    /// 死亡-弹出复活界面推送
    /// </summary>
    Resurrect=3,

    /// <summary>
    /// 游戏结束-显示结算界面推送
    /// </summary>
    Game_Over=4
   

    

}
