/*
 * A paged grid panel for picking companions into the three saved slots. Companions are shown
 * width*height per page, cards are cloned from the first card as needed, and paging wraps in both
 * directions. Tapping a slot either offers to rest its companion or opens the chooser, and
 * ChooseCompanion fills the remembered slot after sending an unowned companion through a buy
 * dialog. Item upgrade and count events for companion items redraw everything.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UICompanion : MonoBehaviour
{


	const string c_name = "UICompanion";
	public static UICompanion instance;

	public List<UICompanionCard> m_listCompanionCard;
	public List<UICompanionBottomButton> m_listCompanionButton;

	public UIPositionPoint m_positonPoint;//总共有几个角色

	public int width;//横向几个支持者
	public int height;
	public float m_intervalCompanionWidth;//每个支持者之间横向的间隔
	public float m_intervalCompanionHeight;//每个支持者之间纵向的间隔
	int m_index = 0;//这个支持者是排在其中的第几位

    public UINumber m_numberFighting;
	public GameObject m_objectChoosing;
	int m_companionIndex = 0;//这个索引是最开始选择的是第几位的支持者
	public List<GameObject> m_listGame;//当前场景是否是游戏
	public CallBack_Void m_callback;
    public List<GameObject> m_listLeftRightButton;
	public void Awake()
	{
		instance = this;


		GameHelper.addTouchListener(this,OnClickPrevious,OnClickNext);
	}


	public static void Show(bool isGame = false, CallBack_Void callback = null)
	{
		UIManager.instance.ShowPanel(c_name, 0);
		// Relies on instance having been set in Awake.
		instance.init(isGame, callback);
	}

	void init(bool isGame, CallBack_Void callback)
	{
		m_index = 0;
		m_objectChoosing.SetActive(false);
		foreach (GameObject item in m_listGame) {
			item.SetActive(isGame);
		}
        foreach(GameObject item in m_listLeftRightButton)
        {
            // The paging arrows show only when the companions do not fit on one page.
            item.SetActive(CompanionManager.instance.getCount()> width*height);
        }
		m_callback = callback;
		Refresh();
	}

	void Refresh()
	{
		RefreshNode();
		RefreshCompanion();
		RefreshFighting();
		RefreshCompanionButton ();
	}

	void RefreshCompanionButton()
	{
		List<int> list = CompanionManager.instance.getCurrentItemIDs ();
		for (int i = 0; i < m_listCompanionButton.Count; i++) {
			m_listCompanionButton[i].init(list[i]);
		}

	}

	void RefreshFighting()
	{
        int fighting = CompanionManager.instance.getCurrentFighting();
        m_numberFighting.init(fighting.ToString());
	}

    Vector3 m_startVector3 = Vector3.zero;

	void RefreshCompanion()
	{
		// The first card's position is captured once as the grid origin; Vector3.zero is treated
		// as not yet captured.
		if (m_startVector3 == Vector3.zero)
		{
			m_startVector3 = m_listCompanionCard[0].transform.localPosition;
		}
        int countMax = Mathf.Min(CompanionManager.instance.getCount(), (m_index + 1) * width * height); 
        // i is a companion's 1-based running number across all pages, and tag is its slot on the
        // current page. Example: 7 companions, width 3, height 2, page 1 gives countMax 7, i
        // starting at 7 and tag 0.
        int i = m_index * width * height + 1;
		for (; i <= countMax; i++)
		{
			int tag = i - m_index * width * height-1;
			if (tag >= m_listCompanionCard.Count)
			{
				var item = Instantiate(m_listCompanionCard[0]);
				m_listCompanionCard.Add(item);
				item.transform.parent = m_listCompanionCard[0].transform.parent;
				item.transform.localScale = m_listCompanionCard[0].transform.localScale;
				item.transform.localRotation = m_listCompanionCard[0].transform.localRotation;
			}
			m_listCompanionCard[tag].gameObject.SetActive(true);
			// Slot tag sits in column tag % width and row tag / width; for example, with width 3,
			// tag 4 is column 1, row 1.
			m_listCompanionCard[tag].transform.localPosition = new Vector3(tag % width * m_intervalCompanionWidth, tag / width * m_intervalCompanionHeight) + m_startVector3;

			m_listCompanionCard[tag].init(i);
		}
		// Turns i back into the first unused slot (1 in the example), so every card after the last
		// filled one is hidden.
		i -= m_index*width*height+1;
		for (; i < m_listCompanionCard.Count;i++ )
		{
			m_listCompanionCard[i].gameObject.SetActive(false);
		}
	}

	int getCount()
	{
		// The page count is rounded up: 7 companions with 6 per page gives 1 + 1 = 2 pages.
		return CompanionManager.instance.getCount() / (width * height) + (CompanionManager.instance.getCount() % (width * height) >0 ? 1 :0);

	}

    void RefreshNode()
	{
        m_positonPoint.init(m_index, getCount());
	}

	public void OnEnable()
	{
		GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChangeEvent);
	}

	public void OnDisable()
	{
		GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
		GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChangeEvent);
	}

	void OnItemUpgradeEvent(System.Object sender, GameEvent evt)
	{
		ItemUpgradeEvent itemEvent = (ItemUpgradeEvent)evt;
		Item item = ItemManager.instance.GetItem(itemEvent.itemId);
		switch (item.tag)
		{
		case "companion":
			Refresh();
			break;
		}
	}
	void OnItemCountChangeEvent(System.Object sender, GameEvent evt)
	{
		ItemCountChangeEvent itemEvent = (ItemCountChangeEvent)evt;
		Item item = ItemManager.instance.GetItem(itemEvent.itemId);
		switch (item.tag)
		{
		case "companion":
			Refresh();
			break;
		}
	}
	public void OnClickPrevious()
	{
		Debug.Log("OnClickPrevious");
		// Stepping before the first page wraps to the last one; OnClickNext wraps the other way.
		if ((--m_index) < 0)
		{
			m_index = getCount() - 1;
		}
		Refresh();
	}
	public void OnClickNext()
	{
		Debug.Log("OnClickNext");
		if (++m_index >= getCount())
		{
			m_index = 0;
		}
		Refresh();
	}
	public void OnClose()
	{
		// While the chooser is open, closing only dismisses the chooser and keeps the panel.
		if(m_objectChoosing.activeSelf)
		{
			m_objectChoosing.SetActive(false);
		}
		else
		{
			UIManager.instance.HidePanel(c_name);
		}
		
	}

	public void OnClickCompanion0()
	{
		withCompanion (0);
	}
	public void OnClickCompanion1()
	{
		withCompanion (1);
	}
	public void OnClickCompanion2()
	{
		withCompanion (2);
	}
	void withCompanion(int i)
	{
		List<int> list = CompanionManager.instance.getCurrentItemIDs ();
		if(list[i] != -1)
		{
			// The slot index is stored so the dialog callback or ChooseCompanion knows which slot
			// to change.
			m_companionIndex = i;
			UIUniversalView.Show("出站","该角色已出战，是否让他休息？",ItemManager.instance.GetItem(list[i]).spriteName, "是","否",callback_companion);
		}else{
			m_companionIndex = i;
			m_objectChoosing.transform.SetAsLastSibling();
			m_objectChoosing.SetActive(true);
			foreach (var item in m_listCompanionCard) {
				item.RefreshChoose();
			}
		}
	}
	void callback_companion(bool isOK)
	{
		if(isOK)
		{
			//把属性中的当前数据丢到想的数据中去
			List<int> list = CompanionManager.instance.getCurrentItemIDs ();
			// Emptying a slot and saving compacts the list, so later companions move forward.
			list[m_companionIndex] = -1;
			CompanionManager.instance.setCurrentItemIDs(list);
			Refresh();
		}
		UIUniversalView.Hide();
	}

	public void ChooseCompanion(CompanionConfig cc)
	{
		if(m_objectChoosing.activeSelf)
		{
			//选择了这个水杯的时候，先判断这个是否有过了
			if(cc.isGet())
			{
				List<int> list = CompanionManager.instance.getCurrentItemIDs ();
				//直接这里面改一下值吧
				list[m_companionIndex] = cc.itemID;
				CompanionManager.instance.setCurrentItemIDs(list);
				m_objectChoosing.SetActive(false);
				Refresh();
			}else{
				UIUniversalView.Show("购买","该角色尚未购买，是否购买？",cc.Iitem.spriteName, "是","否",(isOK)=>{
					if(isOK)
					{
						// On success ChooseCompanion runs again while the chooser is still open,
						// so once the companion is owned it is placed in the slot.
						GameHelper.dealPay(cc,DealReason.BuyItem,PayPosCustom.indexTip,()=>{
							ChooseCompanion(cc);
							UIUniversalView.Hide();
						});
					}
					else
					{
						UIUniversalView.Hide();
					}
				});
			
			}
		}
	}

	public void OnClickStartGame()
	{

		// OnClose runs first, so with the chooser open only the chooser closes before the callback
		// fires.
		OnClose();
		if(m_callback != null)
		{
			m_callback();
		}
	}


}
