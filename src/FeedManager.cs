/*
 * Loads feeding configurations into a static list through FileUtil.loadConfig and answers feed
 * lookups from it. Awake sets the static instance and starts the load, and the update callback
 * reloads only when the changed path is this manager's XML. The static helpers find a FeedConfig
 * by id, turn one feed level into matching item and count arrays, and read or write each item's
 * feed level and feed exp in PlayerUtils storage under keys built from a prefix plus the item id.
 */
using System;
using System.Collections.Generic;
using ValbeVo.FF;
using UnityEngine;
using UnityEngine.Events;

public class FeedManager:MonoBehaviour
{
    public string xmlPath_PetAttribute_Feed;
    [HideInInspector]
    public UnityEvent OnPetFeedFullEvent = new UnityEvent();
    /// <summary>
    /// Assigned in Awake; the static lookups read FeedDatas directly, but OnPetFeedFullEvent is
    /// reached through this instance.
    /// </summary>
    public static FeedManager instance;
    public void Awake()
    {
        instance = this;
        LoadFeedConfigXml();
    }
    private void LoadFeedConfigXml()
    {
        // FeedDatas is passed by ref so the loader fills the shared static list, and
        // OnCfgUpdateResult is registered for later change notices.
        FileUtil.loadConfig(xmlPath_PetAttribute_Feed, ref FeedDatas, OnCfgUpdateResult, false);
    }
    private void OnCfgUpdateResult(String param)
    {
        if (param == xmlPath_PetAttribute_Feed)
        {
            LoadFeedConfigXml();
        }
    }
    static private List<FeedConfig> FeedDatas = new List<FeedConfig>();
    /// <summary>
    /// Linear scan that returns the first config whose FeedId matches, or null when none does;
    /// getFeedCost and callers in PetConfig use the result without a null check.
    /// </summary>
    public static FeedConfig getFeedConfig(int feedConfigId)
    {
        for (int i = 0;i<FeedDatas.Count;i++)
        {
            if(FeedDatas[i].FeedId == feedConfigId)
            {
                return FeedDatas[i];
            }
        }
        return null;
    }
    public static FeedCost getFeedCost(int feedConfigId, int feedLevel)
    {
        var data = getFeedConfig(feedConfigId);
        // Ids and counts are read for the same level from the same string, so items[i] and
        // counts[i] describe one ingredient.
        int[] items = data.getFeedItems(feedLevel);
        int[] counts = data.getFeedCounts(feedLevel);
        return new FeedCost(items, counts);
    }
    public static int getFeedLevel(int TargetItemid)
    {
        return PlayerUtils.GetInt("feedLevel" + TargetItemid, 0);
    }
    public static float getItemFeedExp(int itemid)
    {
        return PlayerUtils.GetFloat("feedExp" + itemid, 0f);
    }
    public static void FeedItem(int TargetItemid, FeedCost items)
    {
        // Raises the stored level by exactly one; the FeedCost argument is not read here.
        PlayerUtils.Save("feedLevel" + TargetItemid, getFeedLevel(TargetItemid) + 1);
    }
    public static void FeedItem(int targetItemid, int toLevel)
    {
        // Overwrites the stored level with toLevel rather than adding to it.
        PlayerUtils.Save("feedLevel" + targetItemid, toLevel);
    }
    public static int GetFullLevelPayId()
    {
        return 23;
    }
}    
public class FeedCost
{
    //喂只用消耗itemid对应的itemgroup的道具，但是可以加速喂养
    public int[] items;
    public int[] counts;

    public FeedCost(int[] items , int[] counts)
    {
        this.items = items;
        this.counts = counts;
    }
}
public class FeedConfig
{
    public int FeedId;
    public string FeedItems = "1_1,2_1|1_2,2_2|1_3,2_3|1_4,2_4|1_5,2_5";
    public int maxFeedLevel;
    /// <summary>
    /// With the default string, level 2 selects "1_3,2_3" and yields ids [1,2]; level 9 is clamped
    /// to the last segment, index 4.
    /// </summary>
    public int[] getFeedItems(int level)
    {
        var items = FFGameHelper.StringToStrings(FeedItems,'|');
        level = Math.Min(level, items.Length-1);
            if(level > items.Length-1)
            {
                level = items.Length-1;
            }
        var itemsNeeded = FFGameHelper.StringToStrings(items[level],',');
        var itemsConverted = new int[itemsNeeded.Length];
        for(int i =0;i<itemsConverted.Length;i++)
        {
            itemsConverted[i] = FFGameHelper.StringToInts(itemsNeeded[i],'_')[0];
        }
        return itemsConverted;
    }
    /// <summary>
    /// Same segment selection as getFeedItems but keeps the part after '_', so level 2 on the
    /// default string yields counts [3,3].
    /// </summary>
    public int[] getFeedCounts(int level)
    {
        var items = FFGameHelper.StringToStrings(FeedItems, '|');
        level = Math.Min(level, items.Length-1);

        var itemsNeeded = FFGameHelper.StringToStrings(items[level], ',');
        var itemsConverted = new int[itemsNeeded.Length];
        for (int i = 0; i < itemsConverted.Length; i++)
        {
            itemsConverted[i] = FFGameHelper.StringToInts(itemsNeeded[i], '_')[1];
        }
        return itemsConverted;
    }
}
