/*
 * Purchase page for a single role, reached through the static instance set in Awake. Show opens
 * the panel, loads the role's unlock price into m_Price and stores the callback; a successful
 * payment marks Is_Buy and closes, and OnClose reports Is_Buy to that callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 机甲熊大购买界面
/// </summary>
public class PushMechaBear : MonoBehaviour
{
    //组件
    public static PushMechaBear instance;
    public PayCostTip m_Price;

    public GameObject objLeftShootEffect;
    public GameObject objRightShootEffect;
    //变量
    private RoleAttr cur_RoleAttr;
    private PushMechaBearShow m_PushMechaBearShow;
    private bool Is_Buy = false;
    private void Awake()
    {
        instance = this;
    }

    public static void Show(CallBack_Void_B _callBack = null)
    {
        UIManager.instance.ShowPanel(UIPanelNames.PushMechaBear);
        // Relies on Awake having set instance by the time ShowPanel returns.
        instance.RefreshPage();
        instance.m_CallBack = _callBack;
    }

    private void RefreshPage()
    {
        // Role 105 (the one IsBuyMechaBear checks) is the role this page sells; its unlock price config sets the shown cost.
        cur_RoleAttr = RoleManager.instance.getRoleAttr((int)ItemIDCustom.Role6);
        PayConfigItem config = PayConfigManager.getPayConfig(cur_RoleAttr.unlockPayConfigId);
        m_Price.setPayCost(config);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.PushMechaBear);

        if (m_CallBack != null)
        {
            m_CallBack(Is_Buy);
        }
    }

    public void OnClickBuyRole()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "推送机甲熊大界面", "购买按钮", "");

        // Pays for the role attributes loaded by RefreshPage, so Show must run before a buy click.
        GameHelper.dealPay(cur_RoleAttr, DealReason.Button_Shop_Page, PayPosCustom.JiaJiaBearPopBuyButton, () => {
            Is_Buy = true; 
            OnClose();
        });
    }

    private CallBack_Void_B m_CallBack;

    /// <summary>
    /// Called through PushMechaBearAnimListener; shows both side effects together.
    /// </summary>
    public void ShowShootEffect()
    {
        objLeftShootEffect.SetActive(true);
        objRightShootEffect.SetActive(true);
    }
    public void HideShootEffect()
    {
        objLeftShootEffect.SetActive(false);
        objRightShootEffect.SetActive(false);
    }
}
