/*
 * Holds a serializable reward pack whose content string is parsed into items, which are then
 * handed out in shuffled order. Parse should run before getItems. Parse appends to the items list
 * without clearing it, so calling it twice duplicates entries.
 */
using System.Collections.Generic;

[System.Serializable]
public class EggRewardPack {
    public int itemId;
    public string content;
    
    public List<Item> items = new List<Item>();

    public List<Item> getItems() {
       
        int num = items.Count;
        // Makes ten random swaps in place and returns that same list, so every holder of the list
        // sees the new order.
        for (int i = 0; i < 10; i++) {
            int start = UnityEngine.Random.Range(0, num);
            int end = UnityEngine.Random.Range(0, num);
            Item startItem = items[start];
            Item endItem = items[end];
            items[start] = endItem;
            items[end] = startItem;
        }
        return items;
    }

    public void Parse() {
        
        string[] strs = content.Split(',');
        int strLen = strs.Length;
        
        string itemStr = "";
        int id = -1;

        for (int i = 0; i < strLen; i++) {
            itemStr = strs[i];
            string[] itemStrs = itemStr.Split('_');
            // Entries are id_count_level, separated by commas; for example, "5_3_2" yields item 5
            // with count 3 and level 2. Entries whose id is non-positive or not numeric are
            // skipped.
            if (int.TryParse(itemStrs[0],out id)){
                if (id > 0) {//如果id>0则为道具则加入
                    int count;
                    int.TryParse(itemStrs[1], out count);
                    Item item = ItemManager.instance.CloneItem(id, count);
                     
                    int lv = 0;
                    int.TryParse(itemStrs[2], out lv);
                    item.Level = lv;
                    items.Add(item);
                }
            }
        }
    }

   
}
