using UnityEngine;

/// <summary>
/// 礼包道具id常量
/// </summary>
public static class ItemIDs
{
    /// <summary>
    /// 限时礼包（ItemIDCustom.TimeLimitedPackage）
    /// </summary>
    public const int PACKAGE_ID132 = 132;
}
