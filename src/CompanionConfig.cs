/*
 * Holds one companion's config row and implements IPayData for buying and upgrading it. Per-level
 * values are kept as comma-separated strings and parsed on demand by level index. The linked item,
 * cached on first use, supplies the count and level from which ownership and current fighting
 * power are read.
 */
using UnityEngine;
using System;

public class CompanionConfig :IPayData{

	public int index = 0;
	public int itemID = 1;
	public int skillID = 1;
	public string fighting = "100,110,120,130,140";
	public string starNumber;
	public int maxLevel = 5;
	public int minLevel = 1;
	//这里是读取表格的属性
	public int unlockPayID = 1;
	public string upgradePayID = "1,2,3,4,5";
	public int quickPayID = 5;

    public void init()
    {

    }

	//这里是从数组内取出对应等级的值
	public int getStarNumberByLevel(int level)
	{
		if(!string.IsNullOrEmpty(starNumber)){
			// level is a zero-based index into the split list; an index past its end throws, and
			// an entry that does not parse gives 0.
			string [] starNumberArr = starNumber.Split(',');
			int number;
			if(int.TryParse(starNumberArr[level],out number))
			{
				return number;
			}
		}
		return 0;
	}

	public int getFightingByLevel(int level)
	{
		if(!string.IsNullOrEmpty(fighting)){
			string [] temp = fighting.Split(',');
			int ret;
			if(int.TryParse(temp[level],out ret))
			{
				return ret;
			}
		}
		return 0;
	}
	public int getFightingCurrent()
	{
		// Item levels start at 1 while the list is zero-based, so level 1 reads the first entry,
		// which is 100 with the default string.
		return getFightingByLevel(Iitem.Level-1);
	}
	#region IPayData 实现
	Item _item;
	public Item Iitem
	{
		get{
			if(_item == null){
				_item = ItemManager.instance.GetItem(itemID);
			}
			return _item;
		}
	}

    public void dealSuccess(DealReason reason,int toLevel)
	{

        switch (reason)
		{
            case DealReason.BuyItem:
                // The delta 1 - Count raises a count of 0 by one and leaves a count of 1 unchanged
                // before the level is set.
                ItemManager.instance.AddItem(itemID, 1 - Iitem.Count);
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);
                break;
            case DealReason.UpgradeItem:
                ItemManager.instance.UpgradeItemTo(itemID, toLevel);
				break;
            case DealReason.UpgradeItemByDiamond:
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
		return quickPayID;
	}
	public int getPayConfigIDUnlock()
	{
		return unlockPayID;
	}
	public int getPayConfigIDUpgradeByLevel(int level)
	{
		if(!string.IsNullOrEmpty(upgradePayID)){
			string [] temp = upgradePayID.Split(',');
			int ret;
			if(int.TryParse(temp[level],out ret))
			{
				return ret;
			}
		}
		return 0;
	}
	public bool isGet()
	{
		return Iitem.Count >0;
	}
	#endregion
}
