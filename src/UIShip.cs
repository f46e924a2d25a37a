using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShip : MonoBehaviour {

    private const string c_name = "UIShip";
    private const string c_key = "is_ship_first_time_open";
    private static UIShip s_instance;
    private int m_index;
    public UIModelHelper m_model;
    public ButtonPayConfig m_buttonUnlock;
    public string m_stringUnlock;
    public string m_stringUpgrade;
    public string m_stringUpgradeMax;
    public string m_stringNodeChooseNot;
    public string m_stringNodeChoose;
    public float m_nodeInterval;
    public List<Text> m_listProperty;
    public List<Image> m_listNode;
	public GameObject m_objectDescription;
	public GameObject m_objectIconDescirption;
    public GameObject m_objectIconShip;
	public float m_intervalIcon;
	public static UIShip instance {
		get { return s_instance; }
	}

    private ShipConfig m_shipConfig {
        get {
            return ShipManager.instance.getShipConfigByIndex(m_index);
        }
    }

    public void Awake() {
        s_instance = this;
        GameHelper.addTouchListener(this, OnClickPreviousShip, OnClickNextShip);
    }

    public static void Show() {
        int zOrder = UIManager.instance.GetTopPanelZ();
        UIManager.instance.ShowPanel(c_name, zOrder + 1);
        s_instance.init();
    }

    private void init () {
        ShipConfig shipConfig = ShipManager.instance.getShipConfigByItemID(ShipManager.instance.getCurrentShip());
        m_index = shipConfig.index;
		if(m_vec3Descrition == Vector3.zero){
			m_vec3Descrition = m_objectIconDescirption.transform.position;
			m_vec3Ship = m_objectIconShip.transform.position;
		}
		m_objectIconShip.transform.position = m_vec3Ship;
		if(PlayerUtils.GetInt(c_key) == 0){
			OnClickDescription();
		}else{
			m_objectDescription.SetActive(false);
			m_objectIconShip.SetActive(true);
		}
        Refresh ();
    }

	Vector3 m_vec3Descrition = Vector3.zero;
	Vector3 m_vec3Ship = Vector3.zero;

	public void OnClickDescription(){
		m_objectDescription.SetActive(true);
		m_objectIconShip.SetActive(false);
	}
	public void OnClickKnow(){
		PlayerUtils.Save(c_key,1);
		m_objectDescription.SetActive(false);
		m_objectIconShip.SetActive(true);
		m_objectIconShip.transform.localPosition = m_objectIconShip.transform.parent.InverseTransformPoint(m_vec3Descrition);
	}

    private void Refresh () {
        RefreshModel();   
        RefreshButton();
        RefreshUpgrade();
        RefreshNode();
    }

    private void RefreshNode () {
        int count = ShipManager.instance.getShipCount();
        float temp = (count - 1) * m_nodeInterval;
        for(int i = 0; i < count; i++) {
            if(i >= m_listNode.Count) {
                Image node = Instantiate(m_listNode[0]);
                node.transform.parent = m_listNode[0].transform.parent;
                node.transform.localScale = m_listNode[0].transform.localScale;
                m_listNode.Add(node);
            }
            ImageUtil.SetSprite(m_listNode[i], (m_index == i + 1) ? m_stringNodeChoose : m_stringNodeChooseNot);
            m_listNode[i].transform.localPosition = new Vector3(i * m_nodeInterval - temp / 2.0f, 0);
        }
    }

    private void RefreshUpgrade () {
        AdditionItem ai = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyInfoByLevel(m_shipConfig.isGet() ? m_shipConfig.Iitem.Level - 1 : m_shipConfig.getMinLevel() - 1, 0));
        m_listProperty[0].text = ai.desc;

         ai = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyInfoByLevel(m_shipConfig.isGet() ? m_shipConfig.Iitem.Level - 1 : m_shipConfig.getMinLevel() - 1, 1));
        m_listProperty[1].text = ai.desc;
    }

    private void RefreshModel () {
        m_model.init(m_shipConfig.Iitem, false, EggState.Hatched);
    }

    private void RefreshButton () {
        if(m_shipConfig.isGet()) {
            m_buttonUnlock.InitPayConfig(null, () => {
                return m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel();
            }, m_stringUpgrade, m_stringUpgradeMax, m_shipConfig.getMaxLevel() - m_shipConfig.Iitem.Level);
        }
        else {
            m_buttonUnlock.InitPayConfig(m_shipConfig.getPayConfigIDUnlock(), () => { return true; }, m_stringUnlock);
        }
    }

    public void OnEnable () {
        GameEventDispatcher.addListener("ItemUpgradeEvent", onLevelEvent);
    }
    
    public void OnDisable () {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", onLevelEvent);
    }
    
    private void onLevelEvent(object sender, GameEvent evt)
    {
        ItemUpgradeEvent itemUpgradeEvent = (ItemUpgradeEvent)evt;
        Item item = ItemManager.instance.GetItem(itemUpgradeEvent.itemId);
        
        switch (item.tag)
        {
        case "ship":
            Refresh();
            break;
        }
    }

    public void OnClose () {
        UIManager.instance.HidePanel(c_name);
    }

    public void OnClickUnlockUpgrade () {
        Debug.Log("OnClickUnlockUpgrade");
        if(m_shipConfig.isGet()) {
            UIShipUpgrade.Show(m_shipConfig, 1000);
        }
        else {
            GameHelper.dealPay (m_shipConfig, DealReason.Buy, PayPosCustom.JudgeShipBuy);
        }
    }
    
    public void OnClickPreviousShip () {
        if(m_index <= 1) {
            m_index = ShipManager.instance.getShipCount();
        }
        else {
            m_index--;
        }
        Refresh();
    }
    
    public void OnClickNextShip () {
        if(m_index >= ShipManager.instance.getShipCount()) {
            m_index = 1;
        }
        else {
            m_index++;
        }
        Refresh();
    }

    public void OnClickStarGame() {
        if(m_shipConfig.isGet()) {
            setVal();
            hideAllPanel();
            ModelLevelUIController.ModelLevelImpl.EndEndless(); 
        }   
        else {
            UIUniversalView.Show("提 示", "是否购买当前船只", m_shipConfig.Iitem.spriteName, "是", "否", callback_ship, false, false, 1000);
        }
    }

    private void callback_ship (bool isOK) {
        if(isOK) {
            GameHelper.dealPay(m_shipConfig, DealReason.Buy, PayPosCustom.JudgeShipBuy, UIUniversalView.Hide);
        }
        else {
            UIUniversalView.Hide();
        }
    }

    private void setVal () {
        ShipManager.instance.setStartCoins (Mathf.Min(m_coinCost, ItemManager.instance.GetItem(ItemID.COINS_ID).Count));

        LogSender.SaveIntentPayInfo(PayReason.Free, 2, -1,-1, PayPos.JudgeShip);
        
        ItemManager.instance.UseItem(ItemID.COINS_ID, Mathf.Min(m_coinCost, ItemManager.instance.GetItem(ItemID.COINS_ID).Count));
        
        ShipManager.instance.setCurrentShipByItemID(m_shipConfig.itemID);
        GameDataManager.setVal(G_DataType.AddCoinsOnGame, -1);
        GameDataManager.setVal(G_DataType.QuitType, 2);
        DataController.instance.SaveGameData(RoleManager.instance.curRoleID);
    }

    private void hideAllPanel () {
        UIMain.Hide();
        UIModelShow.Hide();
        UIManager.instance.HidePanel(c_name);
    }

    public int m_coinCost;

    public void OnClickFish () {
        Debug.Log("OnClickFish");
        UIFish.Show();
    }

	public void OnClickOpenUrl()
	{
		#if UNITY_ANDROID
		AldeniaManager.instance.aldeniaSDK.openOldRank("giftReward", "normal");
		#endif
	}


}
