/// <summary>
/// 路人掉落的拾取物类型
/// </summary>
public enum PlebDataPickupType
{
    积分
}
