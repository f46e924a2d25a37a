using System;
using UnityEngine;

/// <summary>
/// 道具。静态数据（名字、标签、图标、价格、描述）来自道具配置表itemConfig，
/// 数量和等级是玩家数据，由ItemManager保存在PlayerUtils里
/// </summary>
[Serializable]
public class Item
{
    public int itemId;

    /// <summary>
    /// 名字
    /// </summary>
    public string name = "";

    /// <summary>
    /// 标签：role、pet、rider、weapon、flyequipment、equipment、backpack、hat、card等
    /// </summary>
    public string tag = "";

    /// <summary>
    /// 图标名
    /// </summary>
    public string spriteName = "";

    /// <summary>
    /// 价格，是支付配置的id（PayConfigManager.getPayConfig）
    /// </summary>
    public int price;

    /// <summary>
    /// 描述，以ML开头的是多语言表的key
    /// </summary>
    public string description = "";

    private int count;
    private int level = 1;

    /// <summary>
    /// 数量
    /// </summary>
    public int Count
    {
        get { return count; }
        set { count = value; }
    }

    /// <summary>
    /// 等级，新道具从1级开始
    /// </summary>
    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    /// <summary>
    /// 复制一份，数量和等级也一起复制
    /// </summary>
    public Item Clone()
    {
        return (Item)MemberwiseClone();
    }
}
