/*
 * Tells the player they lack the item in the static m_BuyItemId and offers a reward video for
 * diamonds or coins. Show stores the item before opening the panel, because OnEnable reads it to
 * put the item's name into the message.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogUI_NoCharge : IptvPanel
{
    public static void Show( ItemID _buyItemId )
    {
        m_BuyItemId = _buyItemId;
        // The Z value is set 1000 above the current top panel so this dialog covers it.
        UIManager.instance.ShowPanel( UIPanelNames.DialogUI_NoCharge, UIManager.instance.GetTopPanelZ() + 1000 );
    }


    public Text textDescribe;

    public override void OnEnable()
    {
        base.OnEnable();
        Item item= ItemManager.instance.GetItem(m_BuyItemId);

        textDescribe.text ="哎呀，"+item.name+"不够咧......";
    }

    //The item to buy
    public static ItemID m_BuyItemId = ItemID.Diamond;

    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.DialogUI_NoCharge, true);
    }
  
    public void OnClickFreeVideoBtn()
    {
        Debug.LogError("do OnClickFreeVideoBtn");
        // Only Diamond and Coin have a video. Any other item gets the "videos used up for today"
        // alert instead. OnClose is passed along so the video call can hide this dialog.
        if (m_BuyItemId == ItemID.Diamond)
        {
            Debug.LogError("do Diamond");
            IosFreeVideoManager.PlayVideo(-13, (int)ItemID.Diamond, 20, OnClose);
        }
        else if (m_BuyItemId == ItemID.Coin)
        {
            Debug.LogError("do Coin");
            IosFreeVideoManager.PlayVideo(-13, (int)ItemID.Coin, 5000, OnClose);
        }
        else
        {
            Debug.LogError("wrong");
            UIManager.instance.showAlertTip("今天视频已看完，明天再来!");
        }
    }
   
}
