/// <summary>
/// Members take implicit values from 0 in declaration order, so inserting or reordering shifts any
/// numbers already stored.
/// </summary>
public enum TriggerResult
{
    角色受伤,
    生成物体,
    点击击飞,
    碰撞击飞,
    加速,
    弹跳,
    收集,
    生成收集物组,
    不销毁加角色受伤,
    复活销毁加角色受伤,
    中毒,
    道路弯曲,
    减速,
    打击BOSS,
    改变道路,
    禁用坐骑,
    得到坐骑,
    相机抖动,
    碰撞路径击飞,
    禁用跳跃,
    打击Enemy,
    剧情对话,
    站桩打怪,
    剧情CG动画,
    激活PlayMaker,
    下坐骑,
    释放坐骑技能,
    上3号坐骑鲸鱼,
    坐骑技能引导,
    起飞,
}

/// <summary>
/// Members take values 0, 1 and 2 in the listed order.
/// </summary>
public enum WeaponBulletType
{
    无属性, 冰, 火
}
