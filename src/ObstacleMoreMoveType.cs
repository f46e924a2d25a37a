/// <summary>
/// 障碍附加物体的运动方式
/// </summary>
public enum ObstacleMoreMoveType
{
    移动,
    旋转
}
