/*
 * Describes a bounce-prop jump under CHARACTER_BOUNCE_EVT: where it starts, where it lands,
 * horizontal speed, gravity, the character and the camera recorder.
 */
using UnityEngine;

/// <summary>
/// 弹跳道具
/// </summary>
public class CharacterBounceEvent : GameEvent
{
    public const string Name = "CHARACTER_BOUNCE_EVT";

    /// <summary>
    /// The arguments take speedX before gravity, while the fields are declared in the opposite
    /// order, so callers must pass them positionally in this order.
    /// </summary>
    public CharacterBounceEvent(Vector3 target,Vector3 startPos,float speedX,float gravity,CharacterControl playerControl,CameraParameterRecorder recorder)
        : base(Name)
    {
        this.target = target;
        this.startPos = startPos;
        this.speedX = speedX;
        this.gravity = gravity;
        this.playerControl = playerControl;
        this.recorder = recorder;
    }

    public Vector3 target;
    public Vector3 startPos;
    public float gravity;
    public float speedX;
    public CharacterControl playerControl;
    public CameraParameterRecorder recorder;
}
