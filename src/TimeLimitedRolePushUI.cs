/*
 * Queues offers to buy a time-limited role and shows them one panel at a time. ShowDialog adds a
 * request and opens the next one only when no panel instance is enabled. showNext moves the first
 * request into static fields, which Awake reads to fill the labels. Either button reports the
 * choice through the stored callback, closes the dialog and shows the next queued request.
 */
using ValbeVo.FF;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TimeLimitedRolePushUI : MonoBehaviour
{
    private static List<TimeLimitedRolePushDialogAttr> msgList =
        new List<TimeLimitedRolePushDialogAttr>();

    public Text CostText;

    public Text TimeText;

    public Button ButtonCancel;

    public Button ButtonConfirm;

    public static int LimitHour;

    public static IPayData paydata;

    public static CallBack_Void_B callback;

    /// <summary>
    /// Set while a panel is enabled and cleared when it is disabled; while it is set, ShowDialog
    /// only queues.
    /// </summary>
    public static TimeLimitedRolePushUI instance;

    public struct TimeLimitedRolePushDialogAttr
    {
        public int LimitHour;
        public IPayData paydata;
        public CallBack_Void_B callback;

        public TimeLimitedRolePushDialogAttr(int limitHour, IPayData paydata, CallBack_Void_B callback)
        {
            this.LimitHour = limitHour;
            this.paydata = paydata;
            this.callback = callback;
        }
    }

    public static void ShowDialog(int limitHour, IPayData paydata, CallBack_Void_B callback)
    {
        msgList.Add(new TimeLimitedRolePushDialogAttr(limitHour, paydata, callback));

        if (instance != null)
            return;
        showNext();
    }

    /// <summary>
    /// 弹出下一个
    /// </summary>
    static void showNext()
    {
        if (msgList.Count > 0)
        {
            // The request is removed before the panel opens, so each one is shown once, in arrival
            // order.
            LimitHour = msgList[0].LimitHour;
            paydata = msgList[0].paydata;
            callback = msgList[0].callback;
            msgList.Remove(msgList[0]);
            UIManager.instance.ShowPanel("currentUI/TimeLimitedRolePushUI", 0);
        }
    }

    public void Awake()
    {
        TimeText.text = LimitHour + "小时";
        CostText.text = "只需" + DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(paydata.getPayConfigIDUnlock()), true) + "即可购买!";
    }

    public void OnEnable()
    {
        instance = this;
        ButtonCancel.onClick.AddListener(OnButtonCancelClicked);
        ButtonConfirm.onClick.AddListener(OnButtonConfirmClicked);
    }

    public void OnDisable()
    {
        instance = null;
        ButtonCancel.onClick.RemoveListener(OnButtonCancelClicked);
        ButtonConfirm.onClick.RemoveListener(OnButtonConfirmClicked);
    }
    private void OnButtonConfirmClicked()
    {
        // Hands the payment to the pay helper, then reports true to the callback as soon as that
        // call returns.
        GameHelper.dealPay(paydata, DealReason.Custom, PayPosCustom.Role_TimeLimited);
        callback(true);
        CloseDialog();
    }

    private static void CloseDialog()
    {
        // Hides the panel registered as "currentUI/DialogUI", then opens the next queued request
        // if there is one.
        UIManager.instance.HidePanel("currentUI/DialogUI", true);
        if (msgList.Count > 0)
        {
            showNext();
        }
    }

    private void OnButtonCancelClicked()
    {
        callback(false);
        CloseDialog();
    }

}
