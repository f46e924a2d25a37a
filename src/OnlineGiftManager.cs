/*
 * Runs a daily online-time gift and a purchasable recommended bundle. Start loads both configs
 * before SetData starts or resumes the day's gift chain and RefreshRecommandData rolls a bundle,
 * so both tables are filled first. Progress lives in player storage: Index counts gifts claimed
 * today, and StartTime, EndTime and LastStartTime are saved as formatted strings. Each claim
 * grants m_Items, then RefreshNewDate arms the next timer until deadlineIndex claims are reached.
 */
using ValbeVo.FF;
using System;
using System.Collections.Generic;
using UnityEngine;

public class OnlineGiftManager : MonoBehaviour
{
    private const string File_Name = "OnlineGiftConfig";
    private const string RecommandFile_Name = "myRecommandItems";
    /// <summary>
    /// Gift configs keyed by id. SetData and RefreshNewDate look up ids 0 to deadlineIndex - 1
    /// directly, so each of those ids must exist.
    /// </summary>
    private Dictionary<int, OnlineGiftItem> mOnlineGiftItems = new Dictionary<int, OnlineGiftItem>();
    private OnlineGiftState mState = OnlineGiftState.None;
    public static OnlineGiftManager instance;

    public List<RecommandItem> mRecommandItems = new List<RecommandItem>();
    
    private int mID;                              //当前礼包id
    private int mOnlineTime;                      //当前礼包的在线存活时间
    private string mItems;                        //当前获得的礼包道具

    public List<OnlineItem> m_Items = new List<OnlineItem>();                            //用于给予奖励道具
    public List<OnlineItem> m_Recommand_Items = new List<OnlineItem>();                            //用于给予奖励道具
    public int mRecommandIndex=0;
    public RecommandItem mCurRecItems = null;
     
    //四次领取，涉及到跨天只给予一次特殊处理【用于判断是否显示领取当日全部奖励】
    public int deadlineIndex = 4;

    public void Awake()
    {
        instance = this;  
    }

    public void Start()
    {
        LoadFileCfg();
        LoadRecommandFileCfg();
        SetData();
        RefreshRecommandData();
    }

    public void RefreshRecommandData()
    {
         mCurRecItems=GetNewRecommandItem();
        m_Recommand_Items.Clear();
        string itemList = mCurRecItems.items;
        //道具以及数量用逗号隔开
        string[] str1 = itemList.Split(',');
        for (int i = 0; i < str1.Length; i++)
        {
            OnlineItem item = new OnlineItem(); 
            string[] str2 = str1[i].Split('_');
            item.item_id = int.Parse(str2[0]);
            item.item_count = int.Parse(str2[1]);
            m_Recommand_Items.Add(item);
        }

    }

    private RecommandItem GetNewRecommandItem()
    {
        int index = 0;
        while (true)
        {
            // Keeps rolling until it lands either on the last entry, which is always accepted, or
            // on an entry whose first item the player holds none of. The list needs at least one
            // entry.
            index = UnityEngine.Random.Range(0, mRecommandItems.Count);
            if(index < mRecommandItems.Count - 1)
            {
                int id = int.Parse(mRecommandItems[index].items.Split(',')[0].Split('_')[0]);
                Item temp = ItemManager.instance.GetItem(id);
                if(temp.Count <= 0)
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }
        return mRecommandItems[index];
    }

    //加载礼包数据
    private void LoadFileCfg()
    {
        List<OnlineGiftItem> items = new List<OnlineGiftItem>();
        // Passes OnCfgUpdateResult, so a later update notice for this file name reloads the table.
        FileUtil.loadConfig<List<OnlineGiftItem>>(File_Name, ref items, OnCfgUpdateResult, false);

        if (items != null && items.Count > 0)
        {
            int nRecordNumber = items.Count;

            // The table is cleared only when the load returned rows. An empty or failed load logs
            // an error and keeps the previous entries. A duplicate id throws from Add.
            mOnlineGiftItems.Clear();

            for (int i = 0; i < nRecordNumber; i++)
            {
                OnlineGiftItem item = items[i];
                mOnlineGiftItems.Add(item.id, item);
            }
        }
        else
        {
            Debug.LogError("加载人物配置文件出错");
        }
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == File_Name)
        {
            LoadFileCfg();
        }       
    }

    private void LoadRecommandFileCfg()
    {
        List<RecommandItem> items = new List<RecommandItem>();
        // Same pattern for the bundles. They keep file order, so the last one acts as the fallback
        // in GetNewRecommandItem.
        FileUtil.loadConfig<List<RecommandItem>>(RecommandFile_Name, ref items, OnReConfigUpdateResult, false);

        if (items != null && items.Count > 0)
        {
            int nRecordNumber = items.Count;
            mRecommandItems.Clear();

            for (int i = 0; i < nRecordNumber; i++)
            {
                mRecommandItems.Add(items[i]);
            }
        }
        else
        {
            Debug.LogError("加载人物配置文件出错");
        }
    }

    private void OnReConfigUpdateResult(string cfgName)
    {
        if (cfgName == RecommandFile_Name)
        {
            LoadRecommandFileCfg();
        }
    }

    public int Index
    {
        get
        {
            // Gifts claimed today, persisted under the "Index" key and defaulting to 0.
            return  PlayerUtils.GetInt("Index",0);
        }
        set
        {
            PlayerUtils.Save("Index", value);
        }
    }

    //判断是否大于领取天数
    public OnlineGiftState GetState()
    { 
        // With deadlineIndex 4, an Index of 0 to 3 means a gift is pending: OnGoing while its
        // timer runs and ItemFinish once it has elapsed. An Index of 4 or more means TodayFinish.
        if (Index < deadlineIndex)
        {
            if (LeftTime > 0)
            {
                mState = OnlineGiftState.OnGoing;
            }
            else
            {
                mState = OnlineGiftState.ItemFinish;
            }   
        }
        else
        {
            mState = OnlineGiftState.TodayFinish;
        }
        return mState;
    }

    public DateTime StartTime
    {
        // When nothing is stored, the getter returns the current time, so an unsaved StartTime
        // reads as now. Values are written and parsed with the same fixed pattern.
        get { return DateTime.ParseExact(PlayerUtils.GetString("StartTime",DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff")), "MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.CurrentCulture); }
        set
        {
            PlayerUtils.Save("StartTime", value.ToString("MM/dd/yyyy HH:mm:ss.fff"));
        }
    }

    public DateTime EndTime
    {
        get { return DateTime.ParseExact(PlayerUtils.GetString("EndTime", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff")), "MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.CurrentCulture); }
        set
        {
            PlayerUtils.Save("EndTime", value.ToString("MM/dd/yyyy HH:mm:ss.fff"));
        }
    }

    public DateTime LastStartTime
    {
        get { return DateTime.ParseExact(PlayerUtils.GetString("LastStartTime", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss.fff")), "MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.CurrentCulture); }
        set
        {
            PlayerUtils.Save("LastStartTime", value.ToString("MM/dd/yyyy HH:mm:ss.fff"));
        }

    }

    public int Countdown
    {
        get
        {
            // Clamps the remaining time at zero for display.
            if(LeftTime>0)
            return LeftTime;
            return 0;

        }
    }
    
    public bool IsNewDay
    {
        get 
        {
            // The first read ever stores the flag and reports a new day, so reading this property
            // has a side effect. Later reads compare day-of-year with LastStartTime, and any
            // difference counts as a new day, including one across a year boundary such as 365
            // against 1.
            if (PlayerUtils.GetInt("IsNewDay",0) == 0)
            {
                PlayerUtils.Save("IsNewDay", 1);
                return true;
            }
            if (Mathf.Abs(LastStartTime.DayOfYear - DateTime.Now.DayOfYear) >= 1)
            {
                return true;
            }
            return false; 
        }
    }

    public int LeftTime
    {
        get {
            // Whole seconds until EndTime, truncated toward zero and negative once passed. For
            // example, 90.7 seconds left reads as 90.
            return (int)(EndTime - DateTime.Now).TotalSeconds;;
        }
    }

    //初始化新的一天或者继续在线
    private void SetData()
    {
        // On a new day the chain restarts at gift 0, with its timer measured from now. Otherwise
        // the saved Index and EndTime carry on and only m_Items is rebuilt.
        if (IsNewDay)                                                                              //如果是新的一天                                              
        {
            LastStartTime = DateTime.Now; 
            StartTime = LastStartTime;                                                             //把起始时间设置为当前时间
            Index = 0;                                                                             //新一天的第一个礼包id==0
            OnlineGiftItem tmpItem = mOnlineGiftItems[Index];                                      //从配置礼包里取出第一个礼包 即id==0
            EndTime = StartTime.AddSeconds(tmpItem.onlineTime);                                    //用起始时间相加计算出第一个礼包的结束时间
            mState = OnlineGiftState.OnGoing;
        }
        ResetGiftItem(Index);                                                                      //新的一天和跨天的状态都需要给予参数
    }

    //获取当前应该领取的礼包id
    public int GetCurIndex()
    {
        // Clamps to the last gift once all are claimed. For example, Index 4 with deadlineIndex 4
        // gives 3, so lookups stay inside the configured ids.
        return Index < deadlineIndex ? Index : (deadlineIndex - 1);
    }

    //领取礼包奖励，给玩家道具［本地存储］
    public void GiveOnlineReward()
    {
        String getString = "恭喜您获得";
        // Grants each item, looks it up again for its display name, and appends one line per item
        // to a single alert.
        for (int i = 0; i < m_Items.Count; i++)
        {
            //给予奖励道具量
            ItemManager.instance.AddItem(m_Items[i].item_id, m_Items[i].item_count);
            //取出道具名称
            Item item = ItemManager.instance.GetItem(m_Items[i].item_id);
            getString += "\n" + item.name + " x" + m_Items[i].item_count;
        }
        //领取奖励弹板提示框
        UIManager.instance.showAlertTip(getString);
    }

    //跨天时同时更新下一个礼包id确定下一个礼包状态
    public void RefreshNewDate()
    {
        StartTime = DateTime.Now;                                                                  //当前最新时间
        // Advancing past the last gift, from 3 to 4, sets no new EndTime and keeps the previous
        // m_Items. GetState then reports TodayFinish.
        Index += 1;
        if (Index < deadlineIndex)   
        {
            OnlineGiftItem tmpItem = mOnlineGiftItems[Index];                                      //从配置礼包里取出下一个礼包 
            EndTime = StartTime.AddSeconds(tmpItem.onlineTime);                                    //用起始时间相加计算出下一个礼包的结束时间
            ResetGiftItem(Index);
        }
        
    }

    //初始化礼包id的道具和在线时间
    private void ResetGiftItem(int index)
    {
        // Reads the clamped index from GetCurIndex, then rebuilds m_Items from that gift's
        // id_count pairs.
        int id = GetCurIndex();
        OnlineGiftItem item = mOnlineGiftItems[id];
        mID = item.id;
        mOnlineTime = item.onlineTime;
        mItems = item.items;
        m_Items.Clear();
        //道具以及数量用逗号隔开
        string[] str1 = mItems.Split(',');
        for (int i = 0; i < str1.Length; i++)
        {
            OnlineItem mItem = new OnlineItem();
            mItem.item_id = int.Parse(str1[i].Split('_')[0]);
            mItem.item_count = int.Parse(str1[i].Split('_')[1]);
            m_Items.Add(mItem);
        }
    }

    public void GiveRecommandItems()
    {
        String getString = "恭喜您获得";
        Item item;
        for (int i = 0; i < m_Recommand_Items.Count; i++)
        {
            //给予奖励道具量
            ItemManager.instance.AddItem(m_Recommand_Items[i].item_id, m_Recommand_Items[i].item_count);
            //取出道具名称
            item = ItemManager.instance.GetItem(m_Recommand_Items[i].item_id);
            getString += "\n" + item.name + " x" + m_Recommand_Items[i].item_count;
        }
        //领取奖励弹板提示框
        UIManager.instance.showAlertTip(getString);
        // After granting, a fresh bundle is rolled, and it can land on the same entry again.
        RefreshRecommandData();
    }
}

[Serializable]
public class OnlineGiftItem
{
    public int id;
    public int onlineTime;
    public string items;
}

[Serializable]
public class RecommandItem
{
    public int id;
    public int costId;
    public int price;
    public string items="";
}

public class OnlineItem
{
    public int item_id;
    public int item_count;
}
