/*
 * Tracks a timed online reward. It keeps per-day counters in PlayerUtils, under keys built from a
 * prefix, the current date and a suffix, so each new day starts from zero claims and no saved
 * time. Update calls RefreshTime every frame to show the countdown for the next claim, using the
 * wait minutes from rewardDatas indexed by today's claim count. The claim methods bump the count
 * and restart the timer from the current time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class Online_Reward_Mananger : MonoBehaviour {

    public const string File_Name = "Online_Reward_Config";

    public static string Online_Prefix = "OnlineReward";

    public static string Online_Last_Get_Time = "Last_Get_Time";

    public static string Online_Get_Time = "Get_Time";

    public static string Online_Double_Reward = "Get_Double_Reward";

    public Text remainTime;

    public GameObject effect;

    public List<OnlineRewardData> rewardDatas;

    void Awake()
    {
        rewardDatas = new List<OnlineRewardData>();

        LoadConfig();
    }

    /// <summary>
    /// Appends to rewardDatas, so calling this again would add every entry a second time; Awake
    /// starts it from an empty list.
    /// </summary>
    public void LoadConfig()
    {
        List<OnlineRewardData> f = new List<OnlineRewardData>();
        bool b = FileUtil.loadConfig<List<OnlineRewardData>>(File_Name, ref f, null);
        foreach(OnlineRewardData o in f)
        {
            o.anaylseData();
            rewardDatas.Add(o);
        }
    }

    void Update()
    {
        RefreshTime();
    }

    /// <summary>
    /// With at least 3 of the item ItemID.天使羽毛, the balloon package is offered first. If it is not
    /// shown, or its callback reports false, the reward panel opens instead.
    /// </summary>
    public void OnGetReward()
    {
        Item item = ItemManager.instance.GetItem(ItemID.天使羽毛);
        if (item.Count >= 3)
        {
            if (!ModelLevelUIController.ModelLevelImpl.ShowBallonPackage(onGetReward2)) OnGetReward1();
        }
        else
        {
            OnGetReward1();
        }
    }

    public void onGetReward2(bool bl)
    {
        if (!bl)
        {
            OnGetReward1();
        }
    }

    public void OnGetReward1()
    {
        GameDataManager.setVal(G_DataType.C_UITABLE_VALUES, -18);
        Online_Reward_Panel.Show(this,-1);
    }

    /// <summary>
    /// Increments today's claim count and stores the current ticks, which restarts the countdown in
    /// RefreshTime.
    /// </summary>
    public void TrueGetNormalReward()
    {
        int count = PlayerUtils.GetInt(GetTime(), 0) + 1;
        PlayerUtils.Save(GetTime(), count);
        PlayerUtils.Save(LastGetTime(), System.DateTime.Now.Ticks.ToString());
    }

    /// <summary>
    /// The double flag is keyed by the claim number that is about to be made (count + 1), which is
    /// the same key isGetDouble reads.
    /// </summary>
    public void TryeGetDoubleReward()
    {
        int count = PlayerUtils.GetInt(GetTime(), 0) + 1;
        PlayerUtils.Save(GetDouble(count),1);
    }

    public bool isGetDouble()
    {
        int count = PlayerUtils.GetInt(GetTime(), 0) + 1;
        int double_ = PlayerUtils.GetInt(GetDouble(count), 0);
        return double_ != 0;
    }

    public void RefreshTime()
    {
        int count = PlayerUtils.GetInt(GetTime(), 0) + 1;
        // count is today's claims plus one. While count < rewardDatas.Count, entry count - 1 is
        // used; otherwise the last entry is used. With 4 entries and 0 claims, entry 0 applies;
        // from count 4 onward, the last entry applies.
        int minute = count < rewardDatas.Count ? rewardDatas[count - 1].time : rewardDatas[rewardDatas.Count - 1].time;
        string lastTime = PlayerUtils.GetString(LastGetTime(), "");
        DateTime lastGetTime;
        if (lastTime != "")
        {
            lastGetTime = new DateTime(long.Parse(lastTime));
        }
        else
        {
            // With no saved time today, the current time is stored, so the countdown starts from
            // the first display of the day.
            PlayerUtils.Save(LastGetTime(), System.DateTime.Now.Ticks.ToString());
            lastGetTime = System.DateTime.Now;
        }
        int timeRemain = minute * 60 - (int)(System.DateTime.Now - lastGetTime).TotalSeconds;
        // Shown as MM:SS; for example, 125 seconds left gives "02:05". The text is empty once time
        // runs out, and the effect then turns on.
        remainTime.text = timeRemain > 0 ? (timeRemain / 60).ToString("D2") + ":" + (timeRemain % 60).ToString("D2") : "";
        if(!(timeRemain > 0))
        {
            effect.SetActive(true);
        }
        else
        {
            effect.SetActive(false);
        }
    }

    public static string getToday()
    {
        // Year, month and day are concatenated without separators or zero padding.
        return DateTime.Now.Year + "" + DateTime.Now.Month + "" + DateTime.Now.Day;
    }

    public static string LastGetTime()
    {
        return Online_Prefix + getToday() + Online_Last_Get_Time;
    }

    public static string GetTime()
    {
        return Online_Prefix + getToday() + Online_Get_Time;
    }

    public static string GetDouble(int number)
    {
        return Online_Prefix + getToday() + Online_Double_Reward + number;
    }

}
