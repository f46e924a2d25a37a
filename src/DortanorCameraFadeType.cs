/// <summary>
/// 镜头淡入淡出方向
/// </summary>
public enum DortanorCameraFadeType
{
    /// <summary> 从黑到亮 </summary>
    In,
    /// <summary> 从亮到黑 </summary>
    Out
}
