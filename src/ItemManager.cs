using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 道具管理。道具的静态数据来自配置表itemConfig，数量和等级存在PlayerUtils里（跨次运行保留）。
/// 数量改变时派发ItemCountChangeEvent，等级改变时派发ItemUpgradeEvent
/// </summary>
public class ItemManager
{
    public const int ItemID_Gold = 2;
    /// <summary>
    /// 角色超实力礼包（熊大）
    /// </summary>
    public const int ItemID_JueSeChaoShiLi_Bear = 122;
    /// <summary>
    /// 坐骑超实力礼包
    /// </summary>
    public const int ItemID_WuQiChaoShiLi_Rider = 130;
    /// <summary>
    /// 首充礼包
    /// </summary>
    public const int ItemID_First_Recharge = 133;
    public const int ItemID_FujinRefresh = 135;
    /// <summary>
    /// 买角色超实力礼包时解锁的角色
    /// </summary>
    public const int ItemID_BearLinghu_Unlock = 103;
    /// <summary>
    /// 买武器礼包(131)时解锁并换上的角色
    /// </summary>
    public const int ItemID_RiderLinghu_Unlock = 104;
    /// <summary>
    /// 秘密武器
    /// </summary>
    public const int ItemID_Secret_RoLeJin = 1104;

    private const string CFG_NAME = "itemConfig";
    private const string KEY_COUNT = "item_count_";
    private const string KEY_LEVEL = "item_level_";

    private static ItemManager _instance;

    private Dictionary<int, Item> mItems = new Dictionary<int, Item>();

    public static ItemManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ItemManager();
                _instance.LoadCfg();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 读道具配置表。已有的道具只更新静态数据，数量和等级不变
    /// </summary>
    private void LoadCfg()
    {
        List<Item> list = new List<Item>();
        FileUtil.loadConfig<List<Item>>(CFG_NAME, ref list, OnCfgUpdateResult, false);
        if (list == null || list.Count == 0)
        {
            Debug.LogError("加载道具配置文件出错");
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            Item cfg = list[i];
            Item item;
            if (mItems.TryGetValue(cfg.itemId, out item))
            {
                item.name = cfg.name;
                item.tag = cfg.tag;
                item.spriteName = cfg.spriteName;
                item.price = cfg.price;
                item.description = cfg.description;
            }
            else
            {
                mItems[cfg.itemId] = LoadSaved(cfg);
            }
        }
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == CFG_NAME)
        {
            LoadCfg();
        }
    }

    /// <summary>
    /// 配置里的数量和等级是初始值，存档里有就用存档的
    /// </summary>
    private Item LoadSaved(Item item)
    {
        item.Count = PlayerUtils.GetInt(KEY_COUNT + item.itemId, item.Count);
        item.Level = PlayerUtils.GetInt(KEY_LEVEL + item.itemId, item.Level);
        return item;
    }

    private void Save(Item item)
    {
        PlayerUtils.Save(KEY_COUNT + item.itemId, item.Count);
        PlayerUtils.Save(KEY_LEVEL + item.itemId, item.Level);
    }

    /// <summary>
    /// 取道具。配置表里没有的id也会返回一个道具（没有名字和标签），不会返回null
    /// </summary>
    public Item GetItem(int itemId)
    {
        Item item;
        if (!mItems.TryGetValue(itemId, out item))
        {
            item = new Item();
            item.itemId = itemId;
            item = LoadSaved(item);
            mItems[itemId] = item;
        }
        return item;
    }

    public Item GetItem(Enum itemId)
    {
        return GetItem(Convert.ToInt32(itemId));
    }

    /// <summary>
    /// 增加道具数量，count为负时减少（不检查够不够，要检查用UseItem）
    /// </summary>
    public void AddItem(int itemId, int count = 1)
    {
        Item item = GetItem(itemId);
        if (count == 0) return;
        item.Count += count;
        Save(item);
        GameEventDispatcher.dispatcherEvent(this, new ItemCountChangeEvent(itemId, count));
    }

    public void AddItem(Enum itemId, int count = 1)
    {
        AddItem(Convert.ToInt32(itemId), count);
    }

    /// <summary>
    /// 使用道具，数量不够时不扣除，返回false
    /// </summary>
    public bool UseItem(int itemId, int count = 1)
    {
        Item item = GetItem(itemId);
        if (item.Count < count) return false;
        if (count == 0) return true;
        item.Count -= count;
        Save(item);
        GameEventDispatcher.dispatcherEvent(this, new ItemCountChangeEvent(itemId, -count));
        return true;
    }

    public bool UseItem(Enum itemId, int count = 1)
    {
        return UseItem(Convert.ToInt32(itemId), count);
    }

    /// <summary>
    /// 批量使用道具，有一个不够就都不扣
    /// </summary>
    public void UseItems(List<Item> items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (GetItem(items[i].itemId).Count < items[i].Count) return;
        }
        for (int i = 0; i < items.Count; i++)
        {
            UseItem(items[i].itemId, items[i].Count);
        }
    }

    /// <summary>
    /// 升级若干级
    /// </summary>
    public void UpgradeItem(int itemId, int levels = 1)
    {
        UpgradeItemTo(itemId, GetItem(itemId).Level + levels);
    }

    public void UpgradeItem(Enum itemId, int levels = 1)
    {
        UpgradeItem(Convert.ToInt32(itemId), levels);
    }

    /// <summary>
    /// 设为指定等级
    /// </summary>
    public void UpgradeItemTo(int itemId, int level)
    {
        Item item = GetItem(itemId);
        item.Level = level;
        Save(item);
        GameEventDispatcher.dispatcherEvent(this, new ItemUpgradeEvent(itemId, level));
    }

    public void UpgradeItemTo(Enum itemId, int level)
    {
        UpgradeItemTo(Convert.ToInt32(itemId), level);
    }

    /// <summary>
    /// 复制一个道具（带静态数据和当前等级）用于显示奖励、价格等，数量为count，不影响玩家拥有的
    /// </summary>
    public Item CloneItem(int itemId, int count)
    {
        Item item = GetItem(itemId).Clone();
        item.Count = count;
        return item;
    }

    /// <summary>
    /// 所有标签为tag的道具，按id排序
    /// </summary>
    public List<Item> getItemsByTag(string tag)
    {
        List<Item> list = new List<Item>();
        foreach (KeyValuePair<int, Item> pair in mItems)
        {
            if (pair.Value.tag == tag)
            {
                list.Add(pair.Value);
            }
        }
        list.Sort((a, b) => a.itemId.CompareTo(b.itemId));
        return list;
    }

    public Dictionary<int, Item> getItems()
    {
        return mItems;
    }
}
