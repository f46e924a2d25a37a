/*
 * Panel for the online gift. It lists the pending gift's items and the recommended bundle from
 * OnlineGiftManager and updates the status text every frame from GetState. Its claim and purchase
 * buttons call back into the manager before redrawing.
 */
using ValbeVo.FF;
using UnityEngine;
using UnityEngine.UI;

public class OnlineGiftUI : IptvPanel {

    public static OnlineGiftUI instance;

    public Text leftTimeText;

    //四个物品
    public ShowItemCount[] items ;

    //购买物品的四个按钮
    public ShowItemCount[] buyItems;
    public Text RecommandPrice;
    public Image cost;


    public void Awake()                                                    //在调用UIManager初始化前已注册加载的monobehavior
    {
        instance = this;
    }

    public void Start()
    {
        RefreshUI();       
    }

    public void RefreshUI()
    {
        OnlineItem temp;
        int itemCount = OnlineGiftManager.instance.m_Items.Count;
        // Shows one slot per gift item and hides the rest. A gift with two items on four slots
        // hides the last two.
        for (int i = 0; i < items.Length; i++)
        {
            if (i < itemCount)
            {
                items[i].gameObject.SetActive(true);
                temp = OnlineGiftManager.instance.m_Items[i];
                items[i].ShowItem(temp.item_id, 0, temp.item_count, "", false);
            }
            else
            {
                items[i].gameObject.SetActive(false);
            }
            
        }
        // Each recommended item needs its own buyItems slot, so more items than slots throws.
        for (int i = 0; i < OnlineGiftManager.instance.m_Recommand_Items.Count; i++)
        {
            temp = OnlineGiftManager.instance.m_Recommand_Items[i];
            buyItems[i].ShowItem(temp.item_id, 0, temp.item_count, "", true);
        }

        // The price label and cost icon come from the current bundle's price and costId item.
        RecommandPrice.text = "x" + OnlineGiftManager.instance.mCurRecItems.price;
        Item costType = ItemManager.instance.GetItem(OnlineGiftManager.instance.mCurRecItems.costId);
        ImageUtil.SetSprite(cost, costType.spriteName);
        // The cost icon is placed differently for diamond and coin prices. Any other currency
        // keeps the icon's current position.
        if(costType.itemId == (int)ItemID.Diamond)
        {
            cost.transform.localPosition = new Vector3(-35, 14, 0);
        }
        else if(costType.itemId == (int)ItemID.Coin)
        {
            cost.transform.localPosition = new Vector3(-81, 14, 0);
        }
    }

    public void Update()
    {
        // The status text shows a countdown while OnGoing, a claim prompt on ItemFinish, and a
        // finished notice on TodayFinish.
        if(OnlineGiftManager.instance.GetState() == OnlineGiftState.OnGoing)
        {
            leftTimeText.text = FFGameHelper.secIntToDayStr(OnlineGiftManager.instance.LeftTime) + " 后可再次领取";    
        }
        else if(OnlineGiftManager.instance.GetState() == OnlineGiftState.ItemFinish)
        {
            leftTimeText.text = "领取奖励";    
        }
        else if (OnlineGiftManager.instance.GetState() == OnlineGiftState.TodayFinish)
        {
            leftTimeText.text = "已领完";
        }
    }


    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.OnlineGiftUI, true);
    }
    //领取奖励按钮; 针对达到不同时长的礼包id按钮状态进行判断
    public void GetRewardButtonClick()
    {
        // Claiming grants the items before RefreshNewDate advances Index and arms the next timer.
        // RefreshUI then shows the next gift's items.
        if (OnlineGiftManager.instance.GetState() == OnlineGiftState.ItemFinish)         
        {                                                                              
            OnlineGiftManager.instance.GiveOnlineReward();											  //奖励领取，保存奖励数据【道具】
            OnlineGiftManager.instance.RefreshNewDate();											  //保存奖励数据【跨天】
            RefreshUI();                                                                              //灰色冷却按钮显示与否需要进行刷新
        }
        else if (OnlineGiftManager.instance.GetState() == OnlineGiftState.OnGoing)
        {
            UIManager.instance.showAlertTip("时间未到");
        }
        else
            UIManager.instance.showAlertTip("已领完");
    }

    //购买推荐项目
    public void OnBuyItemsButtonClick()
    {

        LogSender.SaveIntentPayInfo(PayReason.online, -1, -1, -1, PayPos.onlineGift,"");
        AldeniaManager.instance.logSender.SendPageLog(false, "在线礼包界面", "购买", "");
        PayConfigItem item = new PayConfigItem();
        // costId 1 prices the bundle in diamonds and 2 in coins. Any other id leaves both prices
        // unset.
        if (OnlineGiftManager.instance.mCurRecItems.costId == 1)
        {
            item.priceInDiamond = OnlineGiftManager.instance.mCurRecItems.price;
        }
        else if(OnlineGiftManager.instance.mCurRecItems.costId == 2)
        {
            item.priceInCoin = OnlineGiftManager.instance.mCurRecItems.price;
        }

        // The callback runs once payment finishes: it grants the bundle, rolls a new one and
        // redraws the panel.
        GameHelper.dealPay(item, null, 0, DealReason.shop, delegate () {         //PayFinish

            OnlineGiftManager.instance.GiveRecommandItems();											  //奖励领取，保存奖励数据【道具】
            RefreshUI();
        }, false);
        
    }
}
