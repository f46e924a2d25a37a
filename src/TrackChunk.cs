using UnityEngine;

/// <summary>
/// 一段赛道：数据里的路点和网格生成方式。Init 把路点按 Catmull-Rom 插值，
/// InitPosition 把路段接在上一段的末端
/// </summary>
public class TrackChunk : IDataSerializable
{
    public class DebugInfo
    {
        public int chunkNumber;
        public bool flipped;
        public int itemSetNumber;
    }

    [DataSerializable(editorName = "路点")]
    public TrackWaypoint[] waypoints;

    [DataSerializable(editorName = "材质")]
    public TrackMaterialType trackType;

    [DataSerializable(editorName = "路肩")]
    public RoadShoulderMeshGeneratorType roadShoulderType;

    [DataSerializable(editorName = "侧墙")]
    public SidewallMeshGeneratorType sidewallType;

    [DataSerializable(editorName = "额外侧墙")]
    public ExtraSidewallMeshGeneratorType extraSidewallType;

    /// <summary> Init 之后的插值路点（路段空间） </summary>
    public TrackWaypoint[] interpolatedWaypoints;

    /// <summary> 路段在模型空间里的起点和朝向（InitPosition 设置） </summary>
    public Vector3 position;

    public Quaternion rotation = Quaternion.identity;

    public Segment segment;

    public DebugInfo debugInfo = new DebugInfo();

    public TrackWaypointModifier waypointModifier;

    public TrackMeshGeneratorDefault trackMeshGenerator = new TrackMeshGeneratorDefault();

    public RoadShoulderMeshGeneratorDefult roadShoulderMeshGenerator;

    public SidewallMeshGenerator sidewallMeshGenerator;

    public ExtraSidewallMeshGenerator extraSidewallMeshGenerator;

    public TrackChunk()
    {
        CreateGenerators();
    }

    /// <summary> 数据里的第一个路点 </summary>
    public TrackWaypoint startPosition { get { return waypoints[0]; } }

    private void CreateGenerators()
    {
        roadShoulderMeshGenerator = new RoadShoulderMeshGeneratorDefult(roadShoulderType);
        sidewallMeshGenerator = new SidewallMeshGenerator(sidewallType);
        extraSidewallMeshGenerator = new ExtraSidewallMeshGenerator(extraSidewallType);
    }

    public bool CanBeInitialized()
    {
        return waypoints != null && waypoints.Length >= 2;
    }

    /// <summary>
    /// 每两个路点之间插入 resolution 份（Catmull-Rom），朝向取向下一个点的方向
    /// </summary>
    public void Init(int resolution)
    {
        if (resolution < 1)
            resolution = 1;
        int n = waypoints.Length;
        interpolatedWaypoints = new TrackWaypoint[(n - 1) * resolution + 1];
        int k = 0;
        for (int i = 0; i < n - 1; i++)
        {
            TrackWaypoint a = waypoints[i];
            TrackWaypoint b = waypoints[i + 1];
            Vector3 p0 = waypoints[Mathf.Max(i - 1, 0)].position;
            Vector3 p3 = waypoints[Mathf.Min(i + 2, n - 1)].position;
            for (int s = 0; s < resolution; s++)
            {
                float t = (float)s / resolution;
                TrackWaypoint w = a.Clone();
                w.position = Spline.CatmullRom(p0, a.position, b.position, p3, t);
                w.width = Mathf.Lerp(a.width, b.width, t);
                w.segmentWidth = Mathf.Lerp(a.segmentWidth, b.segmentWidth, t);
                interpolatedWaypoints[k++] = w;
            }
        }
        interpolatedWaypoints[k] = waypoints[n - 1].Clone();
        for (int i = 0; i < interpolatedWaypoints.Length; i++)
        {
            Vector3 dir = i < interpolatedWaypoints.Length - 1
                ? interpolatedWaypoints[i + 1].position - interpolatedWaypoints[i].position
                : interpolatedWaypoints[i].position - interpolatedWaypoints[i - 1].position;
            if (dir.sqrMagnitude > 0f)
                interpolatedWaypoints[i].rotation = Quaternion.LookRotation(dir, Vector3.up);
        }
    }

    /// <summary>
    /// 没有上一段时放在 pos/rot；否则接在上一段最后一个路点处，朝它的前方
    /// </summary>
    public void InitPosition(TrackChunk lastChunk, Vector3 pos, Quaternion rot)
    {
        if (lastChunk == null)
        {
            position = pos;
            rotation = rot;
            return;
        }
        TrackWaypoint last = lastChunk.LastWaypoint();
        last.Transform(lastChunk.position, lastChunk.rotation);
        position = last.position;
        rotation = Quaternion.LookRotation(last.forward, Vector3.up);
    }

    /// <summary>
    /// 最后一个路点的副本（插值后的，未插值时取数据里的）
    /// </summary>
    public TrackWaypoint LastWaypoint()
    {
        TrackWaypoint[] list = interpolatedWaypoints != null ? interpolatedWaypoints : waypoints;
        return list[list.Length - 1].Clone();
    }

    public TrackChunk CloneConfiguration()
    {
        TrackChunk chunk = new TrackChunk();
        chunk.waypoints = new TrackWaypoint[waypoints.Length];
        for (int i = 0; i < waypoints.Length; i++)
        {
            chunk.waypoints[i] = waypoints[i].Clone();
        }
        chunk.trackType = trackType;
        chunk.roadShoulderType = roadShoulderType;
        chunk.sidewallType = sidewallType;
        chunk.extraSidewallType = extraSidewallType;
        chunk.waypointModifier = waypointModifier;
        chunk.CreateGenerators();
        return chunk;
    }

    /// <summary>
    /// 左右镜像：x 取反，朝向按 YZ 平面镜像
    /// </summary>
    public void Flip()
    {
        for (int i = 0; i < waypoints.Length; i++)
        {
            Vector3 p = waypoints[i].position;
            waypoints[i].position = new Vector3(-p.x, p.y, p.z);
            Quaternion q = waypoints[i].rotation;
            waypoints[i].rotation = new Quaternion(q.x, -q.y, -q.z, q.w);
        }
        interpolatedWaypoints = null;
    }

    /// <summary>
    /// 长 len 的直路；材质、路宽和生成方式取自 chunkCopyLookFrom
    /// </summary>
    public static TrackChunk GetStraightChunk(float len, TrackChunk chunkCopyLookFrom)
    {
        TrackChunk chunk = new TrackChunk();
        TrackWaypoint start = new TrackWaypoint();
        if (chunkCopyLookFrom != null)
        {
            chunk.trackType = chunkCopyLookFrom.trackType;
            chunk.roadShoulderType = chunkCopyLookFrom.roadShoulderType;
            chunk.sidewallType = chunkCopyLookFrom.sidewallType;
            chunk.extraSidewallType = chunkCopyLookFrom.extraSidewallType;
            chunk.CreateGenerators();
            start.width = chunkCopyLookFrom.waypoints[0].width;
            start.segmentWidth = chunkCopyLookFrom.waypoints[0].segmentWidth;
        }
        TrackWaypoint end = start.Clone();
        end.position = new Vector3(0f, 0f, len);
        chunk.waypoints = new TrackWaypoint[] { start, end };
        return chunk;
    }

    /// <summary>
    /// 点（模型空间）是否落在某两个插值路点之间的路面上；hitInfo 给出最近的路点
    /// </summary>
    public bool IsPointInside(Vector3 point, out TrackChunkHitInfo hitInfo)
    {
        hitInfo = default(TrackChunkHitInfo);
        Vector3 local = Quaternion.Inverse(rotation) * (point - position);
        bool found = false;
        float best = 0f;
        for (int i = 0; i < interpolatedWaypoints.Length - 1; i++)
        {
            TrackWaypoint a = interpolatedWaypoints[i];
            TrackWaypoint b = interpolatedWaypoints[i + 1];
            Vector3 seg = b.position - a.position;
            float len = seg.magnitude;
            if (len <= 0f)
                continue;
            float along = Vector3.Dot(local - a.position, seg / len);
            if (along < 0f || along > len)
                continue;
            Vector3 onLine = a.position + seg / len * along;
            float lateral = (local - onLine).magnitude;
            if (lateral > Mathf.Lerp(a.width, b.width, along / len) * 0.5f)
                continue;
            if (!found || lateral < best)
            {
                found = true;
                best = lateral;
                int index = along < len * 0.5f ? i : i + 1;
                TrackWaypoint w = interpolatedWaypoints[index].Clone();
                w.Transform(position, rotation);
                hitInfo.waypoint = w;
                hitInfo.waypointIndex = index;
                hitInfo.lateralDistance = lateral;
            }
        }
        return found;
    }

    /// <summary>
    /// 路面（左右边缘围成的盒子，模型空间）是否与 bounds 相交
    /// </summary>
    public bool IntersectsBounds(Bounds bounds)
    {
        Bounds b = new Bounds(rotation * interpolatedWaypoints[0].positionLeft + position, Vector3.zero);
        for (int i = 0; i < interpolatedWaypoints.Length; i++)
        {
            b.Encapsulate(rotation * interpolatedWaypoints[i].positionLeft + position);
            b.Encapsulate(rotation * interpolatedWaypoints[i].positionRight + position);
        }
        return b.Intersects(bounds);
    }

    public void Serialize(DataSerializer dataSerializer)
    {
        dataSerializer.Serialize("waypoints", ref waypoints, DefaultDataSerializableFactory<TrackWaypoint>.Instance);
        dataSerializer.Serialize("trackType", ref trackType);
        dataSerializer.Serialize("roadShoulderType", ref roadShoulderType);
        dataSerializer.Serialize("sidewallType", ref sidewallType);
        dataSerializer.Serialize("extraSidewallType", ref extraSidewallType);
        if (dataSerializer.IsReading)
            CreateGenerators();
    }
}
