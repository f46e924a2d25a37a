using UnityEngine;

/// <summary>
/// 编辑时标出一个路段在路段序列里的位置
/// </summary>
public class TrackChunkEditorBehavior : MonoBehaviour
{
    public TrackChunk chunk;

    public int chunkNumber;

    /// <summary>
    /// 路段的中点（模型空间），用来在编辑器里定位路段
    /// </summary>
    public Vector3 GetCenter()
    {
        TrackWaypoint[] list = chunk.interpolatedWaypoints != null ? chunk.interpolatedWaypoints : chunk.waypoints;
        return chunk.rotation * list[list.Length / 2].position + chunk.position;
    }
}
