/// <summary>
/// Three trigger kinds numbered 0 to 2 in declaration order; the first is the zero default.
/// </summary>
public enum TriggerType
{
    普通,
    上跳,
    下滑
}
