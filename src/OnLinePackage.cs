/*
 * Panel that grants a once-per-day reward of 500 coins. The last claim date is saved under
 * "OnlinePackageTime", and a claim is allowed only on a later day. Either button hides the panel,
 * and each one then starts a different payment setup call.
 */
using System;
using System.Globalization;
using ValbeVo.FF;
using UnityEngine;
using UnityEngine.UI;

public class OnLinePackage : IptvPanel
{
	public Button getButton;
	public Button closeButton;

	public override void OnEnable()
	{
		base.OnEnable();
		getButton.onClick.AddListener(OnGetClicked);
		closeButton.onClick.AddListener(OnClosed);
    }
	public override void OnDisable()
	{
		base.OnDisable();
		getButton.onClick.RemoveListener(OnGetClicked);
		closeButton.onClick.RemoveListener(OnClosed);
    }

    bool isCanGet
    {
        get
        {
            DateTime dt = DateTime.Today;
            // The default is yesterday, so a first-ever claim succeeds. Reading this property also
            // saves today's date when it returns true, so a second read on the same day returns
            // false.
            if (dt  > DateTime.ParseExact(PlayerUtils.GetString("OnlinePackageTime", DateTime.Today.AddDays(-1).ToString("MM/dd/yyyy")), "MM/dd/yyyy", CultureInfo.CurrentCulture))
            {
                PlayerUtils.Save("OnlinePackageTime", DateTime.Today.ToString("MM/dd/yyyy"));
                return true;
            }
            return false;
        }
    }

    private void OnGetClicked()
    {
        if (isCanGet)
        {
            ItemManager.instance.AddItem(ItemID.Coin, 500);
            UIManager.instance.showAlertTip("成功领取金币x500!");
        }
        else {
            UIManager.instance.showAlertTip("今日已领取该礼包!");
        }
        // Any exception from hiding the panel or from the payment calls is swallowed, so the
        // reward already granted stands.
        try
        {
            UIManager.instance.HidePanel(UIPanelNames.OnLinePackage, false);
            DataController.instance.InitPaySDKDelay();
			PaymentManager.instance.paymentSdk.SetMobileNet(true);
        }
        catch (Exception)
        {
        }
    }

    private void OnClosed()
    {
        UIManager.instance.HidePanel(UIPanelNames.OnLinePackage, false);
		PaymentManager.instance.paymentSdk.InitOperator();
	}
}
