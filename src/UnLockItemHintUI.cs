using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prompt offering to unlock one item: its icon, name, description and unlock price. The answer
/// goes to the caller's callback, which starts the payment itself. Confirm hides the panel only
/// while isCloseUI is true; callers that want it kept open until their payment succeeds clear the
/// flag before Show and hide the panel themselves. Hiding sets the flag back to true.
/// </summary>
public class UnLockItemHintUI : IptvPanel
{
    public static UnLockItemHintUI instance;
    public static bool isCloseUI = true;

    public Image ItemImage;
    public Text ItemNameText;
    public Text DescriptionText;
    public Button ConfirmButton;
    public Button CancelButton;
    public PayCostTip payTip;

    private static Item s_Item;
    private static int s_PayConfigID;
    private static CallBack_Void_B s_CallBack;
    private static PayPosCustom s_PayPos;
    private static string s_Description;
    private static bool s_IsGift;

    /// <summary>
    /// description null shows the item's own description. isGift is passed on to the price tip.
    /// </summary>
    public static void Show(Item item, int payConfigID, CallBack_Void_B callback, PayPosCustom pos, string description = null, bool isGift = false)
    {
        s_Item = item;
        s_PayConfigID = payConfigID;
        s_CallBack = callback;
        s_PayPos = pos;
        s_Description = description;
        s_IsGift = isGift;
        UIManager.instance.ShowPanel(UIPanelNames.UnLockItemHintUI, UIManager.instance.GetTopPanelZ() + 1);
    }

    public void Awake()
    {
        instance = this;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        ConfirmButton.onClick.AddListener(OnConfirmButtonClicked);
        CancelButton.onClick.AddListener(OnCancelButtonClicked);
        Refresh();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        ConfirmButton.onClick.RemoveListener(OnConfirmButtonClicked);
        CancelButton.onClick.RemoveListener(OnCancelButtonClicked);
        isCloseUI = true;
    }

    private void Refresh()
    {
        ImageUtil.SetSprite(ItemImage, s_Item.spriteName);
        ItemNameText.text = s_Item.name;
        DescriptionText.text = s_Description ?? s_Item.description;
        payTip.setPayCost(s_PayConfigID, s_IsGift);
    }

    private void OnConfirmButtonClicked()
    {
        bool isClose = isCloseUI;
        CallBack_Void_B callback = s_CallBack;
        if (isClose)
        {
            s_CallBack = null;
            UIManager.instance.HidePanel(UIPanelNames.UnLockItemHintUI);
        }
        if (callback != null)
        {
            callback(true);
        }
    }

    /// <summary>
    /// The callback is cleared before it is called, so a cancel answers the caller only once.
    /// </summary>
    private void OnCancelButtonClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "解锁物品提示界面", "关闭按钮", s_PayPos.ToString());
        CallBack_Void_B callback = s_CallBack;
        s_CallBack = null;
        UIManager.instance.HidePanel(UIPanelNames.UnLockItemHintUI);
        if (callback != null)
        {
            callback(false);
        }
    }

    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }

    private void OnClose()
    {
        OnCancelButtonClicked();
    }
}
