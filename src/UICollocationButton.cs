/*
 * A button that shows the collocation bundle containing a given item. init finds the bundle
 * through CollocationManager and shows each part's name, icon and not-bought marker. The whole
 * button is hidden when there is no bundle or all parts are owned. Each unlock handler starts a
 * BuyItem payment for the bundle with its own pay position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UICollocationButton : MonoBehaviour {
	public List<Image> m_spriteListItemSpriteName;
	public List<Text> m_labelListItemName;
	public List<GameObject> m_objectNotBuy;
	public Text m_labelName;
	int m_itemID;
	CollocationConfig m_collocationConfig;
	public void init(int id)
	{
		m_itemID = id;
		m_collocationConfig = CollocationManager.instance.getCollocationByBuyItemID(m_itemID);
		Refresh();
	}

	void Refresh()
	{
		RefreshBuyItem();
		RefreshItem();
	}

	void RefreshItem()
	{
		if(m_collocationConfig == null || m_collocationConfig.isGet()){
			gameObject.SetActive(false);
		}
		else{
			gameObject.SetActive(true);
			m_labelName.text = m_collocationConfig.Iitem.name;
		}
	}

	void RefreshBuyItem()
	{
		if(m_collocationConfig == null)
				return;

		// The three UI lists must each hold at least three entries, one per part in A, B, C order.
		int [] array = {m_collocationConfig.itemIDA,m_collocationConfig.itemIDB,m_collocationConfig.itemIDC};
		for (int i = 0; i < array.Length; i++) {
			Item itm = ItemManager.instance.GetItem(array[i]);
			m_labelListItemName[i].text = itm.name;
			ImageUtil.SetSprite(m_spriteListItemSpriteName[i],itm.spriteName);
			m_objectNotBuy[i].SetActive(itm.Count<=0);
		}
	}

	public void OnClickUnlockCollocationBackpack()
	{
		collocation(PayPosCustom.indexBackpack);
	}
	public void OnClickUnlockCollocationHat()
	{
		collocation(PayPosCustom.indexHat);
	}
	public void OnClickUnlockCollocationPet()
	{
		collocation(PayPosCustom.indexPet);
	}

	void collocation(PayPosCustom pay)
	{
		// No payment starts once every part is owned.
		if(m_collocationConfig != null && !m_collocationConfig.isGet()){
			GameHelper.dealPay(m_collocationConfig,DealReason.BuyItem,pay);
		}
	}
	public void OnClickUnlockColocationEquipment()
    {
        collocation(PayPosCustom.indexEquipment);
    }
    public void OnEnable()
	{
		
	}
}
