/*
 * Push-gift panel whose data sits in a static PushResult shared by the static entry points and the
 * instance. TryShowPushPanel must run first: it fills msg from PushManager for the level read from
 * LEVEL_PLAYING, then opens the panel unless the result is a package gift. Start and the buy
 * handler then read that same msg, and buying passes OnClose to GameHelper.dealPay as its
 * callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushUI : MonoBehaviour
{
    private static PushResult msg;

    public UIModelHelper m_model;
    public Button payButton;
    public Button closeButton;
    public Image packageImage;


    //显示
    public static void Show(PushPageType pageType, PushGiftType type, int itemID , bool isWin = false,int depth = -1)
    {
        GameUI.OnGameFail();
    }

    void init(PushPageType pageType, PushGiftType type, int itemID, bool isWin = false, bool isPayDialog = false)
    {

    }


    //关闭页面
    public static void Hide(bool destroy = false)
    {
        Debug.Log("Hide PushUI");
		UIManager.instance.HidePanel(UIPanelNames.PushUI, destroy);
    }

   
    public static void ShowPageAsPayDialog(PushGiftType type, int itemId, int depth = -1)
    {
    }

    public static void TryShowPushPanel(bool isWin)
    {
        InitAttribute(  isWin);
        showPanel();
    }

    private static void InitAttribute(bool isWin)
    {
        
        int nextLevel = GameDataManager.getVali(G_DataType.LEVEL_PLAYING); 

       
        msg = PushManager.getPushItem(nextLevel, isWin, false).getPushResult(PushPos.NONE);
    }

    private static void showPanel()
    {
        if (msg.isPackageGift)
        {
        }
        else
        {
            UIManager.instance.ShowPanel(UIPanelNames.PushUI);
        }
    }

	public void Start() {
        if (msg.isPackageGift)
        {
        }
        else
        {
            m_model.init(msg.itemId, false, false, true);
        }
    }
    //点击充值按钮
    public void OnBuyButtonClicked()
    {

        if (msg.isPackageGift)
        {
        }
        else
        {
            // OnClose is handed to dealPay as its callback.
            GameHelper.dealPay(msg.payData, DealReason.推送礼包_大礼包关卡胜利界面, PayPosCustom.关卡成功_推送礼包, OnClose);
        }

    }

    public void OnClose()
    {
        // Hides with destroy set to true, so the panel is not kept for reuse.
        UIManager.instance.HidePanel(UIPanelNames.PushUI,true);
    }

    /// <summary>
    /// Buttons are wired here and unwired in OnDisable, so reopening the panel does not stack
    /// listeners.
    /// </summary>
    public void OnEnable()
    {
        payButton.onClick.AddListener(OnBuyButtonClicked);
        closeButton.onClick.AddListener(OnClose);
    }

    public void OnDisable()
    {
        payButton.onClick.RemoveListener(OnBuyButtonClicked);
        closeButton.onClick.RemoveListener(OnClose);
    }


}
