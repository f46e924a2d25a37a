/*
 * Parses one lottery configuration's item string into three weighted pools and draws random items
 * from them. init splits ProbilityItems into entries and files each one into the single, ten or
 * free-ten pool as running weight totals. getRandomItems picks a pool by type and fills a result
 * list. getRandomItem rolls against the totals and re-rolls entries whose blocking item the player
 * already owns. init must run before any draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ValbeVo.FF;

public class LotteryConfig
{
    /// <summary>
    /// The values 0, 1 and 2 match the pool column parsed by init and the type taken by
    /// getRandomItems.
    /// </summary>
    public enum MyLotteryType
    {
        单抽 = 0,
        十连抽 = 1,
        免费十连抽 = 2,
    }

    public int configId;

    public int NormalFreeCD;
    public int NormalPayConfigId;

    public int AdvancedFreeCD;
    public int AdvancedPayConfigId;

	/// <summary>
	/// The string holds comma-separated entries of five underscore-separated ints: item id, count,
	/// weight, pool (0, 1 or 2) and a blocking item id, where zero or less blocks nothing. The
	/// default is item 1, count 1, weight 20, pool 0, with no block.
	/// </summary>
	public string ProbilityItems = "1_1_20_0_-1";

	List<Item> ItemList_One;
	List<int> ProbilityList_One;
	List<int> FragmentToItem_One;

	List<Item> ItemList_Ten;
	List<int> ProbilityList_Ten;
	List<int> FragmentToItem_Ten;

	List<Item> ItemList_Ten_Free;
	List<int> ProbilityList_Ten_Free;
	List<int> FragmentToItem_Ten_Free;

	int ItemCount = 0;

	/// <summary>
	/// Every call creates new lists, so running init again after a reload does not append to the
	/// old pools.
	/// </summary>
	public void init()
	{
		string[] mProbilityItems = ProbilityItems.StringToStrings (',');
		ItemCount = mProbilityItems.Length;
        ProbilityList_One = new List<int>();
		ItemList_One = new List<Item>();
		FragmentToItem_One = new List<int>();

		ProbilityList_Ten = new List<int>();
		ItemList_Ten = new List<Item>();
		FragmentToItem_Ten = new List<int>();

		ProbilityList_Ten_Free = new List<int>();
		ItemList_Ten_Free = new List<Item>();
		FragmentToItem_Ten_Free = new List<int>();

		int prf_one = 0;
		int prf_ten = 0;
		int prf_ten_free = 0;

		for (int i=0;i< ItemCount;++i) {
			Item item = new Item ();
			int[] itemInfos = mProbilityItems [i].StringToInts ('_');
			item.itemId = itemInfos [0];
			item.Count = itemInfos [1];
			// Weights are stored as running totals, so weights 20, 30 and 50 become 20, 50 and
			// 100. Entries whose pool is not 0, 1 or 2 are dropped.
			if (itemInfos [3] == 0) {
				prf_one += itemInfos [2];
				ProbilityList_One.Add (prf_one);
				FragmentToItem_One.Add (itemInfos [4]);
				ItemList_One.Add (item);
			} else if (itemInfos [3] == 1) {
				prf_ten += itemInfos [2];
				ProbilityList_Ten.Add (prf_ten);
				FragmentToItem_Ten.Add (itemInfos [4]);
				ItemList_Ten.Add (item);
			} else if (itemInfos [3] == 2) {
				prf_ten_free += itemInfos [2];
				ProbilityList_Ten_Free.Add (prf_ten_free);
				FragmentToItem_Ten_Free.Add (itemInfos [4]);
				ItemList_Ten_Free.Add (item);
			}
		}
	}

	public List<Item> getRandomItems(int type)
    {
        List<Item> items = new List<Item>();
        if (type == 0)
        {
            items.Add(getRandomItem(type));
        }
        else if(type == 1)
        {
            List<Item> mustGetItems = LotterySpecialConfigManager.instance.getMustGetItem();
            for (int i = 0; i < mustGetItems.Count; i++)
            {
                items.Add(mustGetItems[i]);
            }

            // Must-get items count toward the ten, and random draws only fill the rest. With ten
            // or more must-get items, no random item is added.
            for (int i = items.Count; i < 10; i++)
            {
                items.Add(getRandomItem(type));
            }
        }
        else if (type == 2)
        {
            for (int i = 0; i < 10; i++)
            {
                items.Add(getRandomItem(type));
            }
        }

        return items;
    }

    private Item getRandomItem(int type)
    {
        Item item = new Item();
        int itemListIndex = 0;

        if (type == 0)
        {
			// Random.Range with ints excludes its upper bound. With totals 20, 50 and 100 the roll
			// runs from 0 to 99, and a roll of 35 stops at index 1, the first total above it.
			int temp = UnityEngine.Random.Range (0, ProbilityList_One [ProbilityList_One.Count - 1]);
			for (int i = 0; i < ProbilityList_One.Count; i++) {
				if (temp < ProbilityList_One [i]) {
					itemListIndex = i;
					break;
				}
			}
			// The returned Item is the pool's own instance, so a ten draw can hold the same object
			// more than once.
			item = ItemList_One [itemListIndex];
			if (isCanGet (FragmentToItem_One [itemListIndex])) {
				return item;
			} else {
				// A blocked item triggers a re-roll by recursion. If every entry in a pool is
				// blocked, the rolled item is returned instead.
				if (!anyCanGet (FragmentToItem_One, ProbilityList_One))
					return item;
				return getRandomItem (type);
			}

        }
        else if(type == 1)
        {
			int temp = UnityEngine.Random.Range (0, ProbilityList_Ten [ProbilityList_Ten.Count - 1]);
			for (int i = 0; i < ProbilityList_Ten.Count; i++) {
				if (temp < ProbilityList_Ten [i]) {
					itemListIndex = i;
					break;
				}
			}
			item = ItemList_Ten [itemListIndex];
			if (isCanGet (FragmentToItem_Ten [itemListIndex])) {
				return item;
			} else {
				if (!anyCanGet (FragmentToItem_Ten, ProbilityList_Ten))
					return item;
				return getRandomItem (type);
			}
        }
        else if(type == 2)
        {
			int temp = UnityEngine.Random.Range (0, ProbilityList_Ten_Free [ProbilityList_Ten_Free.Count - 1]);
			for (int i = 0; i < ProbilityList_Ten_Free.Count; i++) {
				if (temp < ProbilityList_Ten_Free [i]) {
					itemListIndex = i;
					break;
				}
			}
			item = ItemList_Ten_Free [itemListIndex];
			if (isCanGet (FragmentToItem_Ten_Free [itemListIndex])) {
				return item;
			} else {
				if (!anyCanGet (FragmentToItem_Ten_Free, ProbilityList_Ten_Free))
					return item;
				return getRandomItem (type);
			}
		} else
            return null;
    }

	private bool anyCanGet(List<int> fragments, List<int> probilities)
	{
		for (int i = 0; i < fragments.Count; i++) {
			// This recovers one entry's weight from the totals, so totals 20, 20 and 50 give
			// weights 20, 0 and 30. Zero-weight entries are skipped because the roll can never
			// land on them.
			int weight = probilities [i] - (i > 0 ? probilities [i - 1] : 0);
			if (weight > 0 && isCanGet (fragments [i]))
				return true;
		}
		return false;
	}

	private bool isCanGet(int item)
	{
		// A blocking id above zero allows the entry only while the player holds none of that item.
		if (item <= 0) {
			return true;
		} else {
			return ItemManager.instance.GetItem (item).Count < 1;
		}
	}
}
