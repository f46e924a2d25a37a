/*
 * Drives a single-instance upgrade panel for one ship. Show opens the panel through UIManager and
 * hands it a ShipConfig; Refresh then fills in the name, the two pay buttons, and the current and
 * next values of two properties from the ship's item level. Upgrade clicks go through
 * GameHelper.dealPay, and the panel redraws when an ItemUpgradeEvent for the same item arrives
 * while it is enabled. Closing hides the panel and fires the optional callback once.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIShipUpgrade : MonoBehaviour {
    private const string c_name = "UIShipUpgrade";
    /// <summary>
    /// Set in Awake, so Show relies on the panel having awoken before it is called.
    /// </summary>
    private static UIShipUpgrade instance;
    private ShipConfig m_shipConfig;

    public Text m_labelPropertyWeightCurrecent;
    public Text m_labelPropertyWeightNext;
    
    public Text m_labelPropertyHitCurrecent;
    public Text m_labelPropertyHitNext;

    public ButtonPayConfig m_buttonUpgrade;
    public string m_stringUpgrade;
    public string m_stringUpgradeMax;


    public ButtonPayConfig m_buttonQuickUpgrade;
    public string m_stringQuickUpgrade;
    public string m_stringQuickUpgradeMax;

    public Text m_labelName;

    /// <summary>
    /// Optional action run when the panel closes, at most once per Show.
    /// </summary>
    private CallBack_Void m_callback;

    public void Awake() {
        instance = this;
    }

    public static void Show(ShipConfig config, int depth = -1, CallBack_Void callback = null) {
        // A depth of -1 opens the panel without a z-order. Any other value places it that many
        // steps above the current top panel; for example, a depth of 1000 over a top Z of 5 gives
        // 1005.
        if(depth == -1) {
            UIManager.instance.ShowPanel(c_name);
        }
        else {
            UIManager.instance.ShowPanel(c_name, UIManager.instance.GetTopPanelZ() + depth);
        }
        
        instance.init (config, callback);
    }

    private void init (ShipConfig config, CallBack_Void callback) {
        m_shipConfig = config;
        m_callback = callback;
        Refresh();
    }

    private void Refresh () {
        RefreshName();
        RefreshButton();
        RefreshPropertyHit();
        RefreshPropertyWeight();
    }

    private void RefreshPropertyWeight () {
        // Levels start at 1 while property rows are indexed from 0, so level 3 reads row 2 for the
        // current value and row 3 for the next one.
        AdditionItem ai = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyInfoByLevel(m_shipConfig.Iitem.Level - 1,0)); 
        m_labelPropertyWeightCurrecent.text = ai.desc;

        // At max level there is no next value, so the whole next-value row is hidden.
        if(m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel()) {
            m_labelPropertyWeightNext.transform.parent.gameObject.SetActive(true);
            ai = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyInfoByLevel(m_shipConfig.Iitem.Level,0)); 
            m_labelPropertyWeightNext.text = ai.descList[1];
        }
        else {
            m_labelPropertyWeightNext.transform.parent.gameObject.SetActive(false);
        }
    }

    private void RefreshPropertyHit () {
        // Same layout as the weight property, but reads property column 1 instead of 0.
        AdditionItem ai = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyInfoByLevel(m_shipConfig.Iitem.Level - 1,1));
        m_labelPropertyHitCurrecent.text = ai.desc;

        if(m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel()) {
            m_labelPropertyHitNext.transform.parent.gameObject.SetActive(true);
            ai = AdditionManager.instance.GetAddition(m_shipConfig.getPropertyInfoByLevel(m_shipConfig.Iitem.Level, 1)); 
            m_labelPropertyHitNext.text = ai.descList[1];
        }
        else {
            m_labelPropertyHitNext.transform.parent.gameObject.SetActive(false);
        }
    }

    private void RefreshName () {
        m_labelName.text = m_shipConfig.Iitem.name;
    }

    private void RefreshButton () {
        // Each button gets a predicate that reports whether another level remains, paired with a
        // normal label and a max label.
        m_buttonUpgrade.InitPayConfig (m_shipConfig.getPayConfigIDUpgradeByLevel(m_shipConfig.Iitem.Level - 1), () => m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel(), m_stringUpgrade, m_stringUpgradeMax);

        m_buttonQuickUpgrade.InitPayConfig (m_shipConfig.getPayConfigIDQuickUpgrade(), () => m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel(), m_stringQuickUpgrade, m_stringQuickUpgradeMax);
    }

    public void OnEnable () {
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }
    
    public void OnDisable () {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgradeEvent);
    }

    public void OnItemUpgradeEvent (object sender, GameEvent evt) {
        ItemUpgradeEvent itemUpgradeEvent = (ItemUpgradeEvent)evt;
        // Upgrades of other items are ignored.
        if(itemUpgradeEvent.itemId == m_shipConfig.itemID) {
            Refresh();
        }
    }

    public void OnClose () {
        UIManager.instance.HidePanel (c_name);
        if(m_callback != null) {
            m_callback();
            // Cleared so that a second close does not run it again.
            m_callback = null;
        }
    }

    public void OnClickUpgrade () {
        // Only owned ships below max level can be upgraded; any other click does nothing.
        if(m_shipConfig.isGet() && m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel()) {
            GameHelper.dealPay(m_shipConfig, DealReason.Upgrade, PayPosCustom.JudgeShipNormalUpgrade);
        }
    }

    public void OnClickQuickUpgrade () {
        if(m_shipConfig.isGet() && m_shipConfig.Iitem.Level < m_shipConfig.getMaxLevel()) {
            GameHelper.dealPay(m_shipConfig, DealReason.QuickUpgrade, PayPosCustom.JudgeShipNormalUpgrade);
        }
    }
}
