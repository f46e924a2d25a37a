
/// <summary>
/// 面板的层级（UIManager.ShowPanel的priority，越大越靠前）
/// </summary>
public static class UIPanelLayer
{
    /// <summary>
    /// 普通层
    /// </summary>
    public const int LAYER_NOLOCK = 0;
    /// <summary>
    /// 弹出层，在普通层前面
    /// </summary>
    public const int LAYER_POPUP = 10;
}
