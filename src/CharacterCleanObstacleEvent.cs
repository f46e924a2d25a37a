/*
 * Obstacle-clearing event with no payload, raised under the name CHARACTER_INVINCIBLE_EVT.
 */
using UnityEngine;

/// <summary>
/// 角色清障事件
/// </summary>
public class CharacterCleanObstacleEvent : GameEvent
{
    public const string Name = "CHARACTER_INVINCIBLE_EVT";
    public CharacterCleanObstacleEvent()
        : base(Name)
    {
    }
}
