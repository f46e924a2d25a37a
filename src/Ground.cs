using UnityEngine;

/// <summary>
/// 一块地形（一段赛道）：轨道节点、首尾点，以及前后相接的地形
/// </summary>
public class Ground : MonoBehaviour
{
    /// <summary> 轨道，trackNodes[0].nodes 是全部节点 </summary>
    public GroundTrackNode[] trackNodes;

    /// <summary> 首尾两个节点（point_A、point_B） </summary>
    public Transform[] trackNode;

    /// <summary> 起跑点 </summary>
    public Transform start;

    public Transform StartPoint;

    public Transform EndPoint;

    [HideInInspector]
    public Ground preGround;

    [HideInInspector]
    public Ground nextGround;

    /// <summary> 车道宽 </summary>
    public float roadWidth = 2f;

    /// <summary> 这块地形上的跑动速度 </summary>
    public float moveSpeed = 10f;

    public bool isSpline;

    public BuildLoadType buildLoadType;

    /// <summary>
    /// 沿全部节点的总长
    /// </summary>
    public float GetLength()
    {
        Transform[] nodes = trackNodes[0].nodes;
        float length = 0f;
        for (int i = 1; i < nodes.Length; i++)
        {
            length += Vector3.Distance(nodes[i - 1].position, nodes[i].position);
        }
        return length;
    }

    /// <summary>
    /// pos 是否已越过终点（在最后一段的前方）
    /// </summary>
    public bool IsPassed(Vector3 pos)
    {
        Transform[] nodes = trackNodes[0].nodes;
        Vector3 end = nodes[nodes.Length - 1].position;
        Vector3 dir = end - nodes[nodes.Length - 2].position;
        return Vector3.Dot(pos - end, dir) > 0f;
    }
}
