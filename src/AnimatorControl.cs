using UnityEngine;

/// <summary>
/// 角色/宠物模型的动画机控制：把动作转成 Animator 的参数
/// </summary>
public class AnimatorControl : MonoBehaviour
{
    [HideInInspector]
    public Animator animator;

    private bool isRollLoop = false;

    public bool IsRollLoop
    {
        get { return isRollLoop; }
    }

    void Awake()
    {
        if (animator == null)
            animator = GetComponent<Animator>();
        if (animator == null)
            animator = gameObject.AddComponent<Animator>();
    }

    public void Init(RuntimeAnimatorController controller)
    {
        if (animator == null)
            Awake();
        if (controller != null)
            animator.runtimeAnimatorController = controller;
    }

    public void playIdle(int id)
    {
        animator.SetInteger("IdleID", id);
        animator.SetTrigger("Idle");
    }

    public void playTouch() { animator.SetTrigger("Touch"); }
    public void playLevelUp() { animator.SetTrigger("LevelUp"); }
    public void playAcc() { animator.SetTrigger("Acc"); }
    public void playHighJump() { animator.SetTrigger("HighJump"); }
    public void playFallToGround() { animator.SetTrigger("FallToGround"); }
    public void playRiseToAir() { animator.SetTrigger("RiseToAir"); }
    public void playJump() { animator.SetTrigger("Jump"); }
    public void playRoll() { animator.SetTrigger("Roll"); }

    public void playSelectRoleAni(int roleAni, int petAni)
    {
        animator.SetInteger("SelectRole", roleAni);
        animator.SetInteger("SelectPet", petAni);
    }

    public void stopSkill()
    {
        animator.SetInteger("Skill", 0);
    }

    public void playSkillAni(int skillId)
    {
        animator.SetInteger("Skill", skillId);
    }

    /// <summary>
    /// type 为 1 时在最边上的道只摆动
    /// </summary>
    public void playTurnLeft(int type)
    {
        animator.SetInteger("TurnType", type);
        animator.SetTrigger("TurnLeft");
    }

    public void playTurnRight(int type)
    {
        animator.SetInteger("TurnType", type);
        animator.SetTrigger("TurnRight");
    }

    public void changeRunAni(int id)
    {
        animator.SetInteger("RunID", id);
    }

    public void onSpeedChange(int speed)
    {
        animator.SetFloat("Speed", speed);
    }

    public void SetRunStopShot(bool isShot)
    {
        animator.SetBool("StopShot", isShot);
    }

    public void SetRunStateType(RunStateType type)
    {
        animator.SetInteger("RunState", (int)type);
    }

    public void PlayRollLoop()
    {
        isRollLoop = true;
        animator.SetBool("RollLoop", true);
        if (PlayerControl.Instance != null)
            PlayerControl.Instance.character.isRollLoop = true;
    }

    public void StopRollLoop()
    {
        isRollLoop = false;
        animator.SetBool("RollLoop", false);
        if (PlayerControl.Instance != null)
            PlayerControl.Instance.character.isRollLoop = false;
    }
}
