/*
 * Keeps diamond shop entries in one static list shared by all instances. The list is loaded from a
 * platform-chosen config on Start and reloaded by the update callback. Static getters read it, and
 * each entry gets its price through PaymentManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiamondShopManager : MonoBehaviour {
	private static List<DiamondShopAttribute> diamondShopDatas = new List<DiamondShopAttribute>();
	public string xmlPath_DiamondShop {
		get{ 
			if (DataController.Is_IOS) {
				return "myDiamondShopConfig-ios";
			} else {
				return "myDiamondShopConfig";
			}
		}
	}

	public void Start(){
		LoadDiamondShopXml ();
	}

	void LoadDiamondShopXml(){
		// The list goes by ref, so the loader can replace the shared list itself.
		FileUtil.loadConfig<List<DiamondShopAttribute>> (xmlPath_DiamondShop, ref diamondShopDatas, OnCfgUpdateResult, false);
	}

	void OnCfgUpdateResult(string param){
		// Reloads only when the string equals the current platform's config name.
		if(param == xmlPath_DiamondShop){
			LoadDiamondShopXml();
		}
	}

	[ContextMenu("创建表")]
	public void CreateConfigXml() {
		List<DiamondShopAttribute> list = new List<DiamondShopAttribute>();
		list.Add(new DiamondShopAttribute());
		list.Add(new DiamondShopAttribute());
		// Always writes under the non-iOS name.
		FileUtil.writeConfigToFile("myDiamondShopConfig", list, false);
	}

	public static DiamondShopAttribute getDiamondShopAttribute(int configId){
		foreach (DiamondShopAttribute _att in diamondShopDatas) {
			if(_att.id == configId)
				return _att;
		}

		return null;
	}
	public static List<DiamondShopAttribute> getDiamondShopAttributes(){
		//去除888
		for (int i = 0; i < diamondShopDatas.Count; i++) {
			// Entries with itemCount 888 are removed from the shared list itself, not a copy,
			// unless PaymentManager reports a charge for the largeCharge tag. They stay gone until
			// the config is loaded again.
			if(diamondShopDatas[i].itemCount == 888){
				if(!PaymentManager.instance.HasChargeForTag("largeCharge")){
					diamondShopDatas.Remove(diamondShopDatas[i]);
				}
			}
		}
		return diamondShopDatas;
	}
}

public class DiamondShopAttribute{
	public int id;
	public int itemId;
	public int itemCount;	
	public string itemSpriteName = "";
	public string itemDescription = "";
	public float money { 
		get {
			// Looked up on every read and never cached.
			float tmp = PaymentManager.instance.getChargeConfig (ChargeType.diamondShop, itemId, itemCount).money;
			return tmp;
		}
	}
	
	public chargeConfig GetShopItemChargeConfig() {
 
		return PaymentManager.instance.getChargeConfig (ChargeType.diamondShop, itemId, itemCount);
	}
}
