/*
 * Serializable configuration data for pets, food, buffs, evolution and egg opening, with defaults
 * set in field initializers. PetConfigs keeps its server URL as data, while its food, pet and buff
 * arrays are marked NonSerialized, so field-based serializers skip them and code has to assign
 * them. The pet count is read from the pet array.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class PetConfigs
{
	public string ServerURL;
	/// <summary>
	/// Returns 0 rather than failing while the pet array is still null, for example before the
	/// arrays have been assigned.
	/// </summary>
	public int m_TotalPetCount {
		get {
			if (m_PetConfigArr != null)
			{
				return m_PetConfigArr.Length;
			}
			return 0;
		}
	}
	
	[System.NonSerialized]public PetFood[] m_PetFoodArr;
	[System.NonSerialized]public PetConfig[] m_PetConfigArr;
	[System.NonSerialized]public PetBuff[] m_PetBuffArr;
}

[System.Serializable]
public class PetFood
{
	public int m_Exp = 100;
	public string m_priceLess = "10_12";
	public string m_priceMore = "50_13";
	public int m_ItemId = 71;
	/// <summary>
	/// Derived from the item id by subtracting 71. The default item 71 gives food id 0 and item 73
	/// gives food id 2, while item ids below 71 give negative values.
	/// </summary>
	public int m_FoodId {
		get {
			return m_ItemId - 71;
		}
	}
}

[System.Serializable]
public class PetBuff
{
	public int m_Id = 0;
	public string m_Description = "金币获取增加";
	public float m_InitBonus = 0.05f;
	public float m_BonusIncrement = 0.005f;
}

[System.Serializable]
public class EvolveInfo
{
	public int level = 0;
	public int evolveLevel = 0;
	public string spriteName = "";
	public int payConfigItemId = 0;
	public int quickEvolvePayConfigId = 0;
}

public class OpenEggConfig
{
	public string roleEggPrice = "20_2000,21_10";
	public string roleEggItems = "20_100_25,101_1_25,102_1_25,103_1_25";
	public string petEggPrice = "20_2000,21_10";
	public string petEggItems = "21_10_25,101_1_25,102_1_25,103_1_25";
	public string evolveEggPrice = "20_2000,21_10";
	public string evolveEggItems = "21_10_25,101_1_25,102_1_25,103_1_25";
	public string weaponEggPrice = "20_2000,21_10";
	public string weaponEggItems = "21_10_25,101_1_25,102_1_25,103_1_25";
}

[System.Serializable]
public class OpenEggInfo
{
	public int configNormalId;
	public int configSuperId;
	public Item[] EggItems;
	public int[] EggRate;	
}
