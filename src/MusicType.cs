using UnityEngine;

/// <summary>
/// Values follow declaration order, so add new sounds at the end.
/// </summary>
public enum MusicType
{
    StartGame,  // 开始游戏按钮
    ScrollLeft,  // 背景摇动freature是
    ScrollRight,
    ScrollUp,
    ScrollDown,
    Hurt, // 什物伤人
    GiftBag, // Gift bag爆炸
    Resurrect,// 复活
    Die, // 死亡
    Upgrade,// 按钮升级
    UpgradeMax,// 升级满
    EnterRainbow,
}
