using UnityEngine;

/// <summary>
/// 数学工具
/// </summary>
public static class HowinMathUtil
{
    /// <summary>
    /// 点 point 在直线 start-end 上的投影位置，以线段长度为 1 计（不截断）。线段长度为 0 时返回 0
    /// </summary>
    public static float PointToLine(Vector3 start, Vector3 end, Vector3 point)
    {
        Vector3 line = end - start;
        float sqr = line.sqrMagnitude;
        if (sqr < 0.000001f)
            return 0;
        return Vector3.Dot(point - start, line) / sqr;
    }
}
