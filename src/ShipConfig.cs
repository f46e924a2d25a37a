/*
 * Holds one ship's configuration, with most per-level stats stored as comma-separated strings and
 * read by level index. Getters without a level argument use the owning item's current level minus
 * one, so level 1 reads the first entry, while the ByLevel variants take the zero-based index
 * directly. The item is fetched from ItemManager by itemID on first use and cached, and
 * dealSuccess applies a completed purchase to that item through ItemManager.
 */
using UnityEngine;
using System;

public class ShipConfig : IPayData
{
    public int itemID;  //物品ID
    public int index;   //船屈的位置
    public string propertyInfo;  //属性数组
    public int unlockPayID;   //解锁配置ID
    public int QuickUpgradeID;  //快速升级ID 金币
    public string UpgradePayID;    //升级配置ID
    public int maxLevel;   //最大等级
    public int minLevel;   //最小等级
    public string probabilityBase;      //概率基数
    public string bulletSpeeds;        //炮弹速度
    public string bulletNumbers;       //炮弹数量
    public string bulletAngles;	       //炮弹分散角度
    public string bulletCoins;         //炮弹上涨金币
    public string bulletType;          //炮弹类型
    public string bulletEffect;        //炮弹效果
    public string bulletInterval;

    private Item _item;
    public float getBulletInterval()
    {
        return getFloatfromString(bulletInterval, Iitem.Level - 1);
    }

    public float getBulletIntervalByLevel(int level)
    {
        return getFloatfromString(bulletInterval, level);
    }

    public int getBulletNumber()
    {
        return getIntFromString(bulletNumbers, Iitem.Level - 1);
    }

    public int getBullectNumberByLevel(int level)
    {

        return getIntFromString(bulletNumbers, level);
    }

    public int getBulletAngles()
    {
        return getIntFromString(bulletAngles, Iitem.Level - 1);
    }

    public int getBulletAnglesByLevel(int level)
    {

        return getIntFromString(bulletAngles, level);
    }

    public int getBulletCoin()
    {
        return getIntFromString(bulletCoins, Iitem.Level - 1);
    }

    public int getBullectCoinByLevel(int level)
    {

        return getIntFromString(bulletCoins, level);
    }
    public int getBulletType()
    {
        return getIntFromString(bulletType, Iitem.Level - 1);
    }

    public int getBullectTypeByLevel(int level)
    {

        return getIntFromString(bulletType, level);
    }

    public int getBulletEffect()
    {
        return getIntFromString(bulletEffect, Iitem.Level - 1);
    }

    public int getBulletEffectByLevel(int level)
    {

        return getIntFromString(bulletEffect, level);
    }

    /// <summary>
    /// Splits the list on commas and parses the entry at the zero-based level, e.g. "5,8,12" with
    /// level 1 gives 8; a null, empty or unparsable entry gives 0, and level must lie inside the
    /// list or the indexing throws.
    /// </summary>
    public int getIntFromString(string st, int level)
    {
        if (!string.IsNullOrEmpty(st))
        {
            string[] ss = st.Split(',');
            int temp;
            if (int.TryParse(ss[level], out temp))
                return temp;
        }
        return 0;
    }

    /// <summary>
    /// Same lookup as getIntFromString but parses a float, returning 0 for missing or unparsable
    /// entries.
    /// </summary>
    public float getFloatfromString(string st, int level)
    {
        if (!string.IsNullOrEmpty(st))
        {
            string[] ss = st.Split(',');
            float temp;
            if (float.TryParse(ss[level], out temp))
                return temp;
        }
        return 0;
    }


    public int getBulletSpeedsByLevel(int level)
    {
        return getIntFromString(bulletSpeeds, level);
    }
    public int getBulletSpeeds()
    {
        return getBulletSpeedsByLevel(Iitem.Level - 1);
    }


    public void init()
    {
    }

    /// <summary>
    /// propertyInfo is one flat list holding maxLevel entries per property, so entry
    /// index*maxLevel+level is read; with maxLevel 5, index 2 and level 1 that is entry 11.
    /// </summary>
    public int getPropertyInfoByLevel(int level, int index)
    {
        if (!string.IsNullOrEmpty(propertyInfo))
        {
            string[] ss = propertyInfo.Split(',');
            int temp;
            if (int.TryParse(ss[level + index * maxLevel], out temp))
                return temp;
        }

        return 0;
    }

    public Item Iitem
    {
        get
        {
            // Looked up once and reused; a null result from GetItem is not cached, so the lookup
            // repeats on the next access.
            if (_item == null)
            {
                _item = ItemManager.instance.GetItem(itemID);
            }

            return _item;
        }
    }

    public void dealSuccess(DealReason reason, int toLevel)
    {

        switch (reason)
        {
            // Coin purchases first set the item's count to exactly one by adding 1 minus the
            // current count, then raise its level.
            case DealReason.COIN:
                ItemManager.instance.AddItem(itemID, 1 - Iitem.Count);
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);
                break;
            // Gem and money purchases only change the level and leave the count unchanged.
            case DealReason.GEM:
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);
                break;
            case DealReason.MONEY:
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);
                break;
            default:
                Debug.LogError("支付失败");
                break;
        }
    }

    public int getMaxLevel()
    {
        return maxLevel;
    }

    public int getMinLevel()
    {
        return minLevel;
    }


    public int getPayConfigIDQuickUpgrade()
    {
        return QuickUpgradeID;
    }

    public int getPayConfigIDUnlock()
    {
        return unlockPayID;
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        if (!string.IsNullOrEmpty(UpgradePayID))
        {
            string[] ss = UpgradePayID.Split(',');
            int temp;
            // Levels past the end of the list are clamped to the last entry, e.g. "101,102" with
            // level 5 reads 102; a null, empty or unparsable list gives -1.
            if (int.TryParse(ss[Mathf.Min(ss.Length - 1, level)], out temp))
                return temp;
        }

        return -1;
    }

    public bool isGet()
    {
        // Item 1300 counts as owned whatever its count; any other ship needs a count above zero.
        return itemID==1300 || Iitem.Count > 0;
    }
}
