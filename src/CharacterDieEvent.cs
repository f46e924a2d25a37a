/*
 * Character-death signal that carries no data beyond the name CHARACTER_DIE_EVT given to
 * GameEvent.
 */
using UnityEngine;


/// <summary>
/// 角色死亡事件
/// </summary>
public class CharacterDieEvent : GameEvent
{
    public const string Name = "CHARACTER_DIE_EVT";
    
    
    public CharacterDieEvent()
        : base(Name)
    {       
    }                       
}
