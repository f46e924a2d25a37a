using UnityEngine;

/// <summary>
/// 角色碰到障碍（敌人）事件
/// </summary>
public class CharacterGetObstacleEvent : GameEvent
{
    public const string Name = "CHARACTER_GET_OBSTACLE_EVT";

    public EnemyBase enemy;
    public PlayerControl player;
    public int obstacleType;
    public int trackId;

    public CharacterGetObstacleEvent(EnemyBase enemy, PlayerControl player, int obstacleType, int trackId)
        : base(Name)
    {
        this.enemy = enemy;
        this.player = player;
        this.obstacleType = obstacleType;
        this.trackId = trackId;
    }
}
