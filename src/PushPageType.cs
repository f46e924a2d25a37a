using UnityEngine;

/// <summary>
/// Normal is 0, so an unset value means the usual level start or end push.
/// </summary>
public enum PushPageType
{
    /// <summary>
    /// 通常的推送方式（关卡开始、结束）
    /// </summary>
    Normal = 0,
    /// <summary>
    /// 复活推送
    /// </summary>
    Resurrect=1,

}
