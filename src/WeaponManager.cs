/*
 * Loads every Weapon from the weaponAttrCfg config into a map keyed by item id and serves lookups,
 * ownership checks and bulk unlocks over it. Initialize creates the single instance, whose
 * constructor loads the config, and the loader's update callback reloads the map. The equipped
 * weapon id is persisted through PlayerUtils, and three UnityEvents announce equip, unlock and
 * upgrade changes to panels such as WeaponUpgradeUI. Several checks walk weapon item ids upward
 * from ItemIDCustom.Weapon, one per map entry, so they rely on those ids being contiguous.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using ValbeVo.FF;
using System;

public class WeaponManager
{
    const string Weapon_Attr_Config_Name = "weaponAttrCfg";
    Dictionary<int, Weapon> weaponMap = new Dictionary<int, Weapon>();
    public static WeaponManager instance;

    public int bulletForce = 3;
    /// <summary>
    /// Stored under the equip_weapon key with 1100 as the default; the setter writes and raises
    /// OnWeaponEquipEvent only on a change, so assigning the same id is silent.
    /// </summary>
    [HideInInspector]
    public int curWeaponId
    {
        get
        {
            return PlayerUtils.GetInt("equip_weapon", 1100);
        }
        set
        {
            if (curWeaponId != value)
            {
                PlayerUtils.Save("equip_weapon", value);
                OnWeaponEquipEvent.Invoke();
            }
        }
    }

    public UnityEvent OnWeaponUpgradeEvent = new UnityEvent();
    public UnityEvent OnWeaponUnlockEvent = new UnityEvent();
    public UnityEvent OnWeaponEquipEvent = new UnityEvent();

    private WeaponManager()
    {
        LoadAttrWeaponCfg();
    }

    /// <summary>
    /// Must run before instance is used; later calls keep the existing instance.
    /// </summary>
    public static void Initialize()
    {
        if (instance == null)
        {
            instance = new WeaponManager();
        }
    }

    /// <summary>
    /// Clears first so a reload replaces every entry. Each weapon's Init runs before insertion, and
    /// two entries with the same itemId make Dictionary.Add throw.
    /// </summary>
    void LoadAttrWeaponCfg()
    {
        weaponMap.Clear();
        List<Weapon> weaponList = new List<Weapon>();
        // OnCfgUpdate is passed as the change callback, so later updates of this config reload the
        // map.
        FileUtil.loadConfig<List<Weapon>>(Weapon_Attr_Config_Name, ref weaponList, OnCfgUpdate);

        int max = weaponList.Count;
        for (int i = 0; i < max; i++)
        {
            Weapon tmp = weaponList[i];
            tmp.Init();
            weaponMap.Add(tmp.itemId, tmp);
        }
    }

    public void OnCfgUpdate(string cfgName)
    {
        if (cfgName == Weapon_Attr_Config_Name)
        {
            LoadAttrWeaponCfg();
        }
    }

    public int getCurWeaponItemID()
    {
        return curWeaponId;
    }

    public Weapon getWeapon(int weaponId)
    {
        // Ids below ItemIDCustom.Weapon are treated as offsets from it and shifted up, so an
        // offset and its full id find the same weapon; unknown ids give null.
        if (weaponId < (int)ItemIDCustom.Weapon)
        {
            weaponId += (int)ItemIDCustom.Weapon;
        }
        if (weaponMap.ContainsKey(weaponId))
        {
            return weaponMap[weaponId];
        }
        return null;
    }

    public bool isAllWeaponGot()
    {
        int maxWeaponCount = WeaponManager.instance.WeaponCount;
        // Owning item 131 counts as having every weapon; otherwise each id from
        // ItemIDCustom.Weapon up to WeaponCount - 1 past it must be owned.
        if (ItemManager.instance.GetItem(131).Count > 0)
            return true;
        for (int i = 0; i < maxWeaponCount; i++)
        {
            if (ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Weapon + i)).Count <= 0)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Same per-id ownership scan as isAllWeaponGot, without the item 131 shortcut.
    /// </summary>
    public bool IsAllWeaponGotInWeaponPackage()
    {
        int maxWeaponCount = WeaponManager.instance.WeaponCount;
        for (int i = 0; i < maxWeaponCount; i++)
        {
            if (ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Weapon + i)).Count <= 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Starts from the weapon count and subtracts one per owned id in the same range; with 6
    /// weapons and 2 owned it returns 4.
    /// </summary>
    public int unGotWeaponNum()
    {
        int maxWeaponCount = WeaponManager.instance.WeaponCount;
        int weaponNum = maxWeaponCount;
        for (int i = 0; i < maxWeaponCount; i++)
        {
            if (ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Weapon + i)).Count > 0)
            {
                weaponNum -= 1;
            }
        }

        return weaponNum;
    }

    public int WeaponCount
    {
        get
        {
            return weaponMap.Count;
        }
    }

    /// <summary>
    /// Grants each missing weapon in the id range and raises any below its minLevel to minLevel.
    /// Every id in the range needs a map entry for weaponAttr to be found.
    /// </summary>
    public void UnLockAllWeapon()
    {
        int maxWeaponCount = WeaponManager.instance.WeaponCount;
        for (int i = 0; i < maxWeaponCount; i++)
        {
            Item weapon = ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Weapon + i));
            if (weapon.Count <= 0)
            {
                ItemManager.instance.AddItem(weapon.itemId, 1);
            }

            Weapon weaponAttr = this.getWeapon(weapon.itemId);
            if (weapon.Level < weaponAttr.minLevel)
            {
                ItemManager.instance.UpgradeItemTo(weapon.itemId, weaponAttr.minLevel);
            }
        }
    }

    public int getWeaponCount()
    {
        return WeaponCount;
    }

    /// <summary>
    /// True as soon as any weapon in the map, owned or not, has an unlock price the player can
    /// cover in fragments, coin or diamonds, or has an unlock config with no price and no fragment
    /// id. Each currency is tested alone, never combined.
    /// </summary>
    public bool isBuyVailable()
    {
        foreach (KeyValuePair<int, Weapon> weaponEntry in weaponMap)
        {
            PayConfigItem tmpPayConfig = PayConfigManager.getPayConfig(weaponEntry.Value.unlockPayItemId);
            if (tmpPayConfig.buyInFragmentId != -1)
            {
                Item haveCoin = ItemManager.instance.GetItem(tmpPayConfig.buyInFragmentId);
                if (haveCoin.Count >= tmpPayConfig.priceInFragment)
                    return true;
            }

            if (tmpPayConfig.priceInCoin > 0)
            {
                Item haveCoin = ItemManager.instance.GetItem(ItemID.COIN);
                if (haveCoin.Count >= tmpPayConfig.priceInCoin)
                    return true;
            }

            if (tmpPayConfig.priceInDiamond > 0)
            {
                Item haveCoin = ItemManager.instance.GetItem(ItemID.DIAMOND);
                if (haveCoin.Count >= tmpPayConfig.priceInDiamond)
                    return true;
            }

            // free item
            if ( tmpPayConfig.priceInCoin == 0 
                && tmpPayConfig.priceInDiamond == 0 
                && tmpPayConfig.priceInMoney == 0 
                && tmpPayConfig.buyInFragmentId == -1)
                return true;
        }
        return false;
    }

    public void initWeaponSkill()
    {
    }

    /// <summary>
    /// The key joins the id, the current count and the level with no separators, so each count and
    /// level pair keeps its own value; weapon 1101 with count 1 at level 3 uses
    /// weapon_upgrade_count_110113. Unset keys read as 1.
    /// </summary>
    public int getWeaponUpgradeCount(int weaponID)
    {
        Item tmpWeapon = ItemManager.instance.GetItem(weaponID);
        return PlayerUtils.GetInt("weapon_upgrade_count_" + weaponID + tmpWeapon.Count + tmpWeapon.Level, 1);
    }

    /// <summary>
    /// Writes under the key built from the current count and level, so a read only finds it while
    /// both are unchanged.
    /// </summary>
    public void setWeaponUpgradeCount(int weaponID, int count)
    {
        Item tmpWeapon = ItemManager.instance.GetItem(weaponID);
        PlayerUtils.Save("weapon_upgrade_count_" + weaponID + tmpWeapon.Count + tmpWeapon.Level, count);
    }

    /// <summary>
    /// Collects the map keys of weapons whose item count is zero or less.
    /// </summary>
    public List<int> getNotBuyList()
    {
        List<int> notBuyNum = new List<int>();
        foreach (KeyValuePair<int, Weapon> kvp in weaponMap)
        {
            if (!kvp.Value.isGet())
            {
                notBuyNum.Add(kvp.Key);
            }
        }
        return notBuyNum;
    }

    /// <summary>
    /// The 1099 offset makes item 1100 index 1; getWeaponId reverses it.
    /// </summary>
    public int getWeaponIndex(int weaponID)
    {
        return weaponID - 1099;
    }

    public int getWeaponId(int index)
    {
        return index + 1099;
    }

    /// <summary>
    /// Reads fightValue at item level minus 1: level 3 with 10,11,12,13,14 gives 12. The weapon
    /// must have a map entry, and int.Parse throws on a non-numeric entry.
    /// </summary>
    public int GetFightValue(int _weaponId)
    {
        Weapon tmpWeapon = getWeapon(_weaponId);
        string[] pw = tmpWeapon.fightValue.Split(',');
        Item item = ItemManager.instance.GetItem(_weaponId);
        return int.Parse(pw[item.Level-1]);
    }
}
