/// <summary>
/// Boss 受伤的动画编号
/// </summary>
public enum BossHurtType
{
    无,
    轻伤,
    重伤,
}
