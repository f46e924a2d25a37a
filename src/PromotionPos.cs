/// <summary>
/// 推广位枚举
/// </summary>
public enum PromotionPos
{
    /// <summary>
    /// 未定义
    /// </summary>
    NONE,

    /// <summary>
    /// Implicit values follow NONE at 0, so inserting here shifts every later position.
    /// </summary>
    选人界面,

    关卡选择顶部,

    /// <summary>
    /// 关卡选择按钮
    /// </summary>
    关卡选择按钮,

    /// <summary>
    /// 复活界面
    /// </summary>
    复活界面,

    /// <summary>
    /// 结算界面
    /// </summary>
    结算界面,

    装备选择界面
}
