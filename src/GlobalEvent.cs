/// <summary>
/// 全局事件名，与 GameEventNames 相同
/// </summary>
public static class GlobalEvent
{
    public const string ItemCountChangeEvent = GameEventNames.ItemCountChangeEvent;
}
