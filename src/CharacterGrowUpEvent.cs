using UnityEngine;

/// <summary>
/// 行动巨人玩家生长事件
/// </summary>
public class CharacterGrowUpEvent : GameEvent
{
    public const string Name = "CHARACTER_GROW_UP_EVT";

    /// <summary>
    /// 生长持续时间
    /// </summary>
    public float duration;
    /// <summary>
    /// 行动巨人玩家生长事件构造函数
    /// </summary>
    /// <param name="duration">生长持续时间</param>
    public CharacterGrowUpEvent(float duration)
        : base(Name)
    {
        // Length of the growth effect, passed through unchanged from the caller.
        this.duration = duration;
    }
}
