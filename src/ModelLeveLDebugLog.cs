/*
 * Sends debug log entries by numeric enum ID, passing false for buttons and true for pages.
 */
using UnityEngine;

public class ModelLeveLDebugLog
{
    public static void SendButtonLog(ModelLevelButtonID btnId)
    {
        AldeniaManager.instance.logSender.SendDebugLog(false, (int)btnId, "");
    }

    public static void SendPageLog(ModelLevelPageID pageId)
    {
        AldeniaManager.instance.logSender.SendDebugLog(true, (int)pageId, "");
    }
}
