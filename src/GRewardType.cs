using UnityEngine;

/// <summary>
/// 奖励数据的来源：任务，签到，礼包
/// </summary>
public enum GRewardType
{
    Task,
    SignIn,
    Package,
}
