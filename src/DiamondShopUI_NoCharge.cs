/*
 * Shop panel with two reward-video buttons, one for coins and one for diamonds. Cancel and the
 * close button both hide it through OnClose.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondShopUI_NoCharge : IptvPanel
{
    public void OnClickCoinVedio()
    {
        IosFreeVideoManager.PlayVideo(-11, (int)ItemID.Coin, 5000);
    }

    public void OnClickDiamondVedio()
    {
        IosFreeVideoManager.PlayVideo(-12, (int)ItemID.Diamond, 20);
    }

    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.DiamondShopUI, false);
    }
}
