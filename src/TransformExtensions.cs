using UnityEngine;

/// <summary>
/// Transform 的扩展方法
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// 销毁所有子物体（与 Object.Destroy 一样在本帧结束时销毁）
    /// </summary>
    public static void DeleteAllChild(this Transform trans)
    {
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(trans.GetChild(i).gameObject);
        }
    }
}
