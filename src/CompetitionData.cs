using UnityEngine;

/// <summary>
/// 比赛面板（CompetitionUI）的数据：活动、剩余时间、玩家自己的排名和排行榜
/// </summary>
public class CompetitionData
{
    public string id;
    public string title;
    public string imgURL = "";                  // 活动奖励图，空时不加载
    public int overTime;                        // 活动剩余秒数
    public AldeniaUserInfo mRankInfo;           // 玩家自己的排名和积分
    public AldeniaUserInfo[] otherRankInfos;    // 排行榜，第一名在前
}
