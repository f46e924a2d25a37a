/*
 * Holds one flying-equipment config row: pay item ids, level bounds, and three comma-separated
 * strings for upgrade pay ids, per-level fly bonus and per-level cooldown. Init splits those
 * strings into lists, and the level getters clamp a 1-based level into those lists. The IPayData
 * region gives pay ids and ownership to the pay flow, and applies a finished unlock or upgrade
 * through the item and equipment managers. The backing Item is fetched lazily by itemId and shared
 * by the ownership and level checks.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyEquipmentData:IPayData
{
    public int itemId = 2500;

    //飞行装备解锁付费配置表ID
    public int unlockPayItemId = 20;
    //飞行装备快速升级付费配置表ID
    public int quickPayItemId = 21;

    public string gradeSpriteName = "grade_A"; //表述等级sprite
    public int maxLevel = 5;  //最大升级等级
    public int minLevel = 1;//最小值等级

    //飞行装备升级付费配置列表
    public string upgradePayConfigId = "0,0,0,0,0";
    /// <summary>
    /// Filled from upgradePayConfigId by Init; stays unset when that string is empty, as do the two
    /// lists below for their strings.
    /// </summary>
    private List<int> m_upgradePayConfigList;
    //飞行基础值
    public float flyValue = 10;
    //飞行装备每级增加值
    public string flyLevelValueAdd = "0,1,1,1,1";
    private List<float> m_flyLevelValueAddList;
    //飞行装备冷却时间
    public string flyCDTime = "5,5,5,5,5";
    private List<float> m_flyCDTimeList;

    public string smallLogo;

    public string desc;

    private Item _item;
    public Item Iitem
    {
        get
        {
            // Cached on first read, so changing itemId afterwards still returns the first Item
            // fetched.
            if (_item == null)
            {
                _item = ItemManager.instance.GetItem(itemId);
            }
            return _item;
        }
    }

    /// <summary>
    /// Run once after the public fields are filled and before any ByLevel getter that reads the
    /// parsed lists; every comma-separated token must parse as a number.
    /// </summary>
    public void Init()
    {
        int cfgLen = 0;
        string[] cfgArr;
        int cfg = 0;
        if (!string.IsNullOrEmpty(upgradePayConfigId))
        {
            m_upgradePayConfigList = new List<int>();

            cfgArr = upgradePayConfigId.Split(new char[] { ',' });
            cfgLen = cfgArr.Length;
            cfg = 0;
            for (; cfg < cfgLen; cfg++)
            {
                m_upgradePayConfigList.Add(int.Parse(cfgArr[cfg]));
            }
        }
        if (!string.IsNullOrEmpty(flyLevelValueAdd))
        {
            m_flyLevelValueAddList = new List<float>();

            cfgArr = flyLevelValueAdd.Split(new char[] { ',' });
            cfgLen = cfgArr.Length;
            cfg = 0;
            for (; cfg < cfgLen; cfg++)
            {
                m_flyLevelValueAddList.Add(float.Parse(cfgArr[cfg]));
            }
        }
        if (!string.IsNullOrEmpty(flyCDTime))
        {
            m_flyCDTimeList = new List<float>();

            cfgArr = flyCDTime.Split(new char[] { ',' });
            cfgLen = cfgArr.Length;
            cfg = 0;
            for (; cfg < cfgLen; cfg++)
            {
                m_flyCDTimeList.Add(float.Parse(cfgArr[cfg]));
            }
        }
    }

    #region IPayData
    /// <summary>
    /// 处理购买(升级)飞行器成功 （包括解锁 升级 快速升级）
    /// </summary>
    /// <param name="reason">支付原因，根据该参数，确定该信息是解锁还是升级</param>
    /// <param name="toLevel">升级时，升级后的等级</param>
    public void dealSuccess(DealReason reason, int toLevel)
    {
        switch (reason)
        {
            case DealReason.DEALREASON_UNLOCK:
                {
                    // Cleared before CurFlyEquipment is set so that the setter also records this
                    // craft as the backup owner.
                    FlyEquipmentManager.instance.is_OnTrial = false;
                    FlyEquipmentManager.instance.CurFlyEquipment = Iitem.itemId;
                    UIManager.instance.showAlertTip("恭喜您解锁 " + Iitem.name);
                    // Passes 1 - Count, which is 1 when none is held and 0 when one is, aiming the
                    // count at exactly one.
                    ItemManager.instance.AddItem(itemId, 1 - Iitem.Count);
                    ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    break;
                }
            case DealReason.DEALREASON_UPGRADE:
                {
                    ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    break;
                }
            case DealReason.DEALREASON_QUICK_UPGRADE:
                {
                    ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    break;
                }
        }
    }

    /// <summary>
    /// 根据等级获取升级付费项ID
    /// </summary>
    /// <param name="level">当前等级</param>
    /// <returns></returns>
    public int getUpgradePayConfigIDByLevel(int level)
    {
        // Reads the raw string rather than the parsed list.
        if (!string.IsNullOrEmpty(upgradePayConfigId))
        {
            string[] arr = upgradePayConfigId.Split(new char[] { ',' });
            // Capped at Length - 1 and then read 1-based: with five entries, level 7 caps to 4 and
            // reads index 3, while level must be at least 1.
            level = Mathf.Min(level, arr.Length - 1);

            int _id;
            if (int.TryParse(arr[level - 1], out _id))
            {
                return _id;
            }
        }
       
        return 0;
    }

    /// <summary>
    /// 获取当前武器可升的最大级别
    /// </summary>
    /// <returns></returns>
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
        return quickPayItemId;           
    }

    public int getPayConfigIDUnlock()
    {
        return unlockPayItemId;
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        // Capped at the list count and read 1-based, so level 1 reads the first entry and any
        // level past the end reads the last.
        level = Mathf.Min(level,m_upgradePayConfigList.Count);
        return m_upgradePayConfigList[level - 1];
    }

    public bool isGet()
    {
        // Owned means at least one of the item is held.
        return Iitem.Count > 0;
    }
    #endregion

    public float GetFlyAddValueByLevel(int _level)
    { 
      // With the default "0,1,1,1,1", level 3 reads index 2 and gets 1, and level 9 caps to 5 and
      // also gets 1.
      _level = Mathf.Min(_level,m_flyLevelValueAddList.Count);
      return m_flyLevelValueAddList[_level - 1];
    }

    public float GetFlyTimeValueByLevel(int _level)
    {
        // Adds only the single entry for that level, not a running sum: with flyValue 10 and the
        // default adds, level 3 gives 11.
        return flyValue + GetFlyAddValueByLevel(_level);
    }

    public float GetFlyCDTimeByLevel(int _level)
    { 
        _level = Mathf.Min(_level,m_flyCDTimeList.Count);
        return m_flyCDTimeList[_level - 1];
    }

    public bool IsMaxLevel()
    {
        // A stored level above maxLevel also counts as max.
        return Iitem.Level >= maxLevel;
    }
}
