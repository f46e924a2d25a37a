/*
 * Asks the player to buy a currency they lack. Show raises the panel 500 above the current top
 * depth and stores the item, amount and listener. Confirm hides the panel and then calls the
 * listener's OnConfirm; close hides it and calls OnCancel.
 */
using UnityEngine;
using UnityEngine.UI;


public class PayConfirmDialog : MonoBehaviour
{
	private const string Name = "PayConfirmDialog";
    private OnConfirmPaymentListener callback;
    private static PayConfirmDialog instance;

    private ItemID itemId;
    private int nums;

	public Image spLogo;
	public Text labMessage;

	public static void Show(ItemID itemId, int nums, OnConfirmPaymentListener callback)
	{
		UIManager.instance.ShowPanel(Name,  BRAREDORInterface.instance.GetTopDepth()+500);
			instance.ShowPage(itemId, nums, callback);

	}
	
	void Awake()
	{
		instance = this;
	}
	
	private void ShowPage(ItemID itemId, int nums, OnConfirmPaymentListener callback)
	{
		this.itemId = itemId;
		this.nums = nums;
		this.callback = callback;
		
		Refresh();
	}
	
	private void Refresh()
	{
		ImageUtil.SetSprite(spLogo, ItemManager.instance.GetItem(itemId).spriteName);
        // Diamonds get their own wording; every other item ID shows the gold shortage message.
        if(itemId == ItemID.Currency_Diamond) {
            labMessage.text = "钻石不足，是否立即购买?";
        } else {
            labMessage.text = "金币不足，是否立即购买?";
        }
        
	}
	
	public void OnConfirm()
	{
		// The panel is hidden before the listener runs, so a listener that opens another panel
		// does so after this one is gone.
		ClosePage(true);

		if(callback != null) {
			callback.OnConfirm();
		}
	}
	
	public void OnClose()
	{
		ClosePage(false);
	}
	
	private void ClosePage(bool result)
	{
		UIManager.instance.HidePanel(Name, false);

		if(!result) {
			
		if(callback != null) {
				callback.OnCancel();
			}
		}
	}
}
