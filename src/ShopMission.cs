/*
 * Describes a shop mission. init parses the collect and reward strings into item lists, and the
 * two properties compare the collect list with the player's current holdings to report what is
 * still missing. Until init runs, both lists are empty and so are both properties, and calling
 * init twice appends every entry again.
 */
using System.Collections.Generic;
using UnityEngine;
using ValbeVo.FF;

public class ShopMission
{
    public int MissionId = 0;
    public string CollectItems = "";
    public string RewardItems = "";
    public float RewardDealy = 0.0f;

    public List<Item> CollectItemList = new List<Item>();
    public List<Item> RewardItemList = new List<Item>();

    public string DialogStrings;

    public void init()
    {
        // Entries are separated by commas and written as id_count, so 5_3 gives item 5 with count
        // 3.
        string[] CItems = CollectItems.StringToStrings(',');
        for (int i = 0; i < CItems.Length; i++)
        {
            Item item = new Item();
            int[] arr = CItems[i].StringToInts('_');
            item.itemId = arr[0];
            item.Count = arr[1];
            CollectItemList.Add(item);
        }

        CItems = RewardItems.StringToStrings(',');
        for (int i = 0; i < CItems.Length; i++)
        {
            Item item = new Item();
            int[] arr = CItems[i].StringToInts('_');
            item.itemId = arr[0];
            item.Count = arr[1];
            RewardItemList.Add(item);
        }
    }

    public List<Item> CollectedItemsCount
    {
        get
        {
            int Count = CollectItemList.Count;
            List<Item> arr = new List<Item>();

            for (int i = 0; i < Count; i++)
            {
                // Results line up by index with CollectItemList, which the shortfall check relies
                // on.
                arr.Add(ItemManager.instance.GetItem(CollectItemList[i].itemId));
            }

            return arr;
        }
    }

    public List<Item> lackedItemsCounts
    {
        get
        {
            List<Item> arr = new List<Item>();
            List<Item> curCollectedCount = CollectedItemsCount;
            for (int i = 0; i < CollectItemList.Count; i++)
            {
                // Only shortfalls are kept: needing 10 while holding 4 yields an entry with count
                // 6.
                if (curCollectedCount[i].Count < CollectItemList[i].Count)
                {
                    Item item = new Item();
                    item.itemId = CollectItemList[i].itemId;
                    item.Count = CollectItemList[i].Count - curCollectedCount[i].Count;
                    arr.Add(item);
                }
            }

            return arr;
        }
    }
}
