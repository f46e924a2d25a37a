/// <summary>
/// 按钮点击和页面打开的调试日志，与 ModelLeveLDebugLog 相同方式经统计SDK发送
/// </summary>
public class DebugLog
{
    public static void SendButtonLog(ButtonID btnId)
    {
        SendButtonLog(btnId, "");
    }

    public static void SendButtonLog(ButtonID btnId, string extra)
    {
        AldeniaManager.instance.logSender.SendDebugLog(false, (int)btnId, extra);
    }

    public static void SendPageLog(PageID pageId)
    {
        AldeniaManager.instance.logSender.SendDebugLog(true, (int)pageId, "");
    }
}
