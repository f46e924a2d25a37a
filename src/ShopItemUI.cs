/*
 * Shows one store entry bound through BindItem and starts its purchase when the entry is bought.
 * BindItem must run first, because RefreshPage and OnBuy both read the bound item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemUI : MonoBehaviour {
	public Image spLogo;
	public Text labName;
	public GameObject rlDiscount;
	public Text labDiscount;
	public Text labPrice;

	private StoreItemModel item;
	
	public void BindItem(StoreItemModel item){
		this.item = item;
		RefreshPage();
	}
	
	public void RefreshPage(){
		ImageUtil.SetSprite(spLogo, item.iconName);
		spLogo.SetNativeSize();
		labPrice.text = item.price;
		labName.text = item.desc;
	    // A discount of zero or less hides the discount badge.
	    if(item.disount <= 0) {
            rlDiscount.SetActive(false);
        } else {
            rlDiscount.SetActive(true);
            labDiscount.text = item.disount.ToString();
        }
	}
	
	public void OnBuy(){
        DebugLog.SendButtonLog(ButtonID.商店界面按钮, "");
        LogSender.SaveIntentPayInfo( PayReason.分享付费点,item.itemId, -1, 12, PayPos.商店界面, "");
        // Buys item.count units of item.itemId, passing request code 100.
        PaymentManager.instance.StartBuyItem(100, (ItemID)item.itemId, item.count);
    }
}
