/*
 * Looks up a collect index in a fixed two-entry table and, for a known index, fills a new Item
 * with the mapped item id and a count.
 */
using UnityEngine;
using System.Collections.Generic;
using ValbeVo;

public class CollectItemHelper {

	private static Dictionary<int,int> dic = new Dictionary<int, int>() { 
		{ 1,2101}, 
		{ 2,2102}, 
	};

	public static void getCollectedItem(int collectItemIndex,int count = -1)
	{


		if(dic.ContainsKey(collectItemIndex))
		{
			var i = new Item();
			dic.TryGetValue(collectItemIndex,out i.itemId);
			// A count of -1, the default, means the count comes from the collect-day data stored
			// for this index.
			if(count == -1)
				i.Count = GameDataManager.getVali(G_DataType.CollectDayArray,collectItemIndex);
			else 
				i.Count =count;
		}
	}
}
