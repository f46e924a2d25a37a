using UnityEngine;

/// <summary>
/// 敌人在跑道上的位置：所在地面、路点序号与段内距离、当前段的起点方向和长度
/// </summary>
public class EnemyTrackInfo
{
    public TrackIndexAndOffset trackPoint = new TrackIndexAndOffset();
    public Ground curGround;
    public Transform[] curGroundNodes;
    public Vector3 start;
    public Vector3 moveDir;
    public float wayPointDis;

    public void Clone(EnemyTrackInfo other)
    {
        trackPoint.curIndex = other.trackPoint.curIndex;
        trackPoint.deltaDistance = other.trackPoint.deltaDistance;
        curGround = other.curGround;
        curGroundNodes = other.curGroundNodes;
        start = other.start;
        moveDir = other.moveDir;
        wayPointDis = other.wayPointDis;
    }

    /// <summary>
    /// 从所在地面起点到当前位置的路程
    /// </summary>
    public float GetGroundDistance()
    {
        float dis = trackPoint.deltaDistance;
        for (int i = 0; i < trackPoint.curIndex && i + 1 < curGroundNodes.Length; i++)
            dis += Vector3.Distance(curGroundNodes[i].position, curGroundNodes[i + 1].position);
        return dis;
    }

    static float GetNodesLength(Transform[] nodes)
    {
        float dis = 0;
        for (int i = 0; i + 1 < nodes.Length; i++)
            dis += Vector3.Distance(nodes[i].position, nodes[i + 1].position);
        return dis;
    }

    /// <summary>
    /// a 在 b 前方沿跑道的路程（a 在后为负）。两者不在相连的地面上时为 0
    /// </summary>
    public static float operator -(EnemyTrackInfo a, EnemyTrackInfo b)
    {
        if (a == null || b == null || a.curGround == null || b.curGround == null)
            return 0;
        if (a.curGround == b.curGround)
            return a.GetGroundDistance() - b.GetGroundDistance();
        float dis = GetNodesLength(b.curGroundNodes) - b.GetGroundDistance();
        Ground ground = b.curGround.nextGround;
        while (ground != null && ground != a.curGround)
        {
            dis += GetNodesLength(ground.trackNodes[0].nodes);
            ground = ground.nextGround;
        }
        if (ground == a.curGround)
            return dis + a.GetGroundDistance();
        return -(b - a);
    }
}
