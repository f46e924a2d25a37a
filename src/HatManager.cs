using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazily created singleton for hats (item ids from 400), the same pattern as BackpackManager. The
/// worn hat is saved in PlayerUtils; -1 means none.
/// </summary>
public class HatManager
{
	#region 初始化
	private const string c_fileNameHat = "HatAttrs";
    private static HatManager s_instance;
    public static HatManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new HatManager();
                s_instance.init();
            }
            return s_instance;
        }
    }
    #endregion

    #region dataDefinition
    /// <summary>
    /// Persisted through PlayerUtils; -1 means no hat is worn.
    /// </summary>
    private int m_curHatItemID
    {
		get {return PlayerUtils.GetInt("cur_hat_itemID", -1);}
		set {PlayerUtils.Save("cur_hat_itemID", value);}
    }

    public int getCurHatItemID()
    {
        return m_curHatItemID;
    }

    public void setCurHatItemID(int itemID)
    {
        m_curHatItemID = itemID;
    }

    public int getHatCount()
    {
        return m_dictHat.Count;
    }
    #endregion

    private void init()
    {
        LoadConfig();
    }

    private void LoadConfig()
    {	
        // Cleared first so a reload replaces every entry. A duplicate index makes Add throw.
        m_dictHat.Clear();
	    List<HatConfig> configList = new List<HatConfig>();

		FileUtil.loadConfig<List<HatConfig>>(c_fileNameHat, ref configList, OnCfgUpdateResult, false);
		foreach (HatConfig temp_item in configList)
	    {	
			temp_item.init();          
			m_dictHat.Add(temp_item.index,temp_item);
	    }
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName.Equals(c_fileNameHat))
        {
            LoadConfig();
        }
    }

    #region functionDefinition
    /// <summary>
    /// Returns null for an unknown index.
    /// </summary>
    public HatConfig getHatConfigByIndex(int index)
    {
        if (m_dictHat.ContainsKey(index))
        {
            return m_dictHat[index];
        }
        return null;
    }

    public HatConfig getHatConfigByItemID(int itemID)
    {
        foreach (KeyValuePair<int, HatConfig> item in m_dictHat)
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
    /// True when some unowned hat can be unlocked now. For each entry, fragments are checked
    /// first, then a real-money price skips the entry, then coin and diamond are checked. An entry
    /// with no price of any kind counts as available.
    /// </summary>
    public bool isBuyVailable()
    {
        foreach (KeyValuePair<int, HatConfig> item in m_dictHat)
        {
            PayConfigItem priceConfig = PayConfigManager.getPayConfig(item.Value.unlockPayConfigID);
            if (item.Value.Iitem.Count > 0)
            {
                continue;
            }
            if (priceConfig.buyInFragmentId != -1)
            {
                Item fragmentItem = ItemManager.instance.GetItem(priceConfig.buyInFragmentId);
                if (fragmentItem.Count >= priceConfig.priceInFragment)
                {
                    return true;
                }
            }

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

    /// <summary>
    /// A hat row is a backpack row, so the same price checks answer (false at or above maxLevel).
    /// </summary>
    public bool isUpgradeVailable(HatConfig bc)
    {
        return BackpackManager.instance.isUpgradeVailable(bc);
    }

    public TypeItemState getItemState()
    {
        if (getCurHatItemID() == -1)
        {
            return TypeItemState.NONE;
        }
        // The saved id must match a config, or bc is null here.
        HatConfig bc = getHatConfigByItemID(getCurHatItemID());
        if (bc.Iitem.Level < bc.getMaxLevel())
        {
            return TypeItemState.UPGRADE;
        }
        else
        {
            return TypeItemState.MAXLEVEL;
        }
    }

    /// <summary>
    /// Returns the item ids of hats whose count is zero, in dictionary enumeration order.
    /// </summary>
    public List<int> getNotBuyList()
    {
        List<int> ret = new List<int>();
        foreach(KeyValuePair<int, HatConfig> item in m_dictHat)
        {
            if (!item.Value.isGet()) ret.Add(item.Value.itemID);
        }
        return ret;
    }
    #endregion

    private Dictionary<int, HatConfig> m_dictHat = new Dictionary<int, HatConfig>();
}
