/// <summary>
/// 障碍减益来源
/// </summary>
public enum ObstacleDebuffType
{
    NPC
}
