using UnityEngine;

/// <summary>
/// 角色状态机的一个状态（跑步、样条跑步……）。CharacterControl 每帧调用当前状态的 Move 和 UpdateLate
/// </summary>
public class CharacterState : MonoBehaviour
{
    /// <summary>
    /// 所有角色共用的速度倍率
    /// </summary>
    public static float speedMultiplier = 1f;

    [HideInInspector]
    public Character character;
    [HideInInspector]
    public CharacterController characterController;

    public float shiftSpeed = 20f;
    public bool canControl = true;
    public bool isStopRot = false;

    protected bool skipLateUpdateOnce = false;

    private Transform self;

    public Transform Self
    {
        get { return self; }
        set { self = value; }
    }

    public virtual void Init()
    {
        CharacterControl ctrl = GetComponent<CharacterControl>();
        if (ctrl != null)
            character = ctrl.character;
        characterController = GetComponent<CharacterController>();
        if (characterController == null)
            characterController = gameObject.AddComponent<CharacterController>();
        self = transform;
    }

    /// <summary>
    /// 翻滚时减速一半，其余按给定倍率
    /// </summary>
    public void UpdateSpeedMultiper(int multiplier)
    {
        speedMultiplier = character != null && character.isRoll ? multiplier * 0.5f : multiplier;
    }

    public virtual void Move()
    {
        if (self == null)
            self = transform;
        self.position += self.forward * speedMultiplier * Time.deltaTime;
    }

    public virtual void HandleSwipe(SwipeDir swipeDir)
    {
    }

    public virtual Vector3 GetMoveDirect()
    {
        return transform.forward;
    }

    /// <summary>
    /// 翻滚计时、无敌和技能计时在这里走
    /// </summary>
    public virtual void UpdateLate()
    {
        if (character == null)
            return;
        if (character.isRoll)
        {
            character.rollTime -= Time.deltaTime;
            if (character.rollTime <= 0)
            {
                character.rollTime = 0;
                character.isRoll = false;
            }
        }
        character.healthy.Update(Time.deltaTime);
        character.skillCtrl.Update(Time.deltaTime);
    }

    public virtual void StartAcc(float accTime, CameraParameterRecorder recorder, bool speedUp)
    {
        character.isAcc = true;
        character.isAccUp = speedUp;
        character.MaxAccTime = accTime;
        character.acceleratorTime = 0;
    }

    public virtual void StopAcc()
    {
        character.isAcc = false;
        character.acceleratorTime = 0;
    }

    public virtual void HandleCriticalHit()
    {
    }

    public virtual void HandleDoubleTap()
    {
    }

    public virtual void BounceToPosition(Vector3 start, Vector3 target, float speed, float gravity, CameraParameterRecorder recorder)
    {
        transform.position = target;
    }
}
