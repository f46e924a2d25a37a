/*
 * Switches snowball mode for a character and carries a scale factor and a roll speed, under
 * SNOW_CHANGE_EVT.
 */
using UnityEngine;

/// <summary>
/// 雪球角色改变事件
/// </summary>
public class SnowBallChangeEvent : GameEvent
{
    public const string Name = "SNOW_CHANGE_EVT";

    /// <summary>
    /// This is the only constructor and it always assigns both values, so the field initializers of
    /// 2 and 1 never survive construction.
    /// </summary>
    public SnowBallChangeEvent(bool _isSnowBall, float _scaleSize,float _rollSpeed, CharacterControl characterCtrl)
        : base(Name)
    {
        this.isSnowBall = _isSnowBall;
        this.scaleSize = _scaleSize;
        this.rollSpeed = _rollSpeed;
        this.characterCtrl = characterCtrl;
    }

    public bool isSnowBall;
    public CharacterControl characterCtrl;
    public float scaleSize=2;
    public float rollSpeed=1;
}
