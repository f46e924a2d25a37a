using System;
using System.Collections.Generic;


/// <summary>
/// 付费单项
/// </summary>
[System.Serializable]
public class PayItem
{
    /// <summary>
    /// 计费点Id
    /// </summary>
    public int chargeId;
    /// <summary>
    /// 充值金额
    /// </summary>
    public float priceCount;
    /// <summary>
    /// 支付成功总额
    /// </summary>
    public int successCount;
    /// <summary>
    /// 支付失败总额
    /// </summary>
    public int failedCount;

}
/// <summary>
/// 付费信息
/// </summary>
[System.Serializable]
public class PayInfo
{
    /// <summary>
    /// 存档版本（非关键数据本地存档不需要Udid】
    /// </summary>
    public int version;

    /// <summary>
    /// 充值总次数
    /// </summary>
    public int chargeCount;
    /// <summary>
    /// 充值失败总次数
    /// </summary>
    public int failedCount;

    /// <summary>
    /// 总付款金额
    /// </summary>
    public float priceCount;

    #region 新增一组全局变量，用于限制当日最大累计充值金额和游戏界面最大充值金额
    /// <summary>
    /// 当前日期字符串
    /// </summary>
    public string curDateStr;
    /// <summary>
    /// 当前游戏的付款信息
    /// </summary>
    public List<PayItem> curGameItems;
    /// <summary>
    /// 当日充值积累数据
    /// </summary>
    public List<PayItem> curDayItems;
    #endregion

    /// <summary>
    /// 充值详情
    /// </summary>
    public List<PayItem> items;

    /// <summary>
    /// 构造方法
    /// </summary>
    public PayInfo()
    {
        // The constructor creates all three lists so a freshly made record can be added to without
        // null checks.
        items = new List<PayItem>();
        // curDayItems and curGameItems hold per-day and per-game totals, kept apart from the
        // lifetime items list.
        curDayItems = new List<PayItem>();
        curGameItems = new List<PayItem>();
    }
}
