/// <summary>
/// 障碍减益图标
/// </summary>
public enum ObstacleDebuffIcon
{
    毒药
}
