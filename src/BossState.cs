/// <summary>
/// Boss 的状态，数值即动画机 BossState 参数的值
/// </summary>
public enum BossState
{
    进入,
    正常,
    离开,
    删除,
    死亡,
}
