/*
 * Pairs a new CharacterStateType with the CharacterControl it applies to, under
 * CHARACTER_STATE_CHANGE_EVT.
 */
using UnityEngine;


/// <summary>
/// 角色状态改变事件
/// </summary>
public class CharacterStateChangeEvent : GameEvent
{
    public const string Name = "CHARACTER_STATE_CHANGE_EVT";
    public CharacterStateType characterStateType;
	public CharacterControl playerControl;

	/// <summary>
	/// The argument type fills characterStateType, and neither argument is checked before being
	/// stored.
	/// </summary>
	public CharacterStateChangeEvent(CharacterStateType type,CharacterControl playerControl)
        : base(Name)
    {
        this.characterStateType = type;
		this.playerControl = playerControl;
    }    
}
