/// <summary>
/// Boss 掉落物的种类：障碍、收集物、改变 Boss 属性
/// </summary>
public enum BossDataDropItemObsType
{
    障碍,
    收集,
    属性,
}
