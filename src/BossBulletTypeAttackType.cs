/// <summary>
/// 子弹属性克制 Boss 时的伤害算法：强制为固定值，增加为加上固定值，翻倍为乘以固定值
/// </summary>
public enum BossBulletTypeAttackType
{
    强制,
    增加,
    翻倍,
}
