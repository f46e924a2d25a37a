/*
 * Holds one equipment entry's configuration, loaded with comma-separated string fields that init
 * turns into integer lists through resolve. It answers per-level pay-config and property lookups
 * by indexing into those strings. The Iitem property fetches the matching inventory item from
 * ItemManager on first use and caches it; isGet reads that item and dealSuccess changes it after a
 * deal completes. init must run before dealSuccess handles IMPROVE, because that branch reads
 * upgradeCounts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentConfig : IPayData
{
	public const string c_tag = "equipment";
	public int equipmentID;
	public string gradeSprite = "grade_A";
	public int skillInfoID;
	public int unlockPayConfigId;
	public int quickUpgradePayConfigId;
	public string exclusiveStr = "";
	public List<int> exclusive;
	public string levelInfoIdsStr = "";
	public List<int> levelInfoIds;
	/// <summary>
	/// Parsed into upgradeCounts by init, and dealSuccess indexes that list by item level minus
	/// one. The default gives levels 1 to 5 thresholds of 1 to 5 improvements.
	/// </summary>
	public string strUpgradeCount = "1,2,3,4,5";
	public List<int> upgradeCounts;
	public string upgradePayConfigID;
	public string propertyInfo;
	public string smallLogo = "";
	public int maxLevel = 5;
	public int minLevel = 1;
	public int index;
	public bool off;
	private Item _item;

	public int itemID
	{
		get
		{
			return this.equipmentID;
		}
	}

	/// <summary>
	/// Takes the level-th comma-separated entry and clamps to the last entry when level runs past
	/// the end, so "10,11,12" with level 5 gives 12. Returns 0 when the string is empty or the
	/// chosen entry does not parse.
	/// </summary>
	public int getUpgradePayConfigID(int level)
	{
		if (!string.IsNullOrEmpty(this.upgradePayConfigID))
		{
			string[] array = this.upgradePayConfigID.Split(new char[]
			{
				','
			});
			int result;
			if (int.TryParse(array[Mathf.Min(level, array.Length - 1)], out result))
			{
				return result;
			}
		}
		return 0;
	}

	/// <summary>
	/// propertyInfo is a flat table holding maxLevel values per property, read at entry level +
	/// index * maxLevel. With maxLevel 5, level 2 of property 1 reads entry 7. Returns 0 for an
	/// empty string or an unparsable entry.
	/// </summary>
	public int getPropertyInfo(int level, int index)
	{
		if (!string.IsNullOrEmpty(this.propertyInfo))
		{
			string[] array = this.propertyInfo.Split(new char[]
			{
				','
			});
			int result;
			if (int.TryParse(array[level + index * this.maxLevel], out result))
			{
				return result;
			}
		}
		return 0;
	}

	public void init()
	{
		if (!EquipmentConfig.resolve(ref this.exclusiveStr, out this.exclusive))
		{
			Debug.LogError("解析装备失败");
		}
		if (!EquipmentConfig.resolve(ref this.levelInfoIdsStr, out this.levelInfoIds))
		{
			Debug.LogError("解析装备等级失败");
		}
		if (!EquipmentConfig.resolve(ref this.strUpgradeCount, out this.upgradeCounts))
		{
			Debug.LogError("解析装备第二等级失败");
		}
	}

	/// <summary>
	/// A null or empty string yields an empty list and true. Parsing stops at the first entry that
	/// is not an integer and returns false, leaving lt with only the earlier entries, so "3,x,5"
	/// gives [3] and false.
	/// </summary>
	public static bool resolve(ref string st, out List<int> lt)
	{
		lt = new List<int>();
		if (!string.IsNullOrEmpty(st))
		{
			string[] array = st.Split(new char[]
			{
				','
			});
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				int item;
				if (int.TryParse(array[i], out item))
				{
					lt.Add(item);
				}
				else
				{
					return false;
				}
			}
		}
		return true;
	}

	public Item Iitem
	{
		get
		{
			if (this._item == null)
			{
				this._item = ItemManager.instance.GetItem(this.equipmentID);
			}
			return this._item;
		}
	}

	public void dealSuccess(DealReason reason, int toLevel)
	{
		switch (reason)
		{
		case DealReason.BUY:
			// Adding 1 - Count leaves the count at exactly one, whatever it was before.
			ItemManager.instance.AddItem(this.equipmentID, 1 - this.Iitem.Count);
			ItemManager.instance.UpgradeItemTo(this.equipmentID, toLevel);
			UIManager.instance.showAlertTip("恭喜您解锁 " + this.Iitem.name);
			break;
		case DealReason.IMPROVE:
		{
			// IMPROVE counts deals at the current level. While the stored count is below this
			// level's threshold, it raises the count and reapplies the same level; once the
			// threshold is reached it moves to toLevel. With threshold 3 and a stored count
			// starting at 1, two deals stay at the level and the third upgrades.
			int equipmentUpgradeCount = EquipmentManage.instance.getEquipmentUpgradeCount(this.equipmentID);
			if (equipmentUpgradeCount < this.upgradeCounts[this.Iitem.Level - 1])
			{
				EquipmentManage.instance.setEquipmentUpgardeCount(this.equipmentID, equipmentUpgradeCount + 1);
				ItemManager.instance.UpgradeItemTo(this.equipmentID, this.Iitem.Level);
			}
			else
			{
				ItemManager.instance.UpgradeItemTo(this.equipmentID, toLevel);
			}
			break;
		}
		case DealReason.REFINE:
			ItemManager.instance.UpgradeItemTo(this.equipmentID, toLevel);
			break;
		}
	}

	public int getPayConfigIDUnlock()
	{
		return this.unlockPayConfigId;
	}

	public int getPayConfigIDUpgradeByLevel(int level)
	{
		return this.getUpgradePayConfigID(level);
	}

	public int getPayConfigIDQuickUpgrade()
	{
		return this.quickUpgradePayConfigId;
	}

	public int getMaxLevel()
	{
		return this.maxLevel;
	}

	public int getMinLevel()
	{
		return this.minLevel;
	}

	public bool isGet()
	{
		return this.Iitem.Count > 0;
	}
}
