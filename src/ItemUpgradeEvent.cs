using UnityEngine;

/// <summary>
/// 道具升级事件。监听者用"ItemUpgradeEvent"注册
/// </summary>
public class ItemUpgradeEvent : GameEvent
{
    public const string TAG = "ItemUpgradeEvent";

    /// <summary>
    /// 道具id
    /// </summary>
    public int itemId;

    /// <summary>
    /// 升级后的等级
    /// </summary>
    public int level;

    public ItemUpgradeEvent(int itemId, int level) : base(TAG)
    {
        this.itemId = itemId;
        this.level = level;
    }
}
