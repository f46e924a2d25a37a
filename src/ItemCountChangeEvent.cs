using UnityEngine;

/// <summary>
/// 道具数量改变事件。监听者用"ItemCountChangeEvent"注册
/// </summary>
public class ItemCountChangeEvent : GameEvent
{
    public const string Tag = "ItemCountChangeEvent";

    /// <summary>
    /// 道具id
    /// </summary>
    public int itemId;

    /// <summary>
    /// 改变的数量，增加为正，使用为负
    /// </summary>
    public int nums;

    public ItemCountChangeEvent(int itemId, int nums) : base(Tag)
    {
        this.itemId = itemId;
        this.nums = nums;
    }
}
