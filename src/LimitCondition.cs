/// <summary>
/// Holds one static string naming the send-diamond condition.
/// </summary>
public class LimitCondition
{
    public static string SendDiamondCondition = "送钻石";    
}
