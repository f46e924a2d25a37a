/*
 * Tells which character picked up which PropSpawnType, under CHARACTER_GET_PROP_EVT.
 */
using UnityEngine;

/// <summary>
/// 角色获得道具事件
/// </summary>
public class CharacterGetPropEvent : GameEvent
{
    public const string Name = "CHARACTER_GET_PROP_EVT";
    
    /// <summary>
    /// duration defaults to 0 when omitted, and all three fields are copied straight from the
    /// arguments.
    /// </summary>
    public CharacterGetPropEvent(CharacterControl characterCtrl, PropSpawnType propType, float duration = 0f)
        : base(Name)
    {
        this.characterCtrl = characterCtrl;
        this.propType = propType;
        this.duration = duration;
    }

    public CharacterControl characterCtrl;
    public PropSpawnType propType;
    public float duration;
}
