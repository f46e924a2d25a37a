/*
 * Carries a swimming on/off change for one character, under SWIM_CHANGE_EVT.
 */
using UnityEngine;

/// <summary>
/// 游泳角色改变事件
/// </summary>
public class SwimingChangeEvent : GameEvent
{
    public const string Name = "SWIM_CHANGE_EVT";

    /// <summary>
    /// isSwiming stores the new state, and characterCtrl stores the character it applies to.
    /// </summary>
    public SwimingChangeEvent(bool _isSwiming, CharacterControl characterCtrl)
        : base(Name)
    {
        this.isSwiming = _isSwiming;
        this.characterCtrl = characterCtrl;
    }

    public bool isSwiming;
    public CharacterControl characterCtrl;
}
