/*
 * Revival signal with no payload, raised under CHARACTER_RESURRECTION_EVT.
 */
using UnityEngine;

/*
 * 角色复活事件
 */
public class CharacterResurrectionEvent : GameEvent
{
    public const string Name = "CHARACTER_RESURRECTION_EVT";
    
    public CharacterResurrectionEvent()
        :base(Name)
    {
    }
}
