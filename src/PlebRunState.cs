/// <summary>
/// 路人奔跑状态；Normal 与 正常行走 是同一状态的两个名字
/// </summary>
public enum PlebRunState
{
    Normal = 0,
    正常行走 = 0,
    Reverse = 1
}
