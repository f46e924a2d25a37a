using UnityEngine;

/// <summary>
/// 编辑时标出一个路段在路段序列里的位置
/// </summary>
public class TrackChunkEditorBehavior : MonoBehaviour
{
    public TrackChunk chunk;

    public int chunkNumber;
}
