/*
 * Holds backpack entries loaded from the "BackpackAttrs" config and answers questions about them:
 * lookup by index or item id, whether one can be bought or upgraded with what the player holds,
 * and which are not yet owned. BackpackConfig ties an entry to its inventory item and pay config
 * ids, and applies unlock or upgrade results to that item through ItemManager. BackpackManager is
 * a lazily created singleton that loads the config on first access and reloads it on update. It
 * also saves the chosen backpack's item id through PlayerUtils, with -1 meaning none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One backpack entry from config, keyed by index in BackpackManager.
/// </summary>
public class BackpackConfig : IPayData
{
    public const string c_tag = "backpack";
	public int index;
	public int itemID;
	public int unlockPayConfigID;
	/// <summary>
	/// Comma-separated pay config ids, one per upgrade step; read by getUpgradePayConfigIDByLevel.
	/// </summary>
	public string upgradePayConfigID;
	public bool off;
	public int skillID;
	public int quickUpgradePayConfigId;
	public string gradeSprite;
	public int minLevel = 1;
	public int maxLevel = 5;

	/// <summary>
	/// Picks the entry at position level, clamped to the last one: with "11,12,13", level 1 gives
	/// 12 and level 5 gives 13. An empty string or an entry that does not parse gives 0. The level
	/// must be 0 or more, since a negative index throws.
	/// </summary>
	public int getUpgradePayConfigIDByLevel(int level)
	{
		if (!string.IsNullOrEmpty(upgradePayConfigID))
		{
			string[] str = upgradePayConfigID.Split(',');
			int val;
			if (int.TryParse(str[Mathf.Min(level, str.Length - 1)], out val))
			{
				return val;
			}
			
		}
		
		return 0;
	}
    public void init()
    {
    }

    /// <summary>
    /// Filled on the first read of Iitem; later reads reuse the same Item.
    /// </summary>
    private Item _item;
    public Item Iitem
    {
        get
        {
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
            case DealReason.DealReason_UnLock:
                {
                    UIManager.instance.showAlertTip("恭喜您解锁 " + this.Iitem.name);
                    // Passes 1 minus the current count, so an unowned item with count 0 receives
                    // 1.
                    ItemManager.instance.AddItem(this.itemID, 1 - this.Iitem.Count);
                    // Every unlock also sets the item to the level it was bought at.
                    ItemManager.instance.UpgradeItemTo(this.itemID, toLevel);
                    break;
                }
            case DealReason.DealReason_QuickUpgrade:
                {
                    ItemManager.instance.UpgradeItemTo(this.itemID, toLevel);
                    break;
                }
            case DealReason.DealReason_Upgrade:
                {
                    ItemManager.instance.UpgradeItemTo(this.itemID, toLevel);
                    break;
                }
        }
    }

    public int getPayConfigIDUnlock()
    {
        return unlockPayConfigID;
    }

    public int getPayConfigIDUpgradeByLevel(int level)
    {
        return getUpgradePayConfigIDByLevel(level);
    }

    public int getPayConfigIDQuickUpgrade()
    {
        return quickUpgradePayConfigId;
    }

    public int getMaxLevel()
    {
        return maxLevel;
    }

    public int getMinLevel()
    {
        return minLevel;
    }

    /// <summary>
    /// Owned means the linked item has a count above 0.
    /// </summary>
    public bool isGet()
    {
        return this.Iitem.Count > 0;
    }
}

public class BackpackManager
{
	#region 初始化
	private const string c_fileNameBackPack = "BackpackAttrs";
    private static BackpackManager s_instance;
    public static BackpackManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new BackpackManager();
                // init runs right after construction, so the config is loaded before the first
                // caller gets the instance.
                s_instance.init();
            }
            return s_instance;
        }
    }
    #endregion

    #region dataDefinition
    private int m_curBackpackItemID
    {
		// Persisted through PlayerUtils under this key; -1 is the default and means no backpack is
		// chosen.
		get {return PlayerUtils.GetInt("cur_backpack_itemID", -1);}
		set {PlayerUtils.Save("cur_backpack_itemID", value);}
    }

    public int getCurBackpackItemID()
    {
        return m_curBackpackItemID;
    }

    public void setCurBackpackItemID(int itemID)
    {
        m_curBackpackItemID = itemID;
    }

    public int getBackpackCount()
    {
        return m_dictBackPack.Count;
    }
    #endregion

    private void init()
    {
        LoadConfig();
    }

    private void LoadConfig()
    {	
        // Cleared before loading, so entries removed from the config disappear on reload;
        // Dictionary.Add throws if two entries share an index.
        m_dictBackPack.Clear();
	    List<BackpackConfig> configList = new List<BackpackConfig>();

		FileUtil.loadConfig<List<BackpackConfig>>(c_fileNameBackPack, ref configList, OnCfgUpdateResult, false);
		foreach (BackpackConfig temp_item in configList)
	    {	
			temp_item.init();          
			m_dictBackPack.Add(temp_item.index,temp_item);
	    }
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        // Only updates for this config name trigger a reload.
        if (cfgName.Equals(c_fileNameBackPack))
        {
            LoadConfig();
        }
    }

    #region functionDefinition
    public BackpackConfig getBackpackConfigByIndex(int index)
    {
        if (m_dictBackPack.ContainsKey(index))
        {
            return m_dictBackPack[index];
        }
        return null;
    }

    public BackpackConfig getBackpackConfigByItemID(int itemID)
    {
        // Linear scan; returns the first entry whose itemID matches, or null when none does.
        foreach (KeyValuePair<int, BackpackConfig> item in m_dictBackPack)
        {
            if (item.Value.itemID == itemID)
            {
                return item.Value;
            }
        }
        return null;
    }
    #endregion

    #region Helper Function

    /// <summary>
    /// True when some unowned backpack can be unlocked now. For each entry, fragments are checked
    /// first, then a real-money price skips the entry, then coin and diamond are checked. An entry
    /// with no price of any kind counts as available.
    /// </summary>
    public bool isBuyVailable()
    {
        foreach (KeyValuePair<int, BackpackConfig> item in m_dictBackPack)
        {
            PayConfigItem priceConfig = PayConfigManager.getPayConfig(item.Value.unlockPayConfigID);
            // Owned backpacks are skipped before any price check.
            if (item.Value.Iitem.Count > 0)
            {
                continue;
            }
            // Fragments are checked first, so a backpack priced in fragments counts as buyable
            // even if it also has a money price.
            if (priceConfig.buyInFragmentId != -1)
            {
                Item fragmentItem = ItemManager.instance.GetItem(priceConfig.buyInFragmentId);
                if (fragmentItem.Count >= priceConfig.priceInFragment)
                {
                    return true;
                }
            }

            // A money price skips the coin and diamond checks for this entry and moves on to the
            // next one.
            if (priceConfig.priceInMoney > 0)
            {
                continue;
            }
            if (priceConfig.priceInCoin > 0)
            {
                Item coinItem = ItemManager.instance.GetItem(ItemID.COIN);
                if (coinItem.Count >= priceConfig.priceInCoin)
                {
                    return true;
                }
            }
            if (priceConfig.priceInDiamond > 0)
            {
                Item diamondItem = ItemManager.instance.GetItem(ItemID.DIAMOND);
                if (diamondItem.Count >= priceConfig.priceInDiamond)
                {
                    return true;
                }
            }

            if (priceConfig.priceInCoin == 0 && priceConfig.priceInDiamond == 0 
                && priceConfig.priceInMoney == 0 && priceConfig.buyInFragmentId == -1) return true;
        }
        return false;
    }

    public bool isUpgradeVailable(BackpackConfig bc)
    {
        // At or above maxLevel the answer is false. The step's price comes from Level - 1, so a
        // level 1 backpack reads the first upgrade id.
        if (bc.Iitem.Level < bc.maxLevel)
        {
            PayConfigItem priceConfig = PayConfigManager.getPayConfig(bc.getUpgradePayConfigIDByLevel(bc.Iitem.Level - 1));
            if (priceConfig.buyInFragmentId != -1)
            {
                Item fragmentItem = ItemManager.instance.GetItem(priceConfig.buyInFragmentId);
                if (fragmentItem.Count >= priceConfig.priceInFragment)
                {
                    return true;
                }
            }

            // Unlike isBuyVailable, a money price ends the check with false, because only one
            // entry is being tested.
            if (priceConfig.priceInMoney > 0)
            {
            	return false;
            }
            if (priceConfig.priceInCoin > 0)
            {
                Item coinItem = ItemManager.instance.GetItem(ItemID.COIN);
                if (coinItem.Count >= priceConfig.priceInCoin)
                {
                	return true;
                }
            }
            if (priceConfig.priceInDiamond > 0)
            {
                Item diamondItem = ItemManager.instance.GetItem(ItemID.DIAMOND);
                if (diamondItem.Count >= priceConfig.priceInDiamond )
                {
                	return true;
                }
            }
            // A price config with no cost of any kind counts as available.
            if (priceConfig.priceInCoin == 0 && priceConfig.priceInDiamond == 0 
                     && priceConfig.priceInMoney == 0 && priceConfig.buyInFragmentId == -1) return true;
        }
        return false;
    }

    public void syncBackpackByItemID(int itemid)
    {
        if(itemid == -1)
        {
            // The id is stored after subtracting 500 and adding 1, so 502 becomes 3, while -1 is
            // stored as 0.
            GameDataManager.setVal(G_DataType.BackpackId, 0);
        }
        else
        {
            GameDataManager.setVal(G_DataType.BackpackId, itemid + 1 - 500);
        }
    }

    public TypeItemState getItemState()
    {
        if (getCurBackpackItemID() == -1)
        {
            return TypeItemState.NONE;
        }
        // The saved item id needs a config entry here; the state then depends on comparing the
        // item's level with maxLevel.
        BackpackConfig bc = getBackpackConfigByItemID(getCurBackpackItemID());
        if (bc.Iitem.Level < bc.getMaxLevel())
        {
            return TypeItemState.UPGRADE;
        }
        else
        {
            return TypeItemState.MAXLEVEL;
        }
    }

    public List<int> getNotBuyList()
    {
        List<int> ret = new List<int>();
        foreach(KeyValuePair<int, BackpackConfig> item in m_dictBackPack)
        {
            // The result follows the dictionary's enumeration order.
            if (!item.Value.isGet()) ret.Add(item.Value.itemID);
        }
        return ret;
    }
    #endregion

    private Dictionary<int, BackpackConfig> m_dictBackPack = new Dictionary<int, BackpackConfig>();
}
