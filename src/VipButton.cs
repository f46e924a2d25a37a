/*
 * Opens the VIP panel from a button and logs which page the click came from.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipButton : MonoBehaviour {
    public Button OpenVipButton;//打开VIP面板的按钮
    public PayPosCustom BkgPage;//后台定义的pos
    public void OnEnable()
    {
        OpenVipButton.onClick.AddListener(OnVipButtonClicked);
    }

    public void OnDisable()
    {
        OpenVipButton.onClick.RemoveListener(OnVipButtonClicked);
    }

    private void OnVipButtonClicked()
    {
        if (MainUI.instance != null && !MainUI.instance._toggle.isOn)//在准备界面时，如果点击VIP按钮，拉下来
        {
            MainUI.instance.ShowTip();
        }
        else
        {
            // Set before ShowPanel, so it already holds this page's pos when the VIP panel opens.
            VIPUI.BeforePos = BkgPage;
            AldeniaManager.instance.logSender.SendPageLog(false, BkgPage.ToString(), "VIP按钮", "");
            UIManager.instance.ShowPanel(UIPanelNames.VIPUI, UIManager.instance.GetTopPanelZ() + 500);
        }
    }
}
