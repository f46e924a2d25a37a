/// <summary>
/// 界面工具
/// </summary>
public static class UIUtil
{
    /// <summary>
    /// 推送礼包购买按钮的文字：与 PayCostTip 相同，需要显示付费确认界面时为“购买”，否则为“领取”
    /// </summary>
    public static string getPushBuyBtnText()
    {
        return DataController.instance.UseValidateUI(true) ? "立即购买" : "立即领取";
    }
}
