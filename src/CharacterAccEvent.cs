/*
 * Carries an acceleration-prop change under CHARACTER_ACC_EVT. It bundles the on/off flag, the
 * character, the duration and a camera recorder, and hands Name to the GameEvent base.
 */
using UnityEngine;

/// <summary>
/// 吃加速道具
/// </summary>
public class CharacterAccEvent : GameEvent
{
    public const string Name = "CHARACTER_ACC_EVT";
    public bool isAcc;
    public CharacterControl characterCtrl;
    public float accTime;
    public CameraParameterRecorder recorder;
    public bool speedUp;
    public CharacterAccEvent(bool isAcc, CharacterControl characterCtrl, float accTime,CameraParameterRecorder recorder, bool speedUp)
        : base(Name)
    {
        this.isAcc = isAcc;
        this.characterCtrl = characterCtrl;
        this.accTime = accTime;
        this.recorder = recorder;
        this.speedUp = speedUp;
    }

    /// <summary>
    /// The short form sets only isAcc, so accTime stays 0, speedUp stays false and recorder and
    /// characterCtrl stay null.
    /// </summary>
    public CharacterAccEvent(bool isAcc): base(Name)
    {
        this.isAcc = isAcc;
        characterCtrl = null;
    }
}
