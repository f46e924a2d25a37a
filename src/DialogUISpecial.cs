/*
 * A confirmation dialog with a title, a description and buy or cancel buttons. Show opens it above
 * the current top panel and stores a callback, which OnClose invokes with whether buy was pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// 特殊用户界面
/// </summary>
public class DialogUISpecial : IptvPanel
{
    public static DialogUISpecial instance;

    public Text textTitle;
    public Text textDescribe;

    /// <summary>
    /// 是否购买
    /// </summary>
    private static bool is_Buy = false;
    private Action<bool> m_CallBack;
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示当前界面
    /// </summary>
    /// <param name="_title"></param>
    /// <param name="_describe"></param>
    /// <param name="_callBack"></param>
    public static void Show(string _title, string _describe, Action<bool> _callBack)
    {
        UIManager.instance.ShowPanel(UIPanelNames.DialogUISpecial, UIManager.instance.GetTopPanelZ() + 1000);
        instance.Refresh(_title, _describe);
        // A null callback leaves the previous one stored, so that earlier callback fires again on
        // the next close.
        if (_callBack != null)
        {
            instance.m_CallBack = _callBack;
        }
        is_Buy = false;
    }

    private void Refresh(string _title, string _describe)
    {
        textTitle.text = _title;
        textDescribe.text = _describe;
    }

    public void OnClickBuyBtn()
    {


        AldeniaManager.instance.logSender.SendPageLog(false, "特殊用户二次确认界面",
                   "确定按钮", "");
        // is_Buy must be set before OnClose, because OnClose passes its current value to the
        // callback.
        is_Buy = true;
        OnClose();
    }
    public void OnClickCancelBtn()
    {
        is_Buy = false;
        OnClose();
    }

    public override void Cancel()
    {
        base.Cancel();
        // Cancel also ends in OnClose, so the callback still runs, with is_Buy false unless buy
        // was pressed since Show.
        OnClose();
    }

	public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.DialogUISpecial, false);
        if (m_CallBack != null)
        {
            m_CallBack(is_Buy);
        }
    }
}
