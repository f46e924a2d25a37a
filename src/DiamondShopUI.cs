/*
 * Pages a list of diamond shop offers across a fixed row of item slots. The first offer can be set
 * aside as a one-fen charge point. On iOS, ads-enabled Android, Is_Lenvov builds and in the
 * editor, two slots of the first page go to a video button. Awake loads the offers and the slot
 * count, and Start calls Show. The left and right buttons step currentPage with wrap-around and
 * call Show again. Show recomputes on every call whether the first offer is shown, what PageCount
 * is and which offer each slot holds. An item count change redraws the page once the first offer
 * has been paid for.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DiamondShopUI : IptvPanel
{
    /// <summary>
    /// Slots on screen; Show assumes at least six, because slots 4 and 5 are hidden on the first
    /// page when the video button is shown.
    /// </summary>
    public DiamondShopItem[] shopItems;

    public Button ExitButton;

    public Button ButtonLeft;
    public Button ButtonRight;
    
    [HowinInspectorLabel("1分计费点图片")]
    public GameObject objOneFen;
    //大额支付的按钮
    public GameObject mLargePayBtn;

    private int currentPage = 0;

    /// <summary>
    /// Zero-based index of the last page, not a count. Show sets it and OnSliderPetPage uses it as
    /// the wrap limit, so it stays 0 until Show has run.
    /// </summary>
    private int PageCount = 0;

    /// <summary>
    /// Always equal to shopItems.Length, set in Awake.
    /// </summary>
    private int ViewItemCount = 0;

    /// <summary>
    /// Offers in display order. Show reads items[0] on every call to price the one-fen charge
    /// point, so the list must not be empty.
    /// </summary>
    private List<DiamondShopAttribute> items;

    public GameObject objIosVedioBtn;

    /// <summary>
    /// Inspector switch; the first offer appears only when this is true and the other conditions in
    /// Show also hold.
    /// </summary>
    public bool ShowOneFen = false;

    public void Awake()
    {
        items = DiamondShopManager.getDiamondShopAttributes();

        ViewItemCount = shopItems.Length;
    }

    public void Start()
    {
        init();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // Paired with the removals in OnDisable so that re-enabling the panel does not attach a
        // second handler.
        GameEventDispatcher.addListener(GlobalEvent.ItemCountChangeEvent, OnItemCountChange);
        ButtonLeft.onClick.AddListener(OnButtonLeftClicked);
        ButtonRight.onClick.AddListener(OnButtonRightClicked);

        ExitButton.onClick.AddListener(OnExitButtonClicked);
    }

    /// <summary>
    /// Result of the last Show call; OnItemCountChange reads it to decide whether a redraw is
    /// needed.
    /// </summary>
    private bool isShowOneFen = false;

    void init()
    {   
        // The result of this call is discarded; the layout comes from Show alone.
        SmallChargeManager.instance.IsShowSmallPushUIByPos(SmallPushPos.SmallPushPosDiamond);
        Show();
    }

    IEnumerator StartShowSmallPackage()
    {
        // Waits one frame before showing the small charge UI at the diamond position.
        yield return 1;
        SmallChargeUI.Show(SmallPushPos.SmallPushPosDiamond);// 界面上的小额计费        
    }

    public override void OnDisable()
    {
        base.OnDisable();

        GameEventDispatcher.removeListener(GlobalEvent.ItemCountChangeEvent, OnItemCountChange);
        ButtonLeft.onClick.RemoveListener(OnButtonLeftClicked);
        ButtonRight.onClick.RemoveListener(OnButtonRightClicked);

        ExitButton.onClick.RemoveListener(OnExitButtonClicked);
    }

    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }

    public void OnItemCountChange(object sender, GameEvent evt)
    {
        // Events that arrive while the panel object is inactive are ignored.
        if (!gameObject.activeSelf)
            return;

        // A redraw is needed only if the first offer was on screen and has now been paid for at
        // least once. Show then drops that offer and shifts every later offer back one slot.
        if (isShowOneFen == true && PaymentManager.instance.GetPaySuccessTimes(PaymentManager.instance.getChargeConfig(ChargeType.Diamond, items[0].itemId, items[0].itemCount).chargeId) > 0)
        {
            Show();
        }

    }

    

    void Show()
    {
        int localCount = 0;
        int itemIndex = 0;
        int showCount = shopItems.Length;
        bool androidPlayer = DataController.Is_Lenvov || (Application.platform == RuntimePlatform.Android && GMGSDKAssist.isAdsOpen());
        bool bInEditor = Application.isEditor;


        // The video button is used on iOS, on Is_Lenvov builds, on Android with ads open, and in
        // the editor.
        bool isShowIIOsViewBtn = DataController.Is_IOS || androidPlayer  || bInEditor;
        if (currentPage == 0)
        {
            if (isShowIIOsViewBtn)
            {
                objIosVedioBtn.SetActive(true);
                //ios由于要播广告显示少冯个格子
                shopItems[4].gameObject.SetActive(false);
                shopItems[5].gameObject.SetActive(false);
                // The first page then holds two fewer offers and slots 4 and 5 stay hidden; later
                // pages loop over all slots again.
                showCount = shopItems.Length - 2;
            }
            else
            {
                objIosVedioBtn.SetActive(false);
            }
        }
        else
        {
            objIosVedioBtn.SetActive(false);
        }

        // The first offer is shown only to CM users of the payment SDK, outside both BaoxuanTong
        // channels, when it has never been paid for and the build is not iOS.
        isShowOneFen = ShowOneFen && PaymentManager.instance.paymentSdk.IsCMUser() && (GameDataManager.getCurrentChannel() != GameChannel.BaoxuanTong) && (GameDataManager.getCurrentChannel() != GameChannel.BaoxuanTong2) && PaymentManager.instance.GetPaySuccessTimes(PaymentManager.instance.getChargeConfig(ChargeType.Diamond, items[0].itemId, items[0].itemCount).chargeId) < 1 && !DataController.Is_IOS;
        Debug.LogError(" PaymentManager.instance.paymentSdk.IsCMUser()==" +  PaymentManager.instance.paymentSdk.IsCMUser());
        Debug.LogError(" GameDataManager.getCurrentChannel()()==" + GameDataManager.getCurrentChannel());
        Debug.LogError(" TImes" + PaymentManager.instance.GetPaySuccessTimes(PaymentManager.instance.getChargeConfig(ChargeType.Diamond, items[0].itemId, items[0].itemCount).chargeId));
        //计算当前有几多商品
        int totalCount = items.Count + ( isShowIIOsViewBtn? 2 : 0);
        //根据商品数量来设定页码按钮
        if (isShowOneFen)
        {
            //需要计算1分计费点的位置
            PageCount = (totalCount - 1)/shopItems.Length;
            
        }
        else
        {
            //需要计算1分计费点的位置
            PageCount = (totalCount - 1 - 1) / shopItems.Length;
        }
        // PageCount above counts the video button as two offers and subtracts one more when
        // items[0] is skipped. With 6 slots, 10 offers and the video button, totalCount is 12 and
        // PageCount is 11/6 = 1 or 10/6 = 1, giving pages 0 and 1.
        for (int i = 0; i < showCount; i++)
        {
            //如果需要显示1分计费点
            if (isShowOneFen)
            {
                if (currentPage >0 )
                {
                    // A later page starts after the offers shown on earlier pages. With 6 slots
                    // and the video button, page 0 shows items 0 to 3, so slot 0 of page 1 gets 0
                    // + 0 + 4 = 4.
                    itemIndex = i + ((currentPage - 1) * ViewItemCount) + (isShowIIOsViewBtn ? ViewItemCount - 2 : ViewItemCount);
                }
                else
                {
                    itemIndex = i + (currentPage * ViewItemCount);
                }
                if (itemIndex < items.Count)
                {
                    shopItems[i].gameObject.SetActive(true);
                    
                    if (currentPage == 0)
                    {
                        // The one-fen image is shown only on the first page, where items[0] sits
                        // in slot 0.
                        objOneFen.SetActive(true);
                    }
                    else
                    {
                        objOneFen.SetActive(false);
                    }
                    shopItems[i].ShowAttribute(items[itemIndex]);
                }
                else
                {
                    shopItems[i].gameObject.SetActive(false);
                }
                
            }

            else
            {
                if (currentPage > 0)
                {
                    // Each index is one higher because items[0] is skipped. With 6 slots and the
                    // video button, page 0 shows items 1 to 4, and slot 0 of page 1 gets 0 + 1 + 0
                    // + 3, plus 1, which is 5.
                    itemIndex = i + 1 + ((currentPage - 1) * ViewItemCount) + (isShowIIOsViewBtn ? ViewItemCount - 3 : ViewItemCount);
                    if (isShowIIOsViewBtn)
                    {
                        itemIndex++;
                    }
                }
                else
                {
                    // This branch runs only when isShowOneFen is false, so the ternary adds 0 and
                    // slot i shows items[i + 1].
                    itemIndex = i + 1 + (currentPage * ViewItemCount) + (isShowOneFen ? -1 : 0);
                }
                if (itemIndex < items.Count)
                {
                    shopItems[i].gameObject.SetActive(true);
                    objOneFen.SetActive(false);
                    shopItems[i].ShowAttribute(items[itemIndex]);
                }
                else
                {
                    // Slots past the end of the list are hidden, so the last page may be partly
                    // empty.
                    shopItems[i].gameObject.SetActive(false);
                }
            }
        }
    }

    void OnExitButtonClicked()
    {
        RoleUI.instance.ShowPhySys();
        UIManager.instance.HidePanel(UIPanelNames.DiamondShopUI,true);
    }

    public void OnButtonLeftClicked()
    {
        OnSliderPetPage(true);
    }

    public void OnButtonRightClicked()
    {
        OnSliderPetPage(false);
    }


    public void OnSliderPetPage(bool isLeft)
    {
        int index = currentPage;
        if (isLeft)
        {
            index--;
        }
        else
        {
            index++;
        }

        // Stepping left from page 0 wraps to the last page, and stepping right past PageCount
        // wraps to page 0.
        if (index < 0)
        {
            index = PageCount;
        }

        if (index > PageCount)
        {
            index = 0;
        }

        currentPage = index;


        Show();
    }

    void OnClose()
    {
        // Cancel and the Android and iOS video callbacks close the panel the same way the exit
        // button does.
        OnExitButtonClicked();
    }

    public void OnClickPlayVideoBtn()
    {
        // Android is checked first, so an Is_Lenvov build running on Android takes the Android
        // branch.
        if (Application.platform == RuntimePlatform.Android)
        {
            GMGSDKAssist.AndroidPlayVideo((int)PayPosBusiness.DiamondFill, 1, 10, OnClose);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer || DataController.Is_IOS)
        {
            IosFreeVideoManager.PlayVideo((int)PayPosBusiness.DiamondFill, 1, 10, OnClose);
        }
        else if (DataController.Is_Lenvov)
        {
            SDKManager.instance.sdkInstance.ShowVideo((result) =>
            {
                if (result)
                {
                    // This branch adds 10 diamonds directly on success and leaves the panel open,
                    // unlike the Android and iOS branches, which pass OnClose.
                    ItemManager.instance.AddItem(ItemID.Diamond, 10);
                }
                else
                {
                    UIManager.instance.showAlertTip("视频未加载完毕或播放失败！");
                }
            });
        }
        else
        {
            UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
        }
    }
}
