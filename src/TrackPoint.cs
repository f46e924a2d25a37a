using UnityEngine;

/// <summary>
/// 赛道的一个截面：左右边缘、车道区边缘和法线（路段空间）
/// </summary>
public class TrackPoint
{
    public Vector3 left;

    public Vector3 leftSegment;

    public Vector3 rightSegment;

    public Vector3 right;

    public Vector3 normal;

    /// <summary> 截面的右方（从左边缘指向右边缘） </summary>
    public Vector3 side { get { return (right - left).normalized; } }
}
