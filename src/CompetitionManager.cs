using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 比赛活动。活动表来自CompetitionConfig，表里靠前的活动优先。没有比赛服务器（离线），
/// 排行榜只有本机在这一轮活动时间里的成绩（RankManager的本机排行），玩家自己是其中最好的一个
/// </summary>
public class CompetitionManager
{
    const string Competition_Config_Name = "CompetitionConfig";
    const string Time_Format = "yyyy-MM-dd HH:mm:ss";
    const string Self_Name = "我";

    private static CompetitionManager _instance;

    private List<CompetitionConfig> mConfigs = new List<CompetitionConfig>();

    public static CompetitionManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CompetitionManager();
            }
            return _instance;
        }
    }

    private CompetitionManager()
    {
        LoadConfig();
    }

    void LoadConfig()
    {
        List<CompetitionConfig> list = new List<CompetitionConfig>();
        FileUtil.loadConfig<List<CompetitionConfig>>(Competition_Config_Name, ref list, OnCfgUpdate, false);
        mConfigs = list != null ? list : new List<CompetitionConfig>();
    }

    public void OnCfgUpdate(string cfgName)
    {
        if (cfgName == Competition_Config_Name)
        {
            LoadConfig();
        }
    }

    /// <summary>
    /// now时正在进行的活动和它这一轮的起止时间，没有时返回null
    /// </summary>
    public CompetitionConfig getCurCompetition(DateTime now, out DateTime roundBegin, out DateTime roundEnd)
    {
        foreach (CompetitionConfig cfg in mConfigs)
        {
            DateTime begin = DateTime.ParseExact(cfg.beginTime, Time_Format, CultureInfo.InvariantCulture);
            DateTime end = string.IsNullOrEmpty(cfg.endTime) ? DateTime.MaxValue : DateTime.ParseExact(cfg.endTime, Time_Format, CultureInfo.InvariantCulture);
            if (now < begin || now >= end)
            {
                continue;
            }
            roundBegin = begin;
            roundEnd = end;
            if (cfg.cycleDays > 0)
            {
                // 第几轮：从活动开始起每cycleDays天一轮，最后一轮到活动结束为止
                int round = (int)((now - begin).TotalDays / cfg.cycleDays);
                roundBegin = begin.AddDays(round * cfg.cycleDays);
                if (roundBegin.AddDays(cfg.cycleDays) < roundEnd)
                {
                    roundEnd = roundBegin.AddDays(cfg.cycleDays);
                }
            }
            return cfg;
        }
        roundBegin = DateTime.MinValue;
        roundEnd = DateTime.MinValue;
        return null;
    }

    /// <summary>
    /// 取当前活动的数据交给callback；没有正在进行的活动时交null
    /// </summary>
    public void getCompetitionData(Action<CompetitionData> callback)
    {
        DateTime now = DateTime.Now;
        DateTime roundBegin;
        DateTime roundEnd;
        CompetitionConfig cfg = getCurCompetition(now, out roundBegin, out roundEnd);
        if (cfg == null)
        {
            callback(null);
            return;
        }

        CompetitionData data = new CompetitionData();
        data.id = cfg.id;
        data.title = cfg.title;
        data.imgURL = cfg.imgURL != null ? cfg.imgURL : "";
        data.overTime = (int)Math.Min((roundEnd - now).TotalSeconds, int.MaxValue);

        // 本机这一轮的成绩，已按得分从高到低排好；每条用得分的时间作名字
        List<AldeniaUserInfo> rows = new List<AldeniaUserInfo>();
        foreach (RankManager.RankRecord record in RankManager.instance.records)
        {
            if (record.date >= roundBegin && record.date < roundEnd)
            {
                AldeniaUserInfo info = new AldeniaUserInfo();
                info.nickName = record.date.ToString("MM-dd HH:mm");
                info.rank = rows.Count + 1;
                info.score = record.score.ToString();
                rows.Add(info);
            }
        }
        data.otherRankInfos = rows.ToArray();

        data.mRankInfo = new AldeniaUserInfo();
        data.mRankInfo.nickName = Self_Name;
        data.mRankInfo.rank = rows.Count > 0 ? 1 : 0;
        data.mRankInfo.score = rows.Count > 0 ? rows[0].score : "0";

        callback(data);
    }
}
