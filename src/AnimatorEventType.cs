/// <summary>
/// 主角动作事件（AnimatorEvent）的种类，宠物等跟着做动作
/// </summary>
public enum AnimatorEventType
{
    Pet_Idle,
    HighJump,
    Fall_To_Ground,
    Rise_To_Air,
    Jump,
    Roll,
    Turn_Left,
    Turn_Right,
    Hurt,
    Resurrection,
    Use_Skill,
    Touch,
    Dead,
    SpeedChange,
}
