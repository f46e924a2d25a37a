using UnityEngine;

/// <summary>
/// 在地形上的位置：所在段（id 为段起点的节点下标）、段内比例和方向
/// </summary>
public class TrackInfo
{
    public int id;

    /// <summary> 段内比例 0..1 </summary>
    public float percent;

    public Vector3 start;

    public Vector3 end;

    public Vector3 direct;

    /// <summary> 下一段的方向 </summary>
    public Vector3 nextDirect;
}
