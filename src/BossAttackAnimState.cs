/// <summary>
/// 主角攻击 Boss 的动画状态，数值即动画机 AttackBossState 参数的值
/// </summary>
public enum BossAttackAnimState
{
    无,
    攻击,
    结束,
}
