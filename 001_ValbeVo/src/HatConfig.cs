using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One hat row, keyed by index in HatManager. Unlock and quick upgrade prices are single
/// pay config ids, and upgrade prices are a comma-separated list indexed by level.
/// </summary>
public class HatConfig : IPayData
{
    public const string c_tag = "hat";
	public int index;
	public int itemID;
	public int unlockPayConfigID;
	public string upgradePayConfigID;
	public bool off;
	public int skillID;
	public int quickUpgradePayConfigId;
	public string gradeSprite;
	public int minLevel = 1;
	public int maxLevel = 5;

	/// <summary>
	/// Level is clamped to the last entry: with "11,12,13", level 1 gives 12 and level 5 gives 13.
	/// An empty list or an unparsable entry gives 0, and a negative level throws.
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
    /// Looked up once and then cached for the life of this config object.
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
                    // The delta 1 - Count brings the count to exactly one: a count of 0 gets +1
                    // and a count of 1 gets +0.
                    ItemManager.instance.AddItem(this.itemID, 1 - this.Iitem.Count);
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

    public bool isGet()
    {
        return this.Iitem.Count > 0;
    }
}
