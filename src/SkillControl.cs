using UnityEngine;

/// <summary>
/// 角色身上正在进行的技能：开始、计时、结束。飞行类技能开关 Character.isFly
/// </summary>
public class SkillControl
{
    public SkillLauncher skillLauncher = SkillLauncher.NONE;
    public SkillType curSkill = SkillType.NONE;
    public float targetFlyHeight = 10f;

    private Character character;
    private float skillTime;
    private bool isAniPlaying;

    public SkillControl(Character character)
    {
        this.character = character;
    }

    public bool IsSkillRunning
    {
        get { return curSkill != SkillType.NONE; }
    }

    public void startSkill(SkillType type, SkillLauncher launcher, float duration)
    {
        curSkill = type;
        skillLauncher = launcher;
        skillTime = duration;
        if (type == SkillType.FLY_BY_ITEM || type == SkillType.FLY_BY_PET)
            character.isFly = true;
        if (type == SkillType.SHIELD)
            character.healthy.SetInvincible(duration, false);
    }

    public void Update(float deltaTime)
    {
        if (curSkill == SkillType.NONE || isAniPlaying)
            return;
        skillTime -= deltaTime;
        if (skillTime <= 0)
            endSkill(curSkill);
    }

    /// <summary>
    /// 技能开场动画期间计时暂停
    /// </summary>
    public void onSkillStartAniStart(float aniTime)
    {
        isAniPlaying = true;
        skillTime += aniTime;
    }

    public void onSkillStartAniOver()
    {
        isAniPlaying = false;
    }

    public void endSkill(SkillType type)
    {
        if (curSkill != type)
            return;
        if (type == SkillType.FLY_BY_ITEM || type == SkillType.FLY_BY_PET)
        {
            character.isFly = false;
            character.isFlyFall = true;
        }
        curSkill = SkillType.NONE;
        skillLauncher = SkillLauncher.NONE;
        skillTime = 0;
        isAniPlaying = false;
    }
}
