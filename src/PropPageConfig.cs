/*
 * Holds one prop page or gift pack configuration whose message string lists item ID and count
 * pairs. Init parses that string into Item objects cloned through ItemManager and appends them to
 * items, without clearing the list first, so a second call adds duplicates. isValidate reads
 * items, so Init should run before it; otherwise a nonzero type finds an empty list and returns
 * true.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 道具页面配置
/// </summary>
[Serializable]
public class PropPageConfig
{
    public int id = 0;
    /// <summary>
    /// 参数，解析后就没用，服务端推送需要
    /// </summary>
    public int levelId = 0;
    /// <summary>
    /// 为0时是服务端触发推送，为1是本地触发推送
    /// </summary>
    public int isPush = 0;
    /// <summary>
    /// 需要的道具配置，格式：道具ID_数量,道具ID_数量,......
    /// itemId_number,
    /// </summary>
    public string message = "1_10,2_10,32_1";
    /// <summary>
    /// 是否系统赠送的礼包（只于用于记录）
    /// </summary>
    public int type = 0;
    /// <summary>
    /// 充值道具ID
    /// </summary>
    public int payConfigItem = 0;
    /// <summary>
    /// 1--扣道具礼包，2--直接变钻石,5--活动礼包购买
    /// </summary>
    public int useConfigPrice = 1;
    /// <summary>
    /// 多个礼包的道具
    /// </summary>
    public List<Item> items = new List<Item>();

    public string desc;

    /// <summary>
    /// 解析配置，把配置转成道具信息放到item里面去，方便其他使用
    /// </summary>
    public void Init()
    {
        if (!string.IsNullOrEmpty(message))
        {
            string content = message;
            string[] entries;
            int entryCount = 0;
            string entry = "";
            int index = 0;
            string[] parts;
            int itemId = 0;
            int number = 0;
            Item item;
            // For "1_10,2_10,32_1" this gives three entries, and the last becomes item 32 with
            // count 1. Entries without '_' or with a non-numeric part are skipped silently, and
            // any parts after the second are ignored.
            entries = content.Split(',');
            entryCount = entries.Length;
            for (index = 0; index < entryCount; index++)
            {
                entry = entries[index];
                parts = entry.Split('_');
                itemId = 0;
                number = 0;
                if (parts != null && parts.Length > 1)
                {
                    if (int.TryParse(parts[0], out itemId) && int.TryParse(parts[1], out number))
                    {
                        item = ItemManager.instance.CloneItem(itemId, number);
                        items.Add(item);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 是否有效
    /// </summary>
    /// <returns></returns>
    public bool isValidate()
    {
        // Type 0 is always valid without looking at items.
        if (type == 0)
            return true;
        int itemCount = items.Count;
        Item item;
        for (int i = 0; i < itemCount; i++)
        {
            item = items[i];
            // Only items tagged role, pet or rider can invalidate the pack, and only when
            // ItemManager already holds at least one of that item ID.
            if (item.tag == "role" || item.tag == "pet" || item.tag == "rider")
            {
                if (ItemManager.instance.GetItem(item.itemId).Count > 0)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
