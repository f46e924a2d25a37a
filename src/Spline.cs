using UnityEngine;

/// <summary>
/// 过一串节点的曲线。Chain：相邻节点之间 Catmull-Rom 插值，曲线经过每个节点
/// </summary>
public class Spline : MonoBehaviour
{
    public enum SplineCurveType
    {
        /// <summary> 节点连成的 Catmull-Rom 链 </summary>
        Chain
    }

    public Transform[] nodes;

    public SplineCurveType splineCurveType = SplineCurveType.Chain;

    /// <summary>
    /// Catmull-Rom：t 从 0 到 1 由 p1 走到 p2，p0、p3 决定两端的切线
    /// </summary>
    public static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        float t2 = t * t;
        float t3 = t2 * t;
        return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
    }
}
