/// <summary>
/// 声音预加载方式
/// </summary>
public enum DortanorSoundPreType
{
    /// <summary> 按配置的 preload 决定 </summary>
    AUTO,
    /// <summary> 预加载 </summary>
    LOAD,
    /// <summary> 不预加载，用到时再加载 </summary>
    NONE,
}
