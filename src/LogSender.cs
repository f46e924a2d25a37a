using System.Collections.Generic;

/// <summary>
/// Keeps the pay intents (what the player meant to buy, why and where) before each payment, for
/// the pay log.
/// </summary>
public static class LogSender
{
    /// <summary>
    /// The PayReason logged for the small-charge package.
    /// </summary>
    public const int PayReason_SmallPackage = 100;

    public class PayIntent
    {
        public PayReason reason;
        public int itemId;
        public int param1;
        public int param2;
        public PayPos pos;
        public string extra;
    }

    public static readonly List<PayIntent> intents = new List<PayIntent>();

    public static PayIntent LastIntent
    {
        get { return intents.Count > 0 ? intents[intents.Count - 1] : null; }
    }

    public static void SaveIntentPayInfo(PayReason reason, int itemId, int param1, int param2, PayPos pos, string extra = "")
    {
        PayIntent intent = new PayIntent();
        intent.reason = reason;
        intent.itemId = itemId;
        intent.param1 = param1;
        intent.param2 = param2;
        intent.pos = pos;
        intent.extra = extra;
        intents.Add(intent);
    }

    public static void SaveIntentPayInfo(PayReason reason, int itemId, int param1, int param2, PayPosCustom pos, string extra = "")
    {
        SaveIntentPayInfo(reason, itemId, param1, param2, (PayPos)pos, extra);
    }
}
