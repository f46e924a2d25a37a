/// <summary>
/// 推广位类型
/// </summary>
public enum PromotionType
{
    /// <summary>
    /// 大图标
    /// </summary>
    ICON,

    /// <summary>
    /// 横幅  
    /// </summary>
    BANNER,
}
