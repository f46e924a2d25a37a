/// <summary>
/// GameEventDispatcher 中事件的注册名
/// </summary>
public static class GameEventNames
{
    public const string ItemCountChangeEvent = "ItemCountChangeEvent";
    public const string ItemUpgradeEvent = "ItemUpgradeEvent";
}
