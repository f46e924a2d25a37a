/*
 * Holds the charge-point tables: charge items, each with a list of content entries, and one config
 * per charge id. ChargeItemTmp stores the content as one flat string, and its Parse method expands
 * that string into a structured ChargeItem.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ChargeData
{
    public List<ChargeItem> chargeItems;
 
    public List<chargeConfig> configs;
}

/// <summary>
/// 计费内容
/// </summary>
[System.Serializable]
public class ChargeItem
{
    public int id = 0;
    public int itemId = 0;
    public int type = 0;
    public string tag = "tag";
    public string desciption = "desc";
    public List<ChargeItemContent> content;
}

[System.Serializable]
public class ChargeItemTmp
{
    public int id = 0;
    public int itemId = 0;
    public int type = 0;
    public string tag = "tag";
    public string content = "";
    public ChargeItem Parse()
    {
        ChargeItem result = new ChargeItem();
        result.id = this.id;
        result.itemId = this.itemId;
        result.type = this.type;
        result.tag = this.tag;
        // Content is a comma-separated list of underscore-separated ints. For example,
        // "101_5_3,102_1" gives itemId 101, nums 5 and chargeId 3, then itemId 102, nums 1 and
        // chargeId 0.
        string[] contentStrs = this.content.Split(',');
        int count = contentStrs.Length;
        result.content = new List<ChargeItemContent>();
        for (int i = 0; i < count; i++)
        {
            // Empty entries, such as the one after a trailing comma or the only entry of an empty
            // string, are skipped, so they add no content.
            if (string.IsNullOrEmpty(contentStrs[i])) continue;
            string[] temp = contentStrs[i].Split('_');
            ChargeItemContent itemContent = new ChargeItemContent();
            // TryParse does not throw on bad text; it leaves the field at 0.
            int.TryParse(temp[0], out itemContent.itemId);
            int.TryParse(temp[1], out itemContent.nums);
            if (temp.Length > 2)
            {
                int.TryParse(temp[2], out itemContent.chargeId);
            }
            result.content.Add(itemContent);
        }
        return result;
    }
}
[System.Serializable]
public class ChargeItemContent
{
    public int itemId;
    public int nums;
    public int chargeId;
}

[System.Serializable]
public class chargeConfig
{
    public int chargeId = 0;
    public float money = 0;
    public int count = 1;
    public string desc = "desc";
    public string validateMessage = "";
    public int isGift = 0;
    public void Init()
    {

    }

}
