/*
 * A singleton, created on first access, that loads the equipment config list, calls init on each
 * entry, and indexes the entries by equipmentID and by index. It reloads when the update callback
 * names the same config. Its queries combine those configs with live counts and levels from
 * ItemManager to answer ownership, role exclusivity, skill, display and affordability questions.
 * Equipment IDs are treated as starting at 850, which several methods use as a base or a fallback.
 * The selected equipment ID and the per-level improvement counters are kept in PlayerUtils
 * storage, not in fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentManage
{
	private const string c_equipment_attrs_name = "equipmentattrs";
	private Dictionary<int, EquipmentConfig> equimentMap = new Dictionary<int, EquipmentConfig>();
	private Dictionary<int, EquipmentConfig> equipmentIndexMap = new Dictionary<int, EquipmentConfig>();
	private static EquipmentManage s_instance;

	public static EquipmentManage instance
	{
		get
		{
			if (EquipmentManage.s_instance == null)
			{
				EquipmentManage.s_instance = new EquipmentManage();
			}
			return EquipmentManage.s_instance;
		}
	}

	/// <summary>
	/// Persisted through PlayerUtils; -1 means nothing is selected, which getItemState reports as
	/// NoActive.
	/// </summary>
	private int m_curEquipmentItemID
	{
		get
		{
			return PlayerUtils.GetInt("cur_equipment_itemID", -1);
		}
		set
		{
			PlayerUtils.Save("cur_equipment_itemID", value);
		}
	}

	public int getCurEquipmentItemID()
	{
		return this.m_curEquipmentItemID;
	}

	public void setCurEquipmentItemID(int itemID)
	{
		this.m_curEquipmentItemID = itemID;
	}

	public void Initialize()
	{
		this.loadEquipmentAttrs();
	}

	private void loadEquipmentAttrs()
	{
		List<EquipmentConfig> list = new List<EquipmentConfig>();
		// OnCfgUpdateResult is passed as the callback so that an update of this config reruns this
		// method. Both maps are cleared first so a reload replaces the entries instead of merging
		// them. A duplicate equipmentID or index makes Dictionary.Add throw.
		FileUtil.loadConfig<List<EquipmentConfig>>("equipmentattrs", ref list, new CallBack_Void_S(this.OnCfgUpdateResult), false);
		this.equimentMap.Clear();
		this.equipmentIndexMap.Clear();
		foreach (EquipmentConfig current in list)
		{
			current.init();
			this.equimentMap.Add(current.equipmentID, current);
			this.equipmentIndexMap.Add(current.index, current);
		}
	}

	private void OnCfgUpdateResult(string cfgName)
	{
		if (cfgName.Equals("equipmentattrs"))
		{
			this.loadEquipmentAttrs();
		}
	}

	/// <summary>
	/// Returns the highest equipment ID whose exclusive list contains roleID, but never less than
	/// 850; 850 is also the result when nothing matches. The break only ends the scan of that one
	/// entry's list.
	/// </summary>
	public int getExclusiveEquipmentID(int roleID)
	{
		int result = 850;
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			foreach (int current2 in current.Value.exclusive)
			{
				if (current2 == roleID && current.Value.equipmentID >= result)
				{
					result = current.Value.equipmentID;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same search as getExclusiveEquipmentID but starting from -1, so -1 means no equipment is
	/// exclusive to roleID.
	/// </summary>
	public int getExclusiveEquipID(int roleID)
	{
		int result = -1;
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			foreach (int current2 in current.Value.exclusive)
			{
				if (current2 == roleID && current.Value.equipmentID >= result)
				{
					result = current.Value.equipmentID;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Tries role IDs from 100 to 100 + role count - 1 and returns the first role whose highest
	/// exclusive equipment equals equipId, or -1. A role matches only when equipId is its
	/// highest-numbered exclusive item.
	/// </summary>
	public int FindEquipmentOwner(int equipId)
	{
		int num = 100;
		int roleCount = RoleManager.instance.getRoleCount();
		for (int i = 0; i < roleCount; i++)
		{
			if (this.getExclusiveEquipID(num + i) == equipId)
			{
				return num + i;
			}
		}
		return -1;
	}

	public bool isEquip(int roleID)
	{
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			foreach (int current2 in current.Value.exclusive)
			{
				if (current2 == roleID)
				{
					return true;
				}
			}
		}
		return false;
	}

	public int getEquipmentCount()
	{
		return this.equimentMap.Count;
	}

	public bool isAllEquip()
	{
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			Item item = ItemManager.instance.GetItem(current.Value.equipmentID);
			if (item.Count <= 0)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Compares against a literal 5 instead of each config's maxLevel.
	/// </summary>
	public bool isAllMaxLevel()
	{
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			Item item = ItemManager.instance.GetItem(current.Value.equipmentID);
			if (item.Level < 5)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Position of an equipment ID counted from 850, so 852 gives 2.
	/// </summary>
	public int getEquipmentOrder(int id)
	{
		return id - 850;
	}

	public EquipmentConfig getEquipmentByItemID(int itemID)
	{
		if (this.equimentMap.ContainsKey(itemID))
		{
			return this.equimentMap[itemID];
		}
		return null;
	}

	public EquipmentConfig getEquipmentByIndex(int index)
	{
		if (!this.equipmentIndexMap.ContainsKey(index))
		{
			return null;
		}
		return this.equipmentIndexMap[index];
	}

	/// <summary>
	/// Builds a bit mask of owned equipment exclusive to the role, where each match sets bit
	/// equipmentID - 850. Owning 850 and 852 for the role yields 1 + 4 = 5. Role IDs below
	/// ItemIDCustom.Role are first offset by it so both forms match.
	/// </summary>
	public int getEquipmentStream(int role)
	{
		if (role < (int)ItemIDCustom.Role)
		{
			role += (int)ItemIDCustom.Role;
		}
		int num = 0;
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			Item item = ItemManager.instance.GetItem(current.Key);
			if (item.Count != 0)
			{
				foreach (int current2 in current.Value.exclusive)
				{
					if (current2 == role)
					{
						num += 1 << current.Key - 850;
						break;
					}
				}
			}
		}
		return num;
	}

	public TypeItemState getItemState()
	{
		if (this.getCurEquipmentItemID() == -1)
		{
			return TypeItemState.NoActive;
		}
		EquipmentConfig equipmentByItemID = this.getEquipmentByItemID(this.getCurEquipmentItemID());
		if (equipmentByItemID.Iitem.Level < equipmentByItemID.getMaxLevel())
		{
			return TypeItemState.Activable;
		}
		return TypeItemState.Max;
	}

	public List<int> getNotBuyList()
	{
		List<int> list = new List<int>();
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equipmentIndexMap)
		{
			if (!current.Value.isGet())
			{
				list.Add(current.Value.Iitem.itemId);
			}
		}
		return list;
	}

	/// <summary>
	/// Returns the skillInfoID of the first owned equipment, in dictionary order, that is exclusive
	/// to the role, or -1 if there is none.
	/// </summary>
	public int getEquipmentItemID(int role)
	{
		if (role < (int)ItemIDCustom.Role)
		{
			role += (int)ItemIDCustom.Role;
		}
		int result = -1;
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			Item item = ItemManager.instance.GetItem(current.Key);
			if (item.Count != 0)
			{
				foreach (int current2 in current.Value.exclusive)
				{
					if (current2 == role)
					{
						result = current.Value.skillInfoID;
						return current.Value.skillInfoID;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same lookup as getEquipmentItemID but without the ownership check.
	/// </summary>
	public int getEquipmentItemIDTeach(int role)
	{
		if (role < (int)ItemIDCustom.Role)
		{
			role += (int)ItemIDCustom.Role;
		}
		int result = -1;
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			foreach (int current2 in current.Value.exclusive)
			{
				if (current2 == role)
				{
					result = current.Value.skillInfoID;
					return current.Value.skillInfoID;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Sets each equipment skill's duration and cooldown from lists indexed by item level minus
	/// one, so level 1 reads entry 0.
	/// </summary>
	public void initSkillV2()
	{
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			Item item = ItemManager.instance.GetItem(current.Key);
			SkillV2 skill = SkillConfigManager.getSkill(current.Value.skillInfoID);
			skill.duration = skill.durationList[item.Level - 1];
			skill.cdTime = skill.cdTimeList[item.Level - 1];
		}
	}

	/// <summary>
	/// Prefers a random unowned equipment, then a random one below level 5, and otherwise returns
	/// 850. Unity's integer Random.Range excludes its upper bound, so every list index can be
	/// picked.
	/// </summary>
	public int getCurEquipmentForShow()
	{
		List<int> list = new List<int>();
		List<int> list2 = new List<int>();
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			Item item = ItemManager.instance.GetItem(current.Key);
			if (item.Level < 5)
			{
				list2.Add(current.Key);
			}
			if (item.Count <= 0)
			{
				list.Add(current.Key);
			}
		}
		if (list.Count > 0)
		{
			int index = UnityEngine.Random.Range(0, list.Count);
			return list[index];
		}
		if (list2.Count > 0)
		{
			int index2 = UnityEngine.Random.Range(0, list2.Count);
			return list2[index2];
		}
		return 850;
	}

	/// <summary>
	/// The key joins ID, level and count without separators, so ID 851 at level 2 with count 1
	/// gives "equipment_level_counts_85121". The default of 1 means each new level starts counting
	/// at 1. The setter builds the same key, so it must run before the level changes, as it does in
	/// dealSuccess.
	/// </summary>
	public int getEquipmentUpgradeCount(int EquipID)
	{
		Item item = ItemManager.instance.GetItem(EquipID);
		return PlayerUtils.GetInt("equipment_level_counts_" + EquipID + item.Level + item.Count, 1);
	}

	public void setEquipmentUpgardeCount(int EquipID, int count)
	{
		Item item = ItemManager.instance.GetItem(EquipID);
		PlayerUtils.Save("equipment_level_counts_" + EquipID + item.Level + item.Count, count);
	}

	/// <summary>
	/// True if any unowned equipment can be unlocked now. That means enough of the fragment item,
	/// coins or diamonds to cover a positive price, or a pay config with no price of any kind. A
	/// money price alone never makes it true.
	/// </summary>
	public bool isBuyVailable()
	{
		foreach (KeyValuePair<int, EquipmentConfig> current in this.equimentMap)
		{
			PayConfigItem payConfig = PayConfigManager.getPayConfig(current.Value.unlockPayConfigId);
			if (current.Value.Iitem.Count <= 0)
			{
				if (payConfig.buyInFragmentId != -1)
				{
					Item item = ItemManager.instance.GetItem(payConfig.buyInFragmentId);
					if (item.Count >= payConfig.priceInFragment)
					{
						return true;
					}
				}
				if (payConfig.priceInCoin > 0)
				{
					Item item = ItemManager.instance.GetItem(ItemID.COIN);
					if (item.Count >= payConfig.priceInCoin)
					{
						return true;
					}
				}
				if (payConfig.priceInDiamond > 0)
				{
					Item item = ItemManager.instance.GetItem(ItemID.DIAMOND);
					if (item.Count >= payConfig.priceInDiamond)
					{
						return true;
					}
				}
				if (payConfig.priceInCoin == 0 && payConfig.priceInDiamond == 0 && payConfig.priceInMoney == 0f && payConfig.buyInFragmentId == -1)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Reads the pay config for the current level at index Level - 1. Unlike isBuyVailable, a
	/// positive money price returns false right after the fragment check, so coin and diamond
	/// prices on that config are not considered. An item at max level returns false.
	/// </summary>
	public bool isUpgradeVailable(EquipmentConfig ec)
	{
		if (ec.Iitem.Level < ec.maxLevel)
		{
			PayConfigItem payConfig = PayConfigManager.getPayConfig(ec.getUpgradePayConfigID(ec.Iitem.Level - 1));
			if (payConfig.buyInFragmentId != -1)
			{
				Item item = ItemManager.instance.GetItem(payConfig.buyInFragmentId);
				if (item.Count >= payConfig.priceInFragment)
				{
					return true;
				}
			}
			if (payConfig.priceInMoney > 0f)
			{
				return false;
			}
			if (payConfig.priceInCoin > 0)
			{
				Item item = ItemManager.instance.GetItem(ItemID.COIN);
				if (item.Count >= payConfig.priceInCoin)
				{
					return true;
				}
			}
			if (payConfig.priceInDiamond > 0)
			{
				Item item = ItemManager.instance.GetItem(ItemID.DIAMOND);
				if (item.Count >= payConfig.priceInDiamond)
				{
					return true;
				}
			}
			if (payConfig.priceInCoin == 0 && payConfig.priceInDiamond == 0 && payConfig.priceInMoney == 0f && payConfig.buyInFragmentId == -1)
			{
				return true;
			}
		}
		return false;
	}
}
