using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 无尽模式的排行。没有排行服务器（离线）时只有本机的成绩：每局结束的得分按从高到低记下前
/// Max_Record_Count 个（带日期，存在PlayerUtils的rank_records里），同时交给渠道SDK；
/// 复活界面上显示离超过上一名还差多少分。跑的距离记最近一局和最远一局
/// </summary>
public class RankManager
{
    /// <summary>
    /// 本机排行的一条：得分和得分的时间
    /// </summary>
    public class RankRecord
    {
        public int score;
        public DateTime date;
    }

    public const int Max_Record_Count = 10;
    const string Records_Key = "rank_records";
    const string Best_Distance_Key = "rank_bestDistance";
    const string Last_Distance_Key = "rank_lastDistance";
    const string Date_Format = "yyyyMMddHHmmss";

    private static RankManager _instance;

    private List<RankRecord> mRecords;

    public static RankManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RankManager();
            }
            return _instance;
        }
    }

    private RankManager()
    {
        LoadRecords();
    }

    /// <summary>
    /// 本机排行，得分从高到低；同分的先得的在前
    /// </summary>
    public List<RankRecord> records
    {
        get { return mRecords; }
    }

    public int bestScore
    {
        get { return mRecords.Count > 0 ? mRecords[0].score : 0; }
    }

    public int bestDistance
    {
        get { return PlayerUtils.GetInt(Best_Distance_Key, 0); }
    }

    public int lastDistance
    {
        get { return PlayerUtils.GetInt(Last_Distance_Key, 0); }
    }

    /// <summary>
    /// 这个得分在本机排行里排第几（1起）：排在所有不低于它的成绩后面
    /// </summary>
    public int getRank(int score)
    {
        int rank = 1;
        foreach (RankRecord r in mRecords)
        {
            if (r.score >= score)
            {
                rank++;
            }
        }
        return rank;
    }

    /// <summary>
    /// 一局结束：得分进本机排行（进不了前Max_Record_Count的不记），并交给渠道SDK
    /// </summary>
    public void HandlePlayerScoreOnGameOver(int score)
    {
        int rank = getRank(score);
        if (score > 0 && rank <= Max_Record_Count)
        {
            RankRecord record = new RankRecord();
            record.score = score;
            record.date = DateTime.Now;
            mRecords.Insert(rank - 1, record);
            if (mRecords.Count > Max_Record_Count)
            {
                mRecords.RemoveRange(Max_Record_Count, mRecords.Count - Max_Record_Count);
            }
            SaveRecords();
        }
        SDKManager.instance.sdkInstance.SubmitScore(score);
    }

    /// <summary>
    /// 记下这局跑的距离，比最远的远时也记为最远
    /// </summary>
    public void SaveDistance(int distance)
    {
        PlayerUtils.Save(Last_Distance_Key, distance);
        if (distance > bestDistance)
        {
            PlayerUtils.Save(Best_Distance_Key, distance);
        }
    }

    /// <summary>
    /// 死亡时：按当前得分（含加成）算出排行的说明，交给onDetail
    /// </summary>
    public void HandlePlayerScoreOnDie(CallBack_Void_S onDetail)
    {
        onDetail(getRankDetail(BRAREDORInterface.instance.GetPlayerRunScoreWithAdd()));
    }

    /// <summary>
    /// 排第一：新纪录（没有成绩时为本局得分）；进不了排行：还差多少分进排行；否则：还差多少分超过上一名
    /// </summary>
    public string getRankDetail(int score)
    {
        int rank = getRank(score);
        if (rank == 1)
        {
            if (mRecords.Count == 0)
            {
                return "本局得分" + score;
            }
            return "新纪录！超过最高分" + (score - mRecords[0].score) + "分";
        }
        if (rank > Max_Record_Count)
        {
            return "再得" + (mRecords[Max_Record_Count - 1].score - score + 1) + "分进入排行前" + Max_Record_Count + "名";
        }
        return "再得" + (mRecords[rank - 2].score - score + 1) + "分超过第" + (rank - 1) + "名";
    }

    /// <summary>
    /// 存成 "得分|时间;得分|时间..."，读不了的条目跳过
    /// </summary>
    void LoadRecords()
    {
        mRecords = new List<RankRecord>();
        string str = PlayerUtils.GetString(Records_Key, "");
        foreach (string item in str.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] arr = item.Split('|');
            RankRecord record = new RankRecord();
            if (arr.Length == 2 && int.TryParse(arr[0], out record.score)
                && DateTime.TryParseExact(arr[1], Date_Format, CultureInfo.InvariantCulture, DateTimeStyles.None, out record.date))
            {
                mRecords.Add(record);
            }
        }
    }

    void SaveRecords()
    {
        List<string> items = new List<string>();
        foreach (RankRecord r in mRecords)
        {
            items.Add(r.score + "|" + r.date.ToString(Date_Format, CultureInfo.InvariantCulture));
        }
        PlayerUtils.Save(Records_Key, string.Join(";", items.ToArray()));
    }
}
