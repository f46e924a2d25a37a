/*
 * Plain data holder for one reward entry, with no behavior.
 */
using UnityEngine;

    /**
	 * 用于存储 任务，签到，等礼包数据
	 */
    public class GRewardItem
{
    public int itemId;
    public int count;
    public int typeId;
    public GRewardType type;

    /// <summary>
    /// Leaves every field at its default: zero and the enum's zero value.
    /// </summary>
    public GRewardItem()
    {
    }
}
