/*
 * Holds one role's configuration, read from comma- and bar-separated strings, together with its
 * pay and trial state. Init turns those strings into lists and strength entries. The level getters
 * index the per-level strings and clamp to maxLevel once the role's item is at its top level. The
 * IPayData members return pay config IDs for unlocking and upgrading, and dealSuccess applies a
 * finished deal by changing item counts and levels and firing RoleManager events. Trial state is
 * kept in PlayerUtils under keys built from roleId.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using ValbeVo.FF;
[System.Serializable]
//實體類
public class RoleAttr : System.IComparable, IPayData
{
    public int ID;

    public SkillV2 getSkill()
    {
        return SkillConfigManager.getSkill(m_SkillId);
    }
    public int roleId = 100;
    public int unlockPayConfigId = 0;
    public int quickUpgradePayConfigId = 0;

    //等級相關
    public int minLevel = 1;
    public int maxLevel = 5;

    public int isDefaultRole = 0;
    public string gradeSpriteName = "";
    public string smallLogo = "";
    public string bloods = "1,2,3,4,5";
    public string upgradePayConfigIDs;
    public string additionId = "";

    public int getAdditionID(bool nextLevel=false)
    {
        // nextLevel adds one to the item's current level; for example, level 2 asks for the third
        // entry.
        return getAdditionIDByLevel(Iitem.Level + (nextLevel ? 1 : 0));
    }
    public int getAdditionIDByLevel(int level)
    {
        // The argument is replaced by maxLevel only when the item is already at or past maxLevel.
        // Otherwise it is used as given, as a 1-based index into additionId.
        if (Iitem.Level >= maxLevel) level = maxLevel;
        if (!String.IsNullOrEmpty(additionId))
        {
            return FFGameHelper.StringToInts(additionId, ',')[level - 1];
        }
        return 0;
    }
    public int getFullLevelAddition()
    {
        if (!String.IsNullOrEmpty(additionId))
        {
            return FFGameHelper.StringToInts(additionId, ',')[maxLevel - 1];
        }
        return 0;
    }
   
    public int showIndex;
    public int m_SkillId = 0;
    public string strengthIds_str = "1,2,3,4,5|1,2,3,4,5|1,2,3,4,5";
    public string strengthPayCounts_str = "1,1,1,1|2,2,2,2|3,3,3,3";
    public List<RoleStrengthAttr> StrengthAtts;

    public int[] StrengthLevels
    {
        get
        {
            // This is read from RoleManager by itemID (roleId) on every access and is not cached
            // here.
            return RoleManager.instance.getStrengthLevels(itemID);
        }

    }
    public int[] getStrengthIdsByLevel(int[] levels)
    {
        int[] ids = new int[levels.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            // Levels are 1-based, one per strength entry, in the same order as StrengthAtts; level
            // 1 picks additionIds[0].
            ids[i] = StrengthAtts[i].additionIds[levels[i] - 1];
          
        }
        return ids;
    }
    public int[] getStrengthPayCountsByLevel(int[] levels)
    {
        int[] counts = new int[levels.Length];
        for (int i = 0; i < levels.Length; i++)
        {
            int[] costs = StrengthAtts[i].strengthPayIds;

            // A level past the last cost is marked -1, meaning that strength has no further price.
            // With the default block "1,1,1,1", level 4 gives 1 and level 5 gives -1.
            if (levels[i] - 1 >= costs.Length)
            {
                counts[i] = -1;
            }
            else
            {
                counts[i] = costs[levels[i] - 1];
            }
        }
        return counts;

    }

    public float quickStrengthPayConfigId = 0;

   
   //属性升级表
    public int roleType;
    public List<int> propertyInfos;
    public int getPropertyInfoIDByLevel(int level, int index)
    {
        // propertyInfos is a flat list made of blocks of maxLevel entries, one block per index.
        // With maxLevel 5, index 1 and level 2 read entry 7; level is not shifted down by one.
        return propertyInfos[level + index*maxLevel];
    }



    public string fightValue = "10,11,12,13,14";



    public int allStar = 1;

    //默认生成
    public string levelInfoIdsStr = "";
    public List<int> levelInfoIds = new List<int>();
    public string propertyInfosStr = "";
    public string skillInfoIdsStr = "";
    public List<int> skillInfoIds = new List<int>();
    public int getBlood(bool nextLevel = false)
    {
        return getBlood(Iitem.Level + (nextLevel ? 1 : 0));
    }
    public int getBlood(int level)
    {
        return getIntFromString(bloods, level);
    }
    public int getFullLevelBlood()
    {
        return getBlood(maxLevel);
    }
    public int getUpgradePayConfigID(int level)
    {
        return getIntFromString(upgradePayConfigIDs, level);
    }

    private int getIntFromString(string st, int level)
    {
        // As with additions, the level is capped only once the item is at maxLevel.
        if (Iitem.Level >= maxLevel) level = maxLevel;
        if (!String.IsNullOrEmpty(st))
        {
            string[] ids = st.Split(',');
            int id;
            // The index is clamped to the last entry, so a level past the list reads its final
            // value: bloods "1,2,3,4,5" gives 3 for level 3 and 5 for level 9. An empty string, or
            // an entry that does not parse as an integer, yields 0.
            if (int.TryParse(ids[Mathf.Min(ids.Length - 1, level - 1)], out id))
            {
                return id;
            }
        }
        return 0;
    }

    //皮肤
    public int SelectedSkin
    {
        get
        {
            // No skin choice is stored: the getter always returns 0 and the setter ignores the
            // value.
            return 0;
        }
        set
        {
            
        }
    }

    public int UnlockPayItemId_withDiscount = 0;

    public void Init()
    {
        // A default role that the player does not yet own receives one copy of its item.
        if (isDefaultRole == 1 && Iitem.Count < 1)
        {
            ItemManager.instance.AddItem(Iitem.itemId, 1);
        }

        // Each Init call appends to the lists, so calling it twice duplicates entries. Tokens that
        // fail to parse are logged and skipped.
        if (!String.IsNullOrEmpty(levelInfoIdsStr))
        {
            string[] lvids = levelInfoIdsStr.Split(',');
            int ii, ll = lvids.Length;
            for (ii = 0; ii < ll; ii++)
            {
                int lvid;
                if (int.TryParse(lvids[ii], out lvid))
                {
                    levelInfoIds.Add(lvid);
                }
                else
                {
                    Debug.LogError("解析人物等级信息出错");
                }
            }
        }


        if (!string.IsNullOrEmpty(skillInfoIdsStr))
        {
            string[] skids = skillInfoIdsStr.Split(',');
            int ii, ll = skids.Length;
            for (ii = 0; ii < ll; ii++)
            {
                int skid;
                if (int.TryParse(skids[ii], out skid))
                {
                    skillInfoIds.Add(skid);
                }
                else
                {
                    Debug.LogError("解析技能信息出错");
                }
            }
        }

        if (!String.IsNullOrEmpty(propertyInfosStr))
        {
            string[] progids = propertyInfosStr.Split(',');
            int ii, ll = progids.Length;
            for (ii = 0; ii < ll; ii++)
            {
                int proid;
                if (int.TryParse(progids[ii], out proid))
                {
                    propertyInfos.Add(proid);
                }
                else
                {
                    Debug.LogError("解析技能信息出错");
                }
            }
        }
        // Blocks are paired by position: block i of strengthIds_str goes with block i of
        // strengthPayCounts_str, so the pay string needs at least as many blocks. The defaults
        // build three strength entries.
        string[] cID = FFGameHelper.StringToStrings(strengthIds_str, '|');
        string[] sPC = FFGameHelper.StringToStrings(strengthPayCounts_str, '|');
            for (int i = 0; i < cID.Length; i++) {
                StrengthAtts.Add(new RoleStrengthAttr(FFGameHelper.StringToInts(cID[i], ','), FFGameHelper.StringToInts(sPC[i], ',')));
            }
        


    }
    #region 实现 IComparable 排
    public int CompareTo(object obj)
    {
         if (obj.GetType() == typeof(RoleAttr))
            {
                RoleAttr ra = (RoleAttr)obj;

                // Roles sort by ascending showIndex. Against any object that is not exactly a
                // RoleAttr, this one sorts first.
                return this.showIndex - ra.showIndex;
                
            }
         else
         {
             return -1;
         }
    }
    #endregion

    public DateTime TryLimitTime
    {
        set
        {
            // Setting a trial deadline on a role the player does not own sets isTryEnd to 0, which
            // makes getPayConfigIDUnlock return the discounted config.
            if (!isGet())
                isTryEnd = 0;
            PlayerUtils.Save("try_role" + roleId, value.ToString("MM/dd/yyyy HH:mm:ss"));
        }

        get
        {
            string key = "try_role" + roleId;
            // With no saved value, the deadline defaults to one day ago, so isInTryTime is false
            // and leftTryTime is negative.
            DateTime dateTime = System.DateTime.Now;
            dateTime = dateTime.AddDays(-1);
            return System.DateTime.Parse(PlayerUtils.GetString(key, dateTime.ToString("MM/dd/yyyy HH:mm:ss")));
        }

    }

    public bool isInTryTime()
    {
        return System.DateTime.Now < TryLimitTime;
    }

    public int isTryEnd
    {
        get
        {
            // This defaults to 1 when nothing is saved. The TryLimitTime setter can set it to 0,
            // and a buy in dealSuccess sets it back to 1.
            return PlayerUtils.GetInt("try" + roleId, 1);
        }
        set
        {
            PlayerUtils.Save("try" + roleId, value);
        }
    }

    /// <summary>
    /// Seconds until the trial deadline, truncated; the value is negative once the deadline has
    /// passed.
    /// </summary>
    public int leftTryTime { get { return (int)(TryLimitTime - DateTime.Now).TotalSeconds; } }

    #region IPayData的实现
    public int itemID { get { return roleId; } }

    private Item _item;

    public Item Iitem
    {
        get
        {
            if (_item == null)
            {

                // The item is looked up by ID, not by roleId, and is cached after the first
                // non-null result.
                _item = ItemManager.instance.GetItem(this.ID);
            }
            return _item;
        }
    }

    public void dealSuccess(DealReason reason, int toLevel)
    {
        

        switch (reason)
        {
            case DealReason.buy:
                if (isTryEnd == 0)
                {
                    isTryEnd = 1;
                }
                // Adding 1 minus the current count leaves the player with exactly one copy: with 0
                // owned it adds 1, and with 1 owned it adds 0.
                ItemManager.instance.AddItem(Iitem.itemId, 1 - (this.Iitem.Count));
                // The level never drops: buying at toLevel 2 a role already at level 3 keeps level
                // 3.
                ItemManager.instance.UpgradeItemTo(Iitem.itemId, Mathf.Max(toLevel, Iitem.Level));
                UIManager.instance.showAlertTip("恭喜您解锁 " + Iitem.name);
                RoleManager.instance.OnRoleUnlockEvent.Invoke();
                //解锁机器狗需要一次性把动画模块解锁。
                if (roleId == (int)ItemID.Role_5) {
                    Item anime = ItemManager.instance.GetItem((int)ItemID.RunItem_Anime);
                    ItemManager.instance.AddItem(anime.itemId,1-anime.Count);
                }
                break;
            case DealReason.upgrade:

                ItemManager.instance.UpgradeItemTo(roleId, toLevel);
                RoleManager.instance.OnRoleUpgradeEvent.Invoke();
                // The role item is upgraded by roleId, and its skill item is set one level lower;
                // for example, toLevel 4 puts the skill at level 3.
                ItemManager.instance.UpgradeItemTo(RoleManager.instance.getRoleAttrsByItemID(roleId).getSkill().Iitem.itemId, toLevel - 1);
                break;

            case DealReason.quickUpgrade:

                ItemManager.instance.UpgradeItemTo(roleId, toLevel);
                RoleManager.instance.OnRoleUpgradeEvent.Invoke();
                // This matches a normal upgrade, but also raises the quick-upgrade event after the
                // normal upgrade event.
                RoleManager.instance.OnRoleQuikUpgradeEvent.Invoke();
                ItemManager.instance.UpgradeItemTo(RoleManager.instance.getRoleAttrsByItemID(roleId).getSkill().Iitem.itemId, toLevel - 1);


                break;



        }
    }

    public int getPayConfigIDUnlock()
    {
        if (isTryEnd == 0)
            return UnlockPayItemId_withDiscount;
        return unlockPayConfigId;
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return getUpgradePayConfigID(level);
    }

    public int getPayConfigIDQuickUpgrade()
    {
        return quickUpgradePayConfigId;
    }

    public int getMaxLevel()
    {
        return maxLevel;
    }

    public bool isMaxLevel()
    {
        return Iitem.Level >= maxLevel;
    }

    public int getMinLevel()
    {
        return minLevel;
    }

    public bool isGet()
    {
        return Iitem.Count > 0;
    }

    #endregion


}
