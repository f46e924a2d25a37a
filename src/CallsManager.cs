/*
 * Keeps config-driven tables for call intervals, red paper rewards and red paper distance rewards,
 * each loaded into a dictionary keyed by entry ID through FileUtil.loadConfig. The reload callback
 * rebuilds whichever table matches the config name it receives. One lazily created instance serves
 * all callers. The interval getters walk their tables with one shared cursor and return an
 * "interval,price" string. Flags stored through PlayerUtils, together with item-count checks,
 * decide balloon package progress.
 */
using UnityEngine;
using System.Collections.Generic;

public class CallsItem{
    public int ID;
    public int minInterval;
    public int maxInterval;
    public int price;

    public void init(){
    }
}

public class CallsManager{
    const string c_calls_attrs_name = "callsItemsAttrs";
    const string c_redPaper_attrs_name = "redpaperAttrs";
    const string c_redPaperDistance_attrs_name = "redpaperDistanceAttrs";
    static CallsManager _instance;
    Dictionary<int,CallsItem> m_dicCallsItems = new Dictionary<int, CallsItem>();
    Dictionary<int,RedPaperItem> m_dicRedPaperItems = new Dictionary<int, RedPaperItem>();
    Dictionary<int,RedPaperDistance> m_dicRedPaperDistance = new Dictionary<int, RedPaperDistance>();
    /// <summary>
    /// Cursor shared by both interval getters. Entry IDs are read as 1..Count, so a reset sets it
    /// to 1, and advancing through either table also moves it for the other.
    /// </summary>
    int m_accessID = 0;
    int m_countryID;

    public static CallsManager instance{
        get{if(_instance == null)_instance = new CallsManager();return _instance;}
    }

    public void Initialize(){
        loadCallsItemsAttrs();
        loadRedPaperRewards();
        loadRedPaperDistanceRewards();
    }

    /// <summary>
    /// Returns the first entry, in dictionary enumeration order, whose goal is above price, or null
    /// when there is none.
    /// </summary>
    public RedPaperItem getRedPerReward(int price){
        foreach(KeyValuePair<int,RedPaperItem> kv in m_dicRedPaperItems){
            if(price < kv.Value.goal){
                return kv.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Skips rewards whose item is tagged role, rider, pet or equipment and is already owned; all
    /// others qualify. count receives the number of qualifying entries before trimming. The
    /// returned list keeps at most three of them, chosen by removing random positions.
    /// </summary>
    public List<RedPaperItem> getRandomRedPaperReward(int price,ref int count){
        List<RedPaperItem> lt = new List<RedPaperItem>();
        var e = m_dicRedPaperItems.Keys.GetEnumerator();
        int id = 0;
        while(e.MoveNext()){
            id = e.Current;
            RedPaperItem rpi = m_dicRedPaperItems[id];
            Item it = ItemManager.instance.GetItem(rpi.rewardID);
            if((it.tag == "role" || it.tag == "rider" || it.tag == "pet" || it.tag == "equipment") && it.Count > 0)
                continue;
            else
                lt.Add(rpi);
        }
        count = lt.Count;
        if (lt.Count <= 3)
            return lt;

        while (lt.Count > 3)
        {
            lt.RemoveAt(Random.Range(0, lt.Count));
        }
        return lt;
    }

    void loadCallsItemsAttrs(){
        List<CallsItem> lt = new List<CallsItem>();
        FileUtil.loadConfig(c_calls_attrs_name, ref lt, OnCfgUpdateResult);
        // Clearing before refilling lets the reload callback run this again without duplicate-key
        // failures on Add.
        m_dicCallsItems.Clear();
        foreach(CallsItem ci in lt){
            ci.init();
            m_dicCallsItems.Add(ci.ID,ci);
        }
    }

    void loadRedPaperRewards(){
        List<RedPaperItem> lt = new List<RedPaperItem>();
        FileUtil.loadConfig(c_redPaper_attrs_name, ref lt, OnCfgUpdateResult);
        m_dicRedPaperItems.Clear();
        foreach(RedPaperItem rpi in lt){
            rpi.init();
            m_dicRedPaperItems.Add(rpi.ID,rpi);
        }
    }

    void loadRedPaperDistanceRewards(){
        List<RedPaperDistance> lt = new List<RedPaperDistance>();
        FileUtil.loadConfig(c_redPaperDistance_attrs_name, ref lt, OnCfgUpdateResult);
        m_dicRedPaperDistance.Clear();
        foreach(RedPaperDistance rpd in lt){
            rpd.init();
            m_dicRedPaperDistance.Add(rpd.ID, rpd);
        }
    }
    
    /// <summary>
    /// Reload hook passed to each loadConfig call; it dispatches on the config name to the matching
    /// loader.
    /// </summary>
    void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName.Equals(c_calls_attrs_name))
        {
            loadCallsItemsAttrs();
        }
        else if (cfgName.Equals(c_redPaper_attrs_name))
        {
            loadRedPaperRewards();
        }
        else if (cfgName.Equals(c_redPaperDistance_attrs_name))
        {
            loadRedPaperDistanceRewards();
        }
    }

    public string getCallsInterValWithClear(bool bl){
        if(bl){
            m_accessID = 1;
        }
        int i = m_accessID;
        // The advance is capped at Count, so the last entry repeats: with three entries, a reset
        // followed by five calls reads IDs 1, 2, 3, 3, 3.
        m_accessID = Mathf.Min(m_accessID + 1,m_dicCallsItems.Count);
        CallsItem it = m_dicCallsItems[i];
        int val = GameDataManager.getVali(G_DataType.FREE_FUYUO_VALIDATION,1);
        // Unity's int Random.Range excludes maxInterval.
        int res = Random.Range(it.minInterval,it.maxInterval);
        // When the stored validation value plus this price exceeds 99, "-1,0" is returned in place
        // of an interval.
        if(val + m_dicCallsItems[i].price > 99)
        {
            return "-1,0";
        }
        return res + "," + m_dicCallsItems[i].price;
    }

    public string getRedIntervalWithClear(bool bl){
        if(bl){
            m_accessID = 1;
        }
        int i = m_accessID;
        m_accessID = Mathf.Min(m_accessID + 1,m_dicRedPaperDistance.Count);
        RedPaperDistance rpd = m_dicRedPaperDistance[i];
        Debug.LogError("getRedIntervalWithClear:0:" + GameDataManager.getVali(G_DataType.FREE_FUYUO_VALIDATION,0) + " 1: " + GameDataManager.getVali(G_DataType.FREE_FUYUO_VALIDATION,1) + " price: " + m_dicRedPaperDistance[i].price);
        // Same cutoff as the calls table, using the distance entry's price.
        if(GameDataManager.getVali(G_DataType.FREE_FUYUO_VALIDATION,1) + m_dicRedPaperDistance[i].price > 99) return "-1,0";
        return Random.Range(rpd.minInterval,rpd.maxInterval) + "," + m_dicRedPaperDistance[i].price;
    }

    public int getCountryID(){
        return m_countryID;
    }

    public void setCountryID(int id){
        m_countryID = id;
    }

    public bool getBollonProgress(int i)
    {
        if (i == 1)
        {
            // Index 1 keys its flag by today's long date string, so it reads as unset on each new
            // day; other indices use a fixed key.
            return PlayerUtils.GetInt("ballonPackageUI" + i + System.DateTime.Now.ToLongDateString(), 0) == 1;
        }

        return PlayerUtils.GetInt("ballonPackageUI" + i, 0) == 1;
    }

    public void setBollonProgress(int i, bool data)
    {
        if (i == 1)
        {
            PlayerUtils.Save("ballonPackageUI" + i + System.DateTime.Now.ToLongDateString(), data ? 1 : 0);
        }
        else
            PlayerUtils.Save("ballonPackageUI" + i, data ? 1 : 0);
    }

    /// <summary>
    /// True only when flags 0 and 1 are set and all three package checks pass.
    /// </summary>
    public bool getAllBollonProgress()
    {
        if (!getBollonProgress(0)) return false;
        if (!getBollonProgress(1)) return false;
        if (!isZXJPackage()) return false;
        if (!isXAPackage()) return false;
        if (!isLXEPackage()) return false;
        return true;

    }

    public bool isZXJPackage()
    {
        // Requires a nonzero count for every listed item ID.
        int[] ids = new int[] { 103, 930, 853 };
        int id;
        Item i;
        foreach (int item in ids)
        {
            id = item;
            i = ItemManager.instance.GetItem(id);
            if (i.Count == 0)
                return false;
        }
        return true;
    }

    public int getZXJPackage()
    {
        return 122;
    }

    public bool isXAPackage()
    {
        var i = ItemManager.instance.GetItem(100);
        return i.Count > 0;
    }

    public bool isLXEPackage()
    {
        var i = ItemManager.instance.GetItem(100);
        return i.Count > 0;
    }

    /// <summary>
    /// The reserve count is persisted through PlayerUtils under a fixed key and defaults to 0.
    /// </summary>
    public int getCallsReserveCount()
    {
        return PlayerUtils.GetInt("calls_reserve_count", 0);
    }

    public void setCallReserveCount(int i)
    {
        PlayerUtils.Save("calls_reserve_count", i);
    }

}

[System.Serializable]
public class RedPaperItemData
{
    public UnityEngine.UI.Text m_labelDescription;
    public UnityEngine.UI.Image m_spriteIcon;
    public GameObject m_objectItem;
    public UnityEngine.UI.Text m_labelName;
}
