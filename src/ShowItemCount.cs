/*
 * Shows an item's icon and a count label such as owned/needed, and recolors the label once enough
 * is owned. It redraws itself on item count change events, using the arguments of the last
 * ShowItem call. When isCanCollect is set, tapping the icon opens a candy purchase dialog, the
 * diamond shop or a lack-of-item tip, depending on the item.
 */
using UnityEngine;
using UnityEngine.UI;
using ValbeVo;
using DG.Tweening;

public class ShowItemCount : MonoBehaviour {

	public bool isAllLevelCanCollect = false;
	public bool isCanCollect = false;
    public string CurPanelNames;

	public Image ItemImage;
	public Text ItemText;
    public Text ItemName;

	private int _itemId;
	private int _needCount;
	private int _forceSetCount;
	private string _charBeforeCount;

    public bool isOverriderEngoughColor = false;
    public Color OverrideEnoughColor;

    private Color _ColorBackup;

	public bool ShowItem(int itemId, int needCount = 0, int forceSetCount = -1, string charBeforeCount = "",bool isDeleteHoutText = false)
	{
        // The label's original color is captured once, on the first call, so later calls can
        // restore it after the enough-color has been applied.
        if (isBakcup)
        {

            _ColorBackup = ItemText.color;
            isBakcup = false;
        }
		_itemId = itemId;
		_needCount = needCount;
		_forceSetCount = forceSetCount;
        // The prefix is stored before the local copy is appended to, so a refresh starts from the
        // original prefix instead of repeating the count.
        _charBeforeCount = charBeforeCount;
		isCanRefresh = true;
		// An id of -1 means no item: the icon and label are hidden and the result is false.
		if(_itemId == -1)
		{
			ItemImage.gameObject.SetActive(false);
			if(ItemText != null)
			{
				ItemText.gameObject.SetActive(false);
			}
			return false;
		}
		else
		{
			ItemImage.gameObject.SetActive(true);
			if(ItemText != null)
			{
				ItemText.gameObject.SetActive(true);
			}
			Item item = ItemManager.instance.GetItem(itemId);
			if(!ItemImage.gameObject.activeInHierarchy)
			{
				ItemImage.gameObject.SetActive(true);
			}
            	ImageUtil.SetSprite(ItemImage,item.spriteName);
			if(ItemText != null)
			{

				if(!ItemText.gameObject.activeInHierarchy)
				{
					ItemText.gameObject.SetActive(true);
				}
				// A forceSetCount of -9999 shows only the needed count, -1 shows the owned count,
				// and any other value is shown as given. With no prefix, 7 owned and needCount 10,
				// the label reads 7/10.
				if(forceSetCount != -9999)
				{
					charBeforeCount += forceSetCount == -1 ? item.Count.ToString() : forceSetCount.ToString();
					if(needCount > 0)
					{
						charBeforeCount = charBeforeCount + "/" + needCount;
					}
				}
				else
				{
					if(needCount > 0)
					{
						charBeforeCount = charBeforeCount + needCount;
					}
				}

				// Role, pet and rider counts get an hours suffix unless isDeleteHoutText is set.
				if(!isDeleteHoutText)
				{
					switch(item.tag){

					case "role":
					case "pet":
					case "rider":

						charBeforeCount+="小时";
						break;
					}
				}

				ItemText.text = charBeforeCount;
			}


            if(ItemName!=null)
            {
                ItemName.text = item.name;
            }

            // When enough is owned, the label switches to the override color or to light green;
            // otherwise the captured original color returns.
            if (needCount > 0 && item.Count >= needCount)
            {
                if (isOverriderEngoughColor)
	 	        {
                    ItemText.color = OverrideEnoughColor;
	            }
                else ItemText.color = new Color(0.5f, 1f, 0.5f, 1f);
            }
            else
          
                ItemText.color = _ColorBackup;
            

			// With needCount 0, this is true whenever the owned count is 0 or more.
			return item.Count >= needCount;
		}
	}

	bool isBakcup = true;


    public void OnEnable()
    {
        GameEventDispatcher.addListener(GameEventNames.ItemCountChangeEvent, OnCountChange);
        if (isCanCollect)
        {
            ItemImage.GetComponent<Button>().onClick.AddListener(GoToCollect);
        }
    }

	/// <summary>
	/// Stays false until the first ShowItem, so count events before then do not draw with unset
	/// values.
	/// </summary>
	bool isCanRefresh = false;
    private void OnCountChange(object sender, GameEvent evt)
    {
        if (isCanRefresh)
        {
            // isDeleteHoutText is not stored, so a refresh uses its default of false.
            ShowItem(_itemId, _needCount, _forceSetCount, _charBeforeCount);
        }
    }

    public void OnDisable()
    {
        GameEventDispatcher.removeListener(GameEventNames.ItemCountChangeEvent, OnCountChange);
        if (isCanCollect)
        {
            ItemImage.GetComponent<Button>().onClick.RemoveListener(GoToCollect);
        }
    }

	public void GoToCollect(){

		if (_itemId ==(int)ItemID.PandoraCandy) {

			// Confirming buys 20 candies for 90 diamonds: the intent is logged, the payment is
			// handled, and the candies are added in the success callback.
			GameHelper.ShowDialogPanel (UIManager.instance, "是否立即花费个90钻石购买20个糖果", b => {
				if(b)
				{
					var payData = new PayConfigItem();
					payData.priceInDiamond = 90;
					LogSender.SaveIntentPayInfo(PayReason.购买道具,
					                            (int)ItemID.PandoraCandy ,0,20,PayPos.Shop,"");
					GameHelper.dealPay(payData ,null,0, DealReason.XiaoFei,()=>{
						ItemManager.instance.AddItem((int)ItemID.PandoraCandy,20);
					},false);
				}
			});

			return;
		}
		// Diamonds and coins open the diamond shop; any other item shows the lack-of-item tip.
		if(_itemId == (int)ItemID.Diamond || _itemId == (int)ItemID.Coin)
		{
			AldeniaManager.instance.logSender.SendPageLog(false, "各喂养界面", "喂养物品按钮", ItemManager.instance.GetItem(_itemId).name);
		UIManager.instance.ShowPanel (UIPanelNames.DiamondShopUI); 
		}
		else ItemLackTipDialog.ShowLackItemTipDialog(_itemId,false,CurPanelNames,isAllLevelCanCollect);
	}


}
