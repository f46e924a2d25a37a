/*
 * Reports which Ground the character touched, under CHARACTER_ENTER_GROUND_EVT.
 */
using UnityEngine;

/// <summary>
/// 进入ground触发的事件  主要用于玩家碰触平地，水滴和树木等障碍检测
/// </summary>
public class CharacterEnterGroundEvent : GameEvent
{
    public const string Name = "CHARACTER_ENTER_GROUND_EVT";
    public Ground ground;
    public CharacterControl playerControl;
    /// <summary>
    /// Only ground is set here, so playerControl stays null unless a caller assigns it after
    /// construction.
    /// </summary>
    public CharacterEnterGroundEvent(Ground ground)
        : base(Name)
    {
        this.ground = ground;
    }
}
