/*
 * Carries a rowing on/off change for one character, under ROWING_CHANGE_EVT.
 */
using UnityEngine;

/// <summary>
/// 划船角色改变事件
/// </summary>
public class RowingChangeEvent : GameEvent
{
    public const string Name = "ROWING_CHANGE_EVT";

    /// <summary>
    /// isRowing stores the new state, and characterCtrl stores the character it applies to.
    /// </summary>
    public RowingChangeEvent(bool _isRowing, CharacterControl characterCtrl)
        : base(Name)
    {
        this.isRowing = _isRowing;
        this.characterCtrl = characterCtrl;
    }

    public bool isRowing;
    public CharacterControl characterCtrl;
}
