using UnityEngine;

/// <summary>
/// 比赛活动配置（CompetitionConfig）。时间格式 yyyy-MM-dd HH:mm:ss；endTime 为空时不结束；
/// cycleDays 大于0时活动按这个天数一轮一轮重新开始（每轮重新排名），为0时只有一轮
/// </summary>
public class CompetitionConfig
{
    public string id;
    public string title;
    public string imgURL = "";
    public string beginTime;
    public string endTime = "";
    public int cycleDays = 0;
}
