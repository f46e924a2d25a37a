/*
 * A gift popup that first offers free items and, for type 2, switches to a paid package after the
 * free claim. Show resets the state, and each Refresh adds one to showCount, which gates both
 * closing and the switch to the paid view. Button listeners are attached in OnEnable and removed
 * in OnDisable. A successful purchase through GameHelper.dealPay hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using ValbeVo;


public enum DoublePushState
{
    FreeItems,
    PayItems
}

public class DoublePushGiftUI : IptvPanel
{
    public static DoublePushGiftUI instance;
    public Button GetFreeButton;
    public Button PayButton;
    public Button ClosetButton;

    public Text Titel;

    public GameObject FreeArea;
    public GameObject PayArea;

    PayPosCustom mPos;
    /// <summary>
    /// Only the value 2 leads to the paid view. Any other value keeps the free view, even in the
    /// PayItems state.
    /// </summary>
    int mType = 1;

    DoublePushState mState = DoublePushState.FreeItems;

    int showCount;

    public void Awake()
    {
        instance = this;
    }
    public static void Show(int type = 1,PayPosCustom pos = PayPosCustom.IceCavern)
    {
        UIManager.instance.ShowPanel(UIPanelNames.DoublePushGiftUI);
        instance.mState = DoublePushState.FreeItems;
        instance.mType = type;
        instance.showCount = 0;
        instance.mPos = pos;
        instance.Refresh();
    }

    public void Refresh()
    {
        // The call from Show makes showCount 1, and the refresh after the first free claim makes
        // it 2.
        showCount +=1;

        GiftPackageConfig packageConfig = PackageManager.instance.getPackageConfig(132);
        packageConfig.getPayConfigIDUnlock();
        // The pay button's cost label is filled from package 132 on every refresh, whichever view
        // is shown.
        PayButton.GetComponent<PayCostTip>().setPayCost(packageConfig.getPayConfigIDUnlock());

        switch (mState)
        {
            case DoublePushState.FreeItems:
                ShowFreeItemsUI();
                break;
            case DoublePushState.PayItems:
                if (mType == 1)
                {
                    ShowFreeItemsUI();
                }else if (mType == 2)
                {
                    ShowPayitemsUI();
                }
                else
                {
                    ShowFreeItemsUI();
                }

                break;
            default:
                ShowFreeItemsUI();
                break;
        }

        Debug.Log("Refresh");
    }

    private void ShowFreeItemsUI()
    {
        // show freeItems Ui
        Titel.text = "免费礼包";
        FreeArea.SetActive(true);
        PayArea.SetActive(false);
   
    }

    private void ShowPayitemsUI()
    {
        // show payItems Ui
        Titel.text = "限时礼包";
        FreeArea.SetActive(false);
        PayArea.SetActive(true);
    }

    
    void Start()
    {
        Debug.Log("start");
    }




    public override void OnEnable()
    {
        base.OnEnable();

        GetFreeButton.onClick.AddListener(OnGetFreeBtnClick);
        ClosetButton.onClick.AddListener(OnClose);
        PayButton.onClick.AddListener(OnPayBtnClick);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        GetFreeButton.onClick.RemoveListener(OnGetFreeBtnClick);
        ClosetButton.onClick.RemoveListener(OnClose);
        PayButton.onClick.RemoveListener(OnPayBtnClick);
    }


    public void OnClose()
    {
        // Close does nothing while showCount is 1 or the state is FreeItems. For type 1 the state
        // never leaves FreeItems, so the close button never hides the panel, and only a second
        // free claim or a purchase does.
        if ((showCount == 1) ||(mState == DoublePushState.FreeItems))
        {
            return;
        }

        Debug.Log("OnClose");
        UIManager.instance.HidePanel(UIPanelNames.DoublePushGiftUI);
    }

    void OnGetFreeBtnClick()
    {
        /*
         * 获取 金币，香蕉，葡萄 奖励
         */
        ItemManager.instance.AddItem(ItemID.Coin,100);
        ItemManager.instance.AddItem(2202,1);
        ItemManager.instance.AddItem(2208,1);

        UIManager.instance.showAlertTip("恭喜您获得\n100 金币\n1 个香蕉\n1 个葡萄");
       Debug.Log("succesc");

       // Items are granted on every claim. On the first claim, type 2 moves to PayItems and
       // refreshes into the paid view, while other types refresh the free view again. Any later
       // claim hides the panel.
       if (showCount == 1)
       {
           if (mType == 2)
           {
               mState =  DoublePushState.PayItems;
           }
           Refresh();
       }

       else
       {
           UIManager.instance.HidePanel(UIPanelNames.DoublePushGiftUI);
       }

        Debug.Log("OnGetFreeBtnClick");
    }

    void OnPayBtnClick()
    {
        GiftPackageConfig packageConfig = PackageManager.instance.getPackageConfig(132);
        // dealPay receives package 132, the click reason and the position given to Show, and its
        // callback hides the panel.
        GameHelper.dealPay(packageConfig,DealReason.Clicked,mPos,()=>
        {
            BuySuccessCallback();
        });

        Debug.Log("OnPayBtnClick");
    }

    void BuySuccessCallback()
    {
        UIManager.instance.HidePanel(UIPanelNames.DoublePushGiftUI);
    }


    void Update()
    {
        
    }
}
