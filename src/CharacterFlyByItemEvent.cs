/*
 * Signals that item-driven flight starts; it holds no data beyond its name.
 */
using UnityEngine;

/// <summary>
/// 开始飞行事件
/// </summary>
public class CharacterFlyByItemEvent : GameEvent
{
    public const string Name = "CHARACTER_USE_FLY_EVT";
    public CharacterFlyByItemEvent()
        : base(Name)
    {
    }
}
