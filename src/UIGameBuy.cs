/*
 * Runs a purchase panel opened from a level result or during play. The type passed to Show decides
 * where closing leads. Type 0 reopens the level result panel and type 1 resumes the game. The buy
 * click branches on the item's tag to start the unlock payment for a role, rider or equipment.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameBuy : MonoBehaviour {
    private const string c_name = "UIGameBuy";
    public static UIGameBuy instance = null;
    protected int m_type = 0;
    private Item m_item;

    public void Awake()
    {
        instance = this;
    }

    public static void Show(int id,int type = 0)
    {
        UIManager.instance.ShowPanel(c_name);
        instance.init(id, type);
    }

    public void OnEnable()
    {
        // The listener is added when the panel is enabled and removed when it is disabled, so it
        // only gets events while the panel is visible.
        GameEventDispatcher.addListener("ItemUpgradeEvent", onLevelEvent);
    }

    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", onLevelEvent);
    }

    void onLevelEvent(object sender, GameEvent evt)
    {
    }

    protected void init(int id, int type)
    {
        m_type = type;
    }

    public void OnClose()
    {
        onClickClose();
    }

    public virtual void onClickClose()
    {
        UIManager.instance.HidePanel(c_name);
        // The panel is hidden before the follow-up screen or game resumes. Any type other than 0
        // or 1 only hides the panel.
        switch (m_type)
        {
            case 0:
                UI_ModelLevelResultPanel.ShowAfterBuy();
                break;
            case 1:
                BRAREDORInterface.instance.ResumeGame();
                break;
        }
    }

	public void onClickBuyInGame()
	{
		LogSender.SaveIntentPayInfo(PayReason.Clear, m_item.itemId, -1, -1, PayPos.ClearUI, "");

		// The tag must exactly match "role", "rider" or "equipment". Any other tag logs the pay
		// intent and starts no payment.
		if (m_item.tag.Equals("role"))
		{
			RoleAttr attr = RoleManager.instance.getRoleAttr(m_item.itemId);
			// A count of zero or less means the role is not owned yet, so only then does the
			// unlock payment start.
			if (m_item.Count <= 0)
			{
				RoleAttr attr2 = RoleManager.instance.getRoleAttr(m_item.itemId);
				GameHelper.dealPay(attr2.getPayConfigIDUnlock(), attr2, attr2.minLevel, DealReason.Unlock, PayPosCustom.RolePay, null);
			}
		}
		else if (m_item.tag.Equals("rider"))
		{
			Rider rider = RiderManager.instance.getRider(m_item.itemId);
			PayConfigItem payConfig = PayConfigManager.getPayConfig(rider.unlockPayItemId);
			RiderUpgradeManager.dealPay(payConfig, (ItemID)m_item.itemId, rider.minLevel, DealRiderReason.Unlock, false);
		}
		else if (m_item.tag.Equals("equipment"))
		{
			int coinBegin = GameDataManager.getVali(G_DataType.Coin);
			EquipmentConfig attr = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId);
			GameHelper.dealPay(attr.getPayConfigIDUnlock(), attr, attr.minLevel, DealReason.Unlock, PayPosCustom.EquipPay, null);
			int coinEnd = GameDataManager.getVali(G_DataType.Coin);
		}
	}
}
