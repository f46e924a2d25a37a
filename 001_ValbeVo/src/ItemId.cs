using UnityEngine;

/// <summary>
/// 显示数量用的道具id，值与ItemID一致
/// </summary>
public enum ItemId
{
    Diamond = 1,
    Coin = 2,
    PandoraCandy = 12,
}
