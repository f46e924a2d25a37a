/*
 * Shows one companion slot. An id of -1 gives the empty background with the icon hidden; any other
 * item id gives the chosen background and that item's sprite.
 */
using UnityEngine;
using UnityEngine.UI;
public class UICompanionBottomButton : MonoBehaviour
{

	public Image m_spriteItem;
	Button m_button;
	public Sprite m_spriteChoose;
	public Sprite m_spriteChooseNot;

	Item m_item;
	public void Awake()
	{
		// RefreshBackground needs this Button, so the object must carry one.
		m_button = GetComponent<Button>();
	}
	//此处传进来的是使用的物品的ID而不是支持者的
	public void init(int itemID)
	{
		if(itemID != -1)
			m_item = ItemManager.instance.GetItem(itemID);
		else
			m_item = null;
		Refresh();
	}

	void Refresh()
	{
		RefreshBackground();
		RefreshItem();
	}

	void RefreshBackground()
	{ 
        GameHelper.SetSpriteCustom(m_button, m_item == null ? m_spriteChooseNot : m_spriteChoose);
        
	}
	void RefreshItem()
	{
		if(m_item == null)
		{
			m_spriteItem.enabled = false;
		}
		else
		{
			m_spriteItem.enabled = true;
            GameHelper.SetSpriteCustom(m_spriteItem, m_item.spriteName);
            
		}
	}
}
