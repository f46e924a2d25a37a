/*
 * Loads a static list of scripted lottery entries from a config file and hands out one entry per
 * draw, saving the position in player storage under "LotteryIndex". getMustGetItem advances the
 * saved index and returns that entry's items, filtered by ownership. getDialogString and
 * getNextGetItemID read the same index without advancing it, so after a draw they describe the
 * entry just used. A config update for the same path reloads and re-parses the list.
 */
using System;
using System.Collections.Generic;
using ValbeVo.FF;
using UnityEngine;

public class LotterySpecialConfigManager : MonoBehaviour {

    public string xmlPath_LotterySpecialConfig;
    private static List<LotterySpecialConfig> LotteryConfigDates = new List<LotterySpecialConfig>();
	public static LotterySpecialConfigManager instance;

    public void Awake()
    {
		instance = this;

        LoadLotteryXml();
    }

    private void LoadLotteryXml()
    {
        FileUtil.loadConfig<List<LotterySpecialConfig>>(xmlPath_LotterySpecialConfig, ref LotteryConfigDates, OnCfgUpdateResult);
        foreach (LotterySpecialConfig lotteryConfigDate in LotteryConfigDates)
        {
            lotteryConfigDate.init();
        }
    }

    void OnCfgUpdateResult(string param)
    {
        if (param == xmlPath_LotterySpecialConfig)
        {
            LoadLotteryXml();
        }
    }

    /// <summary>
    /// Persisted value that defaults to -1, so the first draw lands on entry 0.
    /// </summary>
    private int lotteryIndex
    {
        get { return PlayerUtils.GetInt("LotteryIndex", -1); }
        set { PlayerUtils.Save("LotteryIndex", value); }
    }

    private int getLotteryIndex()
    {
        // The increment goes through the setter, so the advanced index is saved before it is
        // returned, even after it runs past the end of the list.
        lotteryIndex++;
        return lotteryIndex;
    }

    public string getDialogString()
    {
        // An index outside the list, including the initial -1, yields an empty string.
        if (lotteryIndex >= LotteryConfigDates.Count || lotteryIndex < 0)
        {
            return "";
        }

        return LotteryConfigDates[lotteryIndex].showText;
    }

    public int getNextGetItemID()
    {
        if (lotteryIndex >= LotteryConfigDates.Count || lotteryIndex < 0)
        {
            return -1;
        }

        return LotteryConfigDates[lotteryIndex].nextLotteryGetItem;
    }

    public List<Item> getMustGetItem()
    {
        var newList = new List<Item>();

        var currount = getLotteryIndex();

        if (currount >= LotteryConfigDates.Count){
            return newList;
        }

        var AppointGetItemList = LotteryConfigDates[currount];

        for (int i = 0; i < AppointGetItemList.ItemList.Count; i++)
        {
            if (isCanGet(AppointGetItemList.FragmentToItem[i]))
            {
                newList.Add(AppointGetItemList.ItemList[i]);
            }
        }
        return newList;
    }

    /// <summary>
    /// A check id of zero or below always grants the item; a positive id grants it only while the
    /// player holds none of that item.
    /// </summary>
    bool isCanGet(int item)
    { 
        if (item <= 0)
        {
            return true;
        }

        return ItemManager.instance.GetItem(item).Count < 1;
    }
}

public class LotterySpecialConfig
{
    public int Index;
    public string items = "";
    public int nextLotteryGetItem;
    public string showText = "";

    public List<Item> ItemList;
    public List<int> FragmentToItem;

    public void init()
    {
        var item = items.StringToStrings();
        var len = item.Length;
        FragmentToItem = new List<int>();
        ItemList = new List<Item>();
        for (int i = 0; i < len; i++)
        {
            var temp = new Item();
            // Each piece is split on '_' into itemId, Count and check id, so every piece must
            // yield at least three integers. For example, "5_10_0" gives item 5 ×10 with no
            // ownership check. ItemList and FragmentToItem stay index-aligned.
            var intList = item[i].StringToInts('_');
            temp.itemId = intList[0];
            temp.Count = intList[1];

            FragmentToItem.Add(intList[2]);
            ItemList.Add(temp);
        }
    }
}
