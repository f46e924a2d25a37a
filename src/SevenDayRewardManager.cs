/*
 * Loads the seven-day sign-in rows from config, groups them by VIP flag and grants a day's items.
 * A login counter is stored in PlayerPrefs under LOGIN_DAY as year_month_day_count. Initialize,
 * run after Awake sets instance, loads the config and reads the counter, setting Is_TodayGet by
 * whether the stored date is earlier than today. Both claim methods grant items, update the
 * counter and save. The static CheckIsShow reads the same key to decide how the sign-in UI
 * appears.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Init splits DailyReward on commas into DailyRewardList, which must already be non-null, so
/// "5_10,7_1" gives two entries in itemId_count form.
/// </summary>
public class SevenDayRewardData
{
    /// <summary>
    /// A value of 1 marks a VIP row, and any other value a normal row.
    /// </summary>
    public int Is_Vip = 0;
    public int DayNum = 1;
    public string DailyReward = "";
    public string ImageName = "";
    public string ContentText = "";
    public int Is_ShowModel = 0;
    public int ShowModelID = 0;
    public List<string> DailyRewardList;

    public void Init()
    {
        if (!string.IsNullOrEmpty(DailyReward))
        {
            string[] DailyRewards = DailyReward.Split(new char[] { ',' });
            if (DailyRewards != null && DailyRewards.Length > 0)
            {
                for (int i = 0, num = DailyRewards.Length; i < num; i++)
                {
                    DailyRewardList.Add(DailyRewards[i]);
                }
            }
        }
    }
}

public class SevenDayRewardManager : MonoBehaviour
{
    public const string CONFIGNAME = "SevenDayRewardCfg";
    public static SevenDayRewardManager instance;
    /// <summary>
    /// Rows keep their config order within each list.
    /// </summary>
    public Dictionary<bool, List<SevenDayRewardData>> m_RewardDataMap = new Dictionary<bool, List<SevenDayRewardData>>();//key为是否是VIP

    public bool Is_TodayGet = false;
    /// <summary>
    /// Stays -1 until Initialize reads PlayerPrefs.
    /// </summary>
    public int m_LogInDay = -1;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    /// <summary>
    /// 初始化配表
    /// </summary>
    public void Initialize()
    {
        LoadCfg();
        m_LogInDay = GetLogInDay();
    }
    /// <summary>
    /// 初始化配表
    /// </summary>
    void LoadCfg()
    {
        List<SevenDayRewardData> _list = new List<SevenDayRewardData>();
        // The callback reloads the config when it updates, and each reload replaces the existing
        // rows.
        FileUtil.loadConfig(CONFIGNAME, ref _list, OnCfgUpdateResult, false);
        // The map is cleared only when rows were loaded, so an empty load keeps the previous data.
        if (_list != null && _list.Count > 0)
        {
            int _count = _list.Count;
            bool _isVip = false;
            m_RewardDataMap.Clear();
            for (int i = 0; i < _count; i++)
            {
                _list[i].Init();
                _isVip = _list[i].Is_Vip == 1;
                if (!m_RewardDataMap.ContainsKey(_isVip))
                {
                    m_RewardDataMap.Add(_isVip, new List<SevenDayRewardData>());
                    m_RewardDataMap[_isVip].Add(_list[i]);
                }
                else
                {
                    m_RewardDataMap[_isVip].Add(_list[i]);
                }
            }
        }
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == CONFIGNAME)
        {
            LoadCfg();
        }
    }

    /// <summary>
    /// 获取指定等级指定天数的签到数据
    /// </summary>
    public SevenDayRewardData GetRewardDataByDay(bool _isVip, int _day)
    {
        // The dictionary indexer throws if no rows with that VIP flag were loaded. Otherwise the
        // method returns the first row whose DayNum matches, or logs and returns null.
        for (int i = 0, num = m_RewardDataMap[_isVip].Count; i < num; i++)
        {
            if (m_RewardDataMap[_isVip][i].DayNum == _day)
            {
                return m_RewardDataMap[_isVip][i];
            }
        }
        Debug.LogError("dont find the day " + _day);
        return null;
    }

    /// <summary>
    /// 领取某一天的签到奖励
    /// </summary>
    public void GetRewardByDay(int _day)
    {
        GetReward(_day);

        // The counter goes up on every call, unlike the special claim, which counts once per day.
        m_LogInDay++;
        Is_TodayGet = true;

        SaveLogInDay();
    }

    /// <summary>
    /// Rows are chosen by the player's current VIP status. For role, pet, rider and weapon items
    /// the count added is 1 minus the current count, so an owned Count of 0 adds 1 and a Count of 1
    /// adds 0. The tip still shows the configured amount.
    /// </summary>
    void GetReward(int _day)
    {
        SevenDayRewardData _data = GetRewardDataByDay(VIPManager.HasVip(), _day);
        Item item;
        int rewardNum = _data.DailyRewardList.Count;
        string[] tempStrs;
        for (int i = 0; i < rewardNum; i++)
        {
            tempStrs = _data.DailyRewardList[i].Split(new char[] { '_' });
            item = ItemManager.instance.GetItem(int.Parse(tempStrs[0]));
            if (item != null)
            {
                if (item.tag == "role" || item.tag == "pet" || item.tag == "rider" || item.tag == "weapon")
                {
                    ItemManager.instance.AddItem(item.itemId, 1 - item.Count);
                }
                else
                {
                    ItemManager.instance.AddItem(item.itemId, int.Parse(tempStrs[1]));
                }

                UIManager.instance.showAlertTip("恭喜获得：\n" + item.name + " x" + int.Parse(tempStrs[1]));//显示礼物信息
            }
            else
            {
                Debug.LogError("wrong" + int.Parse(tempStrs[0]));
            }
        }
    }

    /// <summary>
    /// Claiming the normal reward first and then this one on the same day raises m_LogInDay only
    /// once.
    /// </summary>
    public void GetRewardSpecialByDay(int _day)
    {
        GetRewardSpecial(_day);
        if (!Is_TodayGet)
        {
            m_LogInDay++;
        }
        Is_TodayGet = true;

        SaveLogInDay();
    }
    /// <summary>
    /// Always reads VIP rows. If today's reward was already claimed, ordinary items give half the
    /// configured amount using integer division, so 5 becomes 2. _str is overwritten on each item,
    /// so the tip names only the last valid entry.
    /// </summary>
    void GetRewardSpecial(int _day)
    {
        SevenDayRewardData _data = GetRewardDataByDay(true, _day);
        Item item;
        int rewardNum = _data.DailyRewardList.Count;
        string[] tempStrs;
        int _num = 0;
        string _str = "";
        for (int i = 0; i < rewardNum; i++)
        {
            tempStrs = _data.DailyRewardList[i].Split(new char[] { '_' });
            item = ItemManager.instance.GetItem(int.Parse(tempStrs[0]));
            if (item != null)
            {
                if (item.tag == "role" || item.tag == "pet" || item.tag == "rider" || item.tag == "weapon")
                {
                    ItemManager.instance.AddItem(item.itemId, 1 - item.Count);
                }
                else
                {
                    if (Is_TodayGet)
                    {
                        _num = int.Parse(tempStrs[1]) / 2;
                    }
                    else
                    {
                        _num = int.Parse(tempStrs[1]);
                    }
                    ItemManager.instance.AddItem(item.itemId, _num);
                }

                _str = item.name + " x" + _num;
            }
            else
            {
                Debug.LogError("wrong" + int.Parse(tempStrs[0]));
            }
        }
        UIManager.instance.ShowAlertTip("特权签到获得：\n" + _str, 1.0f, 3f, new Vector3(0, -100, 0), new Vector3(0, 0, 0), new Vector3(0, 200, 0));
    }

    /// <summary>
    /// An empty key gives AutoShowUI, and a stored count of 7 or more gives HideAll. A stored date
    /// earlier than today, compared by year, then month, then day, gives AutoShowUI, and anything
    /// else gives ShowButton.
    /// </summary>
    public static ShowSevenDayType CheckIsShow()
    {

        string lognDay = PlayerPrefs.GetString("LOGIN_DAY", "");
        string[] loginTime;
        System.DateTime _now = System.DateTime.Now;
        if (string.IsNullOrEmpty(lognDay))//第一次登陆
        {
            return ShowSevenDayType.AutoShowUI;
        }
        loginTime = lognDay.Split(new char[] { '_' });
        int year = int.Parse(loginTime[0]);
        int month = int.Parse(loginTime[1]);
        int day = int.Parse(loginTime[2]);
        int curDay = int.Parse(loginTime[3]);
        if (curDay >= 7)
        {
            return ShowSevenDayType.HideAll;
        }
        if (_now.Year > year || (_now.Year == year && _now.Month > month) || (_now.Year == year && _now.Month == month && _now.Day > day))
        {
            return ShowSevenDayType.AutoShowUI;
        }
        else
        {
            return ShowSevenDayType.ShowButton;
        }
    }
    public void SaveLogInDay()
    {
        System.DateTime _now = System.DateTime.Now;
        // Fields are joined with underscores and not zero-padded, which matches the split and
        // int.Parse in the readers.
        string _str = _now.Year + "_" + _now.Month + "_" + _now.Day + "_" + m_LogInDay;
        PlayerPrefs.SetString("LOGIN_DAY", _str);
    }
    /// <summary>
    /// Both dated branches return the stored count; only Is_TodayGet differs. An empty key returns
    /// 0 and leaves Is_TodayGet as it was.
    /// </summary>
    public int GetLogInDay()
    {
        string lognDay = PlayerPrefs.GetString("LOGIN_DAY", "");
        string[] loginTime;
        System.DateTime _now = System.DateTime.Now;
        if (string.IsNullOrEmpty(lognDay))//第一次登陆
        {
            return 0;
        }
        loginTime = lognDay.Split(new char[] { '_' });
        int year = int.Parse(loginTime[0]);
        int month = int.Parse(loginTime[1]);
        int day = int.Parse(loginTime[2]);
        if (_now.Year > year || (_now.Year == year && _now.Month > month) || (_now.Year == year && _now.Month == month && _now.Day > day))
        {
            Is_TodayGet = false;
            return int.Parse(loginTime[3]);
        }
        else
        {
            Is_TodayGet = true;
            return int.Parse(loginTime[3]);
        }
    }
}
