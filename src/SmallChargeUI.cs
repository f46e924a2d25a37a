/*
 * Panel offering a small purchase pack from a given screen position. Show opens the panel, records
 * the position and counts one more push for it. The buy button logs the page, saves the pay intent
 * with a mapped position, starts the payment tagged "specialGiftBox", and closes the panel at
 * once. A successful payment result grants 20 of item 1 and 5000 of item 2.
 */
using UnityEngine;
using ValbeVo.FF;
using UnityEngine.UI;

public class SmallChargeUI : IptvPanel {

    public static SmallChargeUI instance;

    public Button OnClostButton;
    public Button OnBuyButton;

    int m_Pos = 0;

    public void Awake()
    {
        instance = this;
    }

    public static void Show(int pos)
    {
        UIManager.instance.ShowPanel(UIPanelNames.SmallChargeUI, 0);

        // Relies on Awake having set instance by the time ShowPanel returns.
        instance.m_Pos = pos;

        SmallChargeManager.instance.AddSmallPushCountByPos(pos, 1);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        OnClostButton.onClick.AddListener(OnClose);
        OnBuyButton.onClick.AddListener(OnBuyButtonClick);

    }

    public override void OnDisable()
    {
        base.OnDisable();
        OnClostButton.onClick.RemoveListener(OnClose);
        OnBuyButton.onClick.RemoveListener(OnBuyButtonClick);
    }


    /// <summary>
    /// Only the success flag is used; the two int arguments are ignored.
    /// </summary>
    void OnResult(bool param1, int param2, int param3)
    {
        if (param1)
        {
            ItemManager.instance.AddItem(1, 20);
            ItemManager.instance.AddItem(2, 5000);
            UIManager.instance.showAlertTip("恭喜您获得20钻石和5000金币");
            Debug.Log("succesc");
        }
        else
        {
            Debug.Log("fail");
        }

    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.SmallChargeUI, true);
    }

    public void OnBuyButtonClick()
    {
        var uiName = GetUINameByPosId((PushUIDesPos)m_Pos);
        var messagePos = GetSendMessagePos((PushUIDesPos)m_Pos);

        AldeniaManager.instance.logSender.SendPageLog(false,uiName+"超值礼包","购买按钮","超值礼包");

        LogSender.SaveIntentPayInfo((PayReason)LogSender.PayReason_SmallPackage, -1, -1, -1, messagePos);
        PaymentManager.instance.StartPayByTag(-1, "specialGiftBox", -1, OnResult);
        // Closes right after starting the payment; the outcome is handled only in OnResult.
        OnClose();
    }

	/// <summary>
	/// Screen name for the page log, e.g. ShopUI gives 商城界面超值礼包. Unlisted positions such as
	/// RiderSelectUI give an empty string, so the logged page is just 超值礼包.
	/// </summary>
	public string GetUINameByPosId(PushUIDesPos pos)
	{
		string str = "";

		switch (pos) {
		case PushUIDesPos.RoleSelectUI:
			str = "人物选择界面";
			break;
        case PushUIDesPos.WeaponSelectUI:
            str = "武器选择界面";
            break;
		case PushUIDesPos.LevelSelectUI:
			str = "关卡选择界面";
			break;
		case PushUIDesPos.PetSelectUI:
			str = "宠物选择界面";
			break;
		case PushUIDesPos.ShopUI:
			str = "商城界面";
			break;
		case PushUIDesPos.LevelResultUI:
			str = "关卡结算界面";
			break;

        default:
            break;
		}

		return str;
	}

    /// <summary>
    /// Pay position saved with the intent; None and any unlisted value give Custom_Null.
    /// </summary>
    public PayPosCustom GetSendMessagePos(PushUIDesPos pos)
    {
        switch (pos)
        { 
            case PushUIDesPos.None:
                return PayPosCustom.Custom_Null;
            case PushUIDesPos.RoleSelectUI:
                return PayPosCustom.Custom_RoleSelectUI;
            case PushUIDesPos.WeaponSelectUI:
                return PayPosCustom.Custom_WindowsUI;
            case PushUIDesPos.LevelSelectUI:
                return PayPosCustom.Custom_InSmallChargeUIType4;
            case PushUIDesPos.PetSelectUI:
                return PayPosCustom.Custom_PetSelectUI;
            case PushUIDesPos.ShopUI:
                return PayPosCustom.Custom_GoldShopUI;
            case PushUIDesPos.LevelResultUI:
                return PayPosCustom.Custom_AutoBoxNoticeUI;
            case PushUIDesPos.RiderSelectUI:
                return PayPosCustom.Custom_RoleUI;
            default:
                return PayPosCustom.Custom_Null;
        }
    }
}
