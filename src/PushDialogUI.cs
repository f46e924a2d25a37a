/*
 * Offers one pushed item in a dialog: ShowPushDialog stores the request statically and opens the
 * panel, Start fills price, two texts and a model from it, and buying or closing hides the panel
 * and raises the closed event with whether a payment succeeded.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushDialogUI : IptvPanel
{
    public Text[] DialogText;
    public Button BuyButton;
    public UIModelHelper uiModel;
    public Button CloseButton;

    private static PushResult _result;
    /// <summary>
    /// Cleared in Start and set only by the payment success callback.
    /// </summary>
    private bool isBuyedItem;

    /// <summary>
    /// Static request slot; Start reads it, so it must be set before the panel is shown.
    /// </summary>
    public static void ShowPushDialog(PushResult result)
    {
        _result = result;
        UIManager.instance.ShowPanel(UIPanelNames.PushDialogUI);
    }

    public void Start()
    {
        isBuyedItem = false;
        BuyButton.GetComponent<PayCostTip>().setPayCost(_result.payData.getPayConfigIDUnlock());
        // Expects at least two dialog strings and two Text fields.
        DialogText[0].text = _result.PushDialogStrings[0];
        DialogText[1].text = _result.PushDialogStrings[1];
        uiModel.init(_result.itemId, false, false, true,-100);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Removed again in OnDisable, so re-enabling never stacks handlers.
        BuyButton.onClick.AddListener(OnBuyButtonClicked);
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        BuyButton.onClick.RemoveListener(OnBuyButtonClicked);
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
    }

    public void OnBuyButtonClicked()
    {
		GameHelper.dealPay(_result.payData,DealReason.Button_Shop_Page, PayPosCustom.pushDialog,()=>
        {
            isBuyedItem = true;
            // Reuses the close path, so the closed event reports a purchase.
            OnCloseButtonClicked();
        });
    }

    public void OnCloseButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.PushDialogUI);
        // Reads the static request, so it reports whichever request was stored last.
        PushManager.PackagePushClosedEvent.Invoke(_result.itemId, isBuyedItem);
    }

    void OnClose()
    {
        OnCloseButtonClicked();
    }
}
