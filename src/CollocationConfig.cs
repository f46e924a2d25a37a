/*
 * Describes a bundle of three component items (A, B, C) that together unlock a combined item,
 * itemID, and implements IPayData for it. isGet checks whether the parts are owned.
 * getPayConfigIDUnlock picks a price from which parts are missing. dealSuccess grants all the
 * parts plus the combined item after a BuyItem payment.
 */
using UnityEngine;

public class CollocationConfig : IPayData
{
	public int itemID;
	public int itemIDA = 1;
    public int itemIDB = 1;
    public int itemIDC = 1;
	public int priceAB = 1;
	public int priceAC = 1;
	public int priceBC = 1;
	public int priceAll = 1;

    public void init()
    {

    }

    /// <summary>
    /// Returns true only when every one of the three parts has a count above zero; a single unowned
    /// part makes it false.
    /// </summary>
    public bool isGet()
    {

		int []array = {itemIDA,itemIDB,itemIDC};

		foreach (int itemID in array) {
			Item itm = ItemManager.instance.GetItem(itemID);
			if(itm.Count <= 0)
				return false;
		}

		return true;

    }

	Item _item;
	public Item Iitem
	{
		get{
			if(_item == null){
				_item = ItemManager.instance.GetItem(itemID);
			}
			return _item;
		}
	}

	public void dealSuccess(DealReason reason,int toLevel)
    {
		switch (reason) {
		case DealReason.BuyItem:
			Item A = ItemManager.instance.GetItem(itemIDA);
			Item B = ItemManager.instance.GetItem(itemIDB);
			Item C = ItemManager.instance.GetItem(itemIDC);
			// Adding 1 - Count gives a delta of 1 for a part with count 0 and a delta of 0 for a
			// part with count 1.
			ItemManager.instance.AddItem(A.itemId,1-A.Count);
			ItemManager.instance.AddItem(B.itemId,1-B.Count);
			ItemManager.instance.AddItem(C.itemId,1-C.Count);

			string tip = "恭喜您解锁 "+ A.name + "\n解锁 "+ B.name +"\n解锁 "+ C.name;
			UIManager.instance.showAlertTip(tip);

			ItemManager.instance.AddItem(itemID,1-Iitem.Count);
			ItemManager.instance.UpgradeItemTo(itemID, toLevel);
			break;
		default:
			Debug.LogError("Collocation:dealSuccess 支付失败");
			break;
		}

    }

	public int getMaxLevel()
	{
		return 1;
	}
	public int getMinLevel()
	{
		return 2;
	}
	public int getPayConfigIDQuickUpgrade()
	{
		throw new System.NotSupportedException ();
	}
	public int getPayConfigIDUnlock()
	{
		Item A = ItemManager.instance.GetItem(itemIDA);
		Item B = ItemManager.instance.GetItem(itemIDB);
		Item C = ItemManager.instance.GetItem(itemIDC);
		
		int price = 0;
		// A zero count satisfies both <= 0 and >= 0, so branch order decides: with all three
		// unowned, priceAll wins. Example: A count 2 with B and C at 0 gives priceBC. With two or
		// more parts owned, no branch matches and 0 is returned.
		if(A.Count <=0 && B.Count <=0 && C.Count <=0)
		{
			price = priceAll;
		}
		else if(A.Count >= 0 && B.Count <= 0 && C.Count <= 0)
		{
			price = priceBC;
		}
		else if(A.Count <= 0 && B.Count >= 0 && C.Count <= 0)
		{
			price = priceAC;
		}
		else if(A.Count <= 0 && B.Count <= 0 && C.Count >= 0)
		{
			price = priceAB;
		}

		return price;
	}
	public int getPayConfigIDUpgradeByLevel(int level)
	{
		throw new System.NotSupportedException ();
	}

}
