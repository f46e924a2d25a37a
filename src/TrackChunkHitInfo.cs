/// <summary>
/// TrackChunk.IsPointInside 的结果：离点最近的插值路点（世界空间的副本）及其下标
/// </summary>
public struct TrackChunkHitInfo
{
    public TrackWaypoint waypoint;

    public int waypointIndex;

    /// <summary> 点到路中线的横向距离 </summary>
    public float lateralDistance;
}
