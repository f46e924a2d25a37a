/*
 * Queues purchase prompts and shows them one at a time, either as the role dialog or, when a
 * package id is given, as the package dialog. ShowDialog and ShowPackageDialog add to a static
 * queue and start the next prompt only when no dialog instance is enabled. showNext copies the
 * front entry into static fields that Awake and the button handlers read. Each answer goes to that
 * entry's callback, and CloseDialog hides the matching panel and moves on to the next queued
 * prompt.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ValbeVo.FF;

public class NeedToBuyRoleDialog : IptvPanel
{
	public int ItemIconType = 0;

    public struct NeedToBuyDialogAttr
    {
        public string msg;
        public CallBack_Void_B callback;
        public int payId;
        public int isPackage;

        public NeedToBuyDialogAttr(string showText, CallBack_Void_B callback, int payId = -1, int isPackage = -1)
        {
            this.msg = showText;
            this.callback = callback;
            this.payId = payId;
            this.isPackage = isPackage;
        }
    }

    /// <summary>
    /// First-in, first-out list of pending prompts; entries are always taken from index 0.
    /// </summary>
    static List<NeedToBuyDialogAttr> msgList = new List<NeedToBuyDialogAttr>();

    public Text DialogText;
    public Image PackageImage;
    public Image toHideImage;

    public Button ButtonCancel;
    public Button ButtonConfirm;

    public PayCostTip payTip;

    public static string showText;

    public static int payID = -1; // 大于0则要支付，不需要支付则为-1
    public static CallBack_Void_B callback;

	public static NeedToBuyRoleDialog instance;
    public static void ShowDialog(string showText, CallBack_Void_B callback, int payID = -1)
    {
        msgList.Add(new NeedToBuyDialogAttr(showText, callback, payID));

        if (instance != null)
        {
        }
        else showNext();
    }

    /// <summary>
    /// A value of -1 means a plain role prompt; any other value is the package id, which chooses
    /// the panel and the icon.
    /// </summary>
    static int isPackage;
    public static void ShowPackageDialog(string showText, CallBack_Void_B callback, int packageID, int payID)
    {
        msgList.Add(new NeedToBuyDialogAttr(showText, callback, payID, packageID));

        if (instance != null)
        {
        }
        else showNext();
    }

    static void showNext()
    {
        if (msgList.Count > 0)
        {
            showText = msgList[0].msg;
            payID = msgList[0].payId;
            callback = msgList[0].callback;
            isPackage = msgList[0].isPackage;

            msgList.Remove(msgList[0]);

            PayConfigItem payconfig = PayConfigManager.getPayConfig(payID);

            // If the price can be paid in fragments and the player already holds enough, the
            // purchase is accepted without showing anything. For example, a price of 10 with 12
            // fragments on hand.
            if (payconfig.priceInFragment > 0)
            {
                if (ItemManager.instance.GetItem(payconfig.buyInFragmentId).Count >= payconfig.priceInFragment)
                {
                    // 道具足够，直接购买
                    callback(true);
                    CloseDialog();
                    return;

                }
            }

            if (isPackage == -1)
            {
                UIManager.instance.ShowPanel(UIPanelNames.NeedBuyRoleDialogUI, 0);
            }
            else
            {
                UIManager.instance.ShowPanel(UIPanelNames.BuyPackageDialogUI, 0);
            }
        }
    }

    public void Awake()
    {
        // Reads the static fields filled by showNext, so showNext must have run before this panel
        // is created.
        DialogText.text = showText;
        if (payTip == null)
        {
            payTip = ButtonConfirm.gameObject.GetComponent<PayCostTip>();
        }

        if (isPackage != -1)
        {
            toHideImage.gameObject.SetActive(false);
            if (ItemIconType == 1)
            {
                // With ItemIconType 1 the sprite name is built from the package id, e.g.
                // "v4_packageicon3" for id 3; otherwise the item's own sprite is used.
                ImageUtil.SetSprite(PackageImage, "v4_packageicon" + isPackage);
            }
            else
            {
                ImageUtil.SetSprite(PackageImage, ItemManager.instance.GetItem(isPackage).spriteName);
            }
            PackageImage.gameObject.SetActive(true);
        }

        payTip.setPayCost(payID);

        if (RoleUI.forbidStartBtnDoubleClick) RoleUI.forbidStartBtnDoubleClick = false;
    }

	public override void OnEnable()
	{
		base.OnEnable();
		// While instance is non-null, ShowDialog only queues, so new prompts wait until this panel
		// is disabled or closed.
		instance = this;

		ButtonCancel.onClick.AddListener(OnButtonCancelClicked);
        ButtonConfirm.onClick.AddListener(OnButtonConfirmClicked);
	}
	public override void OnDisable()
	{
		base.OnDisable();
		instance = null;

		ButtonCancel.onClick.RemoveListener(OnButtonCancelClicked);
        ButtonConfirm.onClick.RemoveListener(OnButtonConfirmClicked);
    }

    void OnButtonConfirmClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "购买角色提示框界面", "购买按钮", "");
        callback(true);
        CloseDialog();
    }

    static void CloseDialog()
    {
        if (isPackage == -1)
        {
            UIManager.instance.HidePanel(UIPanelNames.NeedBuyRoleDialogUI, true);
        }
        else
        {
            UIManager.instance.HidePanel(UIPanelNames.BuyPackageDialogUI, true);
        }
        // Continues the queue, so prompts added while one was open are shown back to back.
        if (msgList.Count > 0)
        {
            showNext();
        }
    }

    void OnButtonCancelClicked()
    {
        callback(false);
        CloseDialog();
    }

    void OnClose()
    {
        OnButtonCancelClicked();
    }

    /// <summary>
    /// Closes without calling the callback, so the caller receives neither true nor false.
    /// </summary>
    public void OnClickClosePage()
    {
        CloseDialog();
    }
}
