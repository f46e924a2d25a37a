using UnityEngine;

/// <summary>
/// Transform 工具
/// </summary>
public static class HowinTransformUtil
{
    /// <summary>
    /// 在 parent 的所有子孙中按名字查找（深度优先，包括 parent 自己），找不到返回 null
    /// </summary>
    public static Transform Find(Transform parent, string name)
    {
        if (parent == null) return null;
        if (parent.name == name) return parent;
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform t = Find(parent.GetChild(i), name);
            if (t != null) return t;
        }
        return null;
    }

    /// <summary>
    /// 把 trans 挂到 parent 下，本地位置、旋转归零，缩放为1
    /// </summary>
    public static void ResetTransLocal(Transform trans, Transform parent)
    {
        trans.SetParent(parent, false);
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        trans.localScale = Vector3.one;
    }
}
