/*
 * Holds one weapon's configuration as loaded from config and derives its live stats from the owned
 * item and its feed progress. Comma-separated strings carry per-level tables, which methods split
 * on demand and index by the item level or feed level. Init must run after loading to fill the
 * level id and upgrade count lists and to grant a default weapon. As a weapon's pay data, it
 * supplies pay config ids and applies unlock, upgrade and quick-upgrade results in dealSuccess,
 * raising WeaponManager and FeedManager events.
 */
using UnityEngine;
using System.Collections.Generic;
using ValbeVo.FF;

public class Weapon : IPayData
{
    public const string c_tag = "weapon";
	public int itemId = 1100;
	public int unlockPayItemId = 20;
	public string gradeSpriteName = "grade_A";
	public int maxLevel = 5;
	public int minLevel = 1;
	public int quickPayItemId = 21;
    public string upgradePayConfigId = "";
    public int isDefaultWeapon = 0;
	public string smallLogo;
	public string WeaponForce = "1,2,3,4,5";
	public string FeedLevelForce = "1,2,3,4,5";
	public string desc;
	public int skillId;
    public int feedItemsConfigId = 0;
    public List<int> weaponLevelIds;
	public string fightValue = "10,11,12,13,14";
    public int useable;
    public string weaponLevelIdStrs = "";
    public string strUpgradeCount = "1,2,3,4,5";
    public string propertyInfosStr = "";
    public List<int> upgradeCounts;
    public bool off;

	/// <summary>
	/// Item levels start at 1, so the current level reads entry WeaponLevel - 1 and the next level
	/// reads entry WeaponLevel; with WeaponForce 1,2,3,4,5 at level 2 that gives 2 now and 3 next.
	/// A next-level entry exists only below the table's last level.
	/// </summary>
	public int getWeaponForceByLevel(bool nextLvel = false)
	{
		return FFGameHelper.StringToInts(WeaponForce, ',')[WeaponLevel + (nextLvel ? 0 : -1)];
	}
		
	/// <summary>
	/// Adds level force and feed force, passes the sum through AdditionManager, then adds
	/// WeaponManager.bulletForce for any bulletId other than -1; the id's value is not otherwise
	/// read. Example: level force 2 and feed force 3 send 5 into the adjustment.
	/// </summary>
	public float getAdditionedWeaponForce(int bulletId = -1)
	{
		float totalForceNoBullets = AdditionManager.instance.CalcWeaponForceResult(getWeaponForceByLevel() + getFeedWeaponForceByFeedLevel()); 
		float force = totalForceNoBullets;
		if (bulletId != -1)
		{
			force += WeaponManager.instance.bulletForce;
		}
		return force;
	}
		
    public float weaponExp
    {
        get
        {
            return FeedManager.getItemFeedExp(itemId);
        }
    }

    public int weaponFeedLevel
    {
        get
        {
            return FeedManager.getFeedLevel(Iitem.itemId);
        }
    }

    /// <summary>
    /// True once the feed level reaches the configured maximum; WeaponSkinSet switches to its
    /// second skin on this.
    /// </summary>
    public bool isMaxExp
    {
        get
        {
            return weaponFeedLevel >= FeedManager.getFeedConfig(feedItemsConfigId).maxFeedLevel;
        }
    }

    /// <summary>
    /// Feed levels index the table from 0, and an index past the end falls back to the last entry:
    /// with 1,2,3,4,5 at feed level 4, asking for the next level gives index 5, which returns 5.
    /// </summary>
    public int getFeedWeaponForceByFeedLevel(bool nextLevel = false)
    {
        int[] forceKeys = FFGameHelper.StringToInts(FeedLevelForce, ',');
        if (weaponFeedLevel + (nextLevel ? 1 : 0) < forceKeys.Length)
        {
            return forceKeys[weaponFeedLevel + (nextLevel ? 1 : 0)];
        }
        else
        {
            return forceKeys[forceKeys.Length - 1];
        }
    }

    public int getFeedWeaponForceByMaxFeedLevel()
    {
        int[] forceKeys = FFGameHelper.StringToInts(FeedLevelForce, ',');
        // Indexes directly at maxFeedLevel with no fallback, so the table needs maxFeedLevel + 1
        // entries.
        return forceKeys[FeedManager.getFeedConfig(feedItemsConfigId).maxFeedLevel];
    }

    public int WeaponFeedMaxLeve
    {
        get
        {
            return FeedManager.getFeedConfig(feedItemsConfigId).maxFeedLevel;
        }
    }

    /// <summary>
    /// Cache behind Iitem, filled on first access.
    /// </summary>
    Item _item = null;

    public int WeaponLevel
    {
        get
        {
            return Iitem.Level;
        }
    }

    /// <summary>
    /// Returns 0 for an empty table or an unparsable entry. The level is first capped at the entry
    /// count minus 1 and then read at level - 1, so it must be at least 1: with 10,11,12, level 1
    /// gives 10, and level 5 caps to 2 and gives 11.
    /// </summary>
    public int getUpgradePayConfigIDByLevel(int level)
    {
        if (string.IsNullOrEmpty(upgradePayConfigId)) return 0;
        string[] strConfigs = this.upgradePayConfigId.Split(',');
        int intCfg = 0;
        level = Mathf.Min(level, strConfigs.Length - 1);
        if (int.TryParse(strConfigs[level - 1], out intCfg))
        {
            return intCfg;
        }
        return 0;
    }

    public int getPropertyInfosIDByLevel(int level, int index)
    {
        if (string.IsNullOrEmpty(propertyInfosStr)) return 0;
        string[] strConfigs = this.propertyInfosStr.Split(',');
        int intCfg = 0;
        // propertyInfosStr is a flat table holding maxLevel entries per property index: with
        // maxLevel 5, level 2 of index 1 reads entry 7.
        if (int.TryParse(strConfigs[level + (index * maxLevel)], out intCfg))
        {
            return intCfg;
        }
        return 0;
    }

    /// <summary>
    /// Runs once after loading. weaponLevelIds is appended to rather than created here, so it must
    /// already exist; pieces that fail to parse, including the single empty piece an empty string
    /// splits into, are skipped.
    /// </summary>
    public void Init()
    {
        string[] strW_Level = this.weaponLevelIdStrs.Split(',');
        int intCfg = 0;
        int total = strW_Level.Length;
        for(int i = 0; i<total;i++){
            if (int.TryParse(strW_Level[i], out intCfg))
            {
                weaponLevelIds.Add(intCfg);
            }
        }
        // Grants the default weapon when the player owns none, so ItemManager.instance must exist
        // before weapons load.
        if (isDefaultWeapon == 1 && !isGet())
        {
            ItemManager.instance.AddItem(Iitem.itemId, 1);
        }
        if (!string.IsNullOrEmpty(strUpgradeCount))
        {
            // Rebuilt from scratch on each call, unlike weaponLevelIds.
            upgradeCounts = new List<int>();
            string[] strCount = this.strUpgradeCount.Split(',');
            foreach (var count in strCount)
            {
                if (int.TryParse(count,out intCfg))
                {
                    upgradeCounts.Add(intCfg);
                }
            }
        }
    }

	public Item Iitem
	{
		get
		{
			// Looked up once and then reused; a null result is looked up again on the next access.
			if (_item == null)
			{
				_item = ItemManager.instance.GetItem(itemId);
			}
			return _item;
		}
	}

	/// <summary>
	/// Applies a finished payment chosen by reason, with toLevel as the target item level; any
	/// other reason does nothing.
	/// </summary>
	public void dealSuccess (DealReason reason,int toLevel)
	{
		//武器解锁支付功能
		switch (reason)
		{
			case DealReason.UNLOCK:
				// Adds the difference between 1 and the current count, so an unowned weapon gains
				// one copy before its level is set.
				ItemManager.instance.AddItem (itemId, 1-Iitem.Count);
				ItemManager.instance.UpgradeItemTo(itemId, toLevel);
				WeaponManager.instance.OnWeaponUnlockEvent.Invoke();
                // Equips the new weapon; the setter saves it and raises OnWeaponEquipEvent only
                // when the id changes.
                WeaponManager.instance.curWeaponId = Iitem.itemId;
				UIManager.instance.showAlertTip("恭喜您解锁 " + Iitem.name);
				// Unlocking weapon 1105 also grants ItemIDCustom.Role6 the same way and makes it
				// the current role.
				if(itemId==1105)
				{
					Item tmp1 = ItemManager.instance.GetItem(ItemIDCustom.Role6);
					ItemManager.instance.AddItem(tmp1.itemId, 1-tmp1.Count);
					RoleManager.instance.curRoleID = (int)ItemIDCustom.Role6;
				}
				break;

			case DealReason.UPGRADE:
				// The upgrade event that follows starts WeaponUpgradeUI's attribute animation.
				ItemManager.instance.UpgradeItemTo(itemId,toLevel);
				//武器升级支付功能
				WeaponManager.instance.OnWeaponUpgradeEvent.Invoke();
				break;
			case DealReason.QUICK_UPGRADE:
				// Quick upgrade fills the feed level to its configured maximum instead of changing
				// the item level.
				FeedManager.FeedItem(itemId,WeaponFeedMaxLeve);
				FeedManager.instance.OnPetFeedFullEvent.Invoke();
				break;
		}
	}

	//武器支付 获取最大可升级等级
	public int getMaxLevel ()
	{
		return maxLevel;
	}
	//武器支付 获取最小可升级等级
	public int getMinLevel ()
	{
		return minLevel;
	}
	//武器支付 快速升级获取支付id
	public int getPayConfigIDQuickUpgrade ()
	{
		return quickPayItemId;
	}
	//武器支付 解锁对应的支付id
	public int getPayConfigIDUnlock ()
	{
		return unlockPayItemId;
	}
	//武器支付 升级对应的支付id
	public int getPayConfigIDUpgradeByLevel (int level)
	{
		return getUpgradePayConfigIDByLevel(level);
	}
	//武器支付 武器是否已经被收集
	public bool isGet ()
	{
		// Owned means an item count above zero.
		return Iitem.Count > 0;
	}

}
