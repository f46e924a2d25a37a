/// <summary>
/// 未读邮件数改变事件
/// </summary>
public class OnMailCountChangeEvent : GameEvent
{
    public const string Name = "OnMailCountChangeEvent";

    /// <summary>
    /// 当前未读邮件数
    /// </summary>
    public int curCount;

    public OnMailCountChangeEvent(int curCount) : base(Name)
    {
        this.curCount = curCount;
    }
}
