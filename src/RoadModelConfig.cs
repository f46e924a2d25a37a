/*
 * Turns a segment generator into scene objects under a root transform.
 * CreateChunkFromSegmentGenerator walks the segment's chunks in order, placing each chunk's model
 * object where the previous chunk ended, and collects their interpolated waypoints into one list.
 * CreateWayPointsGameObject turns that list into transforms and attaches a Ground, plus a Spline
 * when requested. CreateObstacles then adds inactive obstacle and decoration groups registered on
 * an Obstacles component, and CreateFishMode separately adds a fish group under a root.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;

public class RoadModelConfig
{
    public static void CreateChunkFromSegmentGenerator(Segment segment, Transform root, Transform parent)
    {
        segment.Init(0);
        List<TrackWaypoint> wayPoints = new List<TrackWaypoint>();
        int index = 0;
        TrackChunk lastChunk = null;
        Vector3 lastPosition = Vector3.zero;
        Quaternion lastRotation = Quaternion.identity;
        Dictionary<int, int[][]> bezierDataDic = new Dictionary<int, int[][]>();
        List<int[]> bezierArr = new List<int[]>();

        //重设路点索引
        int waypointIndex = 0;
        while (segment.HasNextChunk())
        {
            TrackChunk trackChunk = segment.GetNextChunk();
            // Returning here or below leaves model objects already created under parent in place
            // and adds no Ground or obstacles.
            if (trackChunk == null)//当是并行分支时_nextChunk为null
            {
                HowinLog.Error("Segment generator returned a null chunk!!");
                return;
            }

            if (trackChunk.waypoints.Length < 2)
            {
                HowinLog.Error("Chunk waypoints length < 2");
                return;
            }

            // The interpolation resolution comes from the material for the chunk's track type, and
            // interpolatedWaypoints is read only after this Init call.
            trackChunk.Init(TrackMaterialFactory.Instance.GetMaterial(trackChunk.trackType).WAYPOINT_INTERPOLATION_RESOLUTION);
            trackChunk.segment = segment;

            // Ranges share their boundary index: chunks with 5 and 4 interpolated points give
            // [0,4] and [4,7], matching the 8 waypoints collected, since each later chunk adds all
            // but its first point.
            int endPoint = waypointIndex + trackChunk.interpolatedWaypoints.Length - 1;
            if (segment is SegmentSequence && ((SegmentSequence)segment).useSpline)
            {
                bezierArr.Add(new int[] { waypointIndex, endPoint, 0 });
            }
            waypointIndex = endPoint;

            // The first chunk sits at parent's origin; each later one starts at the previous
            // chunk's last waypoint after Transform with the previous pose, facing that waypoint's
            // forward with world up.
            if (lastChunk != null)
            {
                TrackWaypoint last = lastChunk.LastWaypoint();
                last.Transform(lastPosition, lastRotation);
                lastPosition = last.position;
                lastRotation = Quaternion.LookRotation(last.forward, Vector3.up);
            }

            Transform model = CreateModelObject(parent, ++index, lastPosition, lastRotation);

            var track = model.gameObject.AddComponent<TrackChunkBehavior>();
            track.Init(trackChunk, TrackPointGeneratorFactory.GetGenerator(TrackPointGeneratorType.LINEAR), null, model.gameObject);

            // Only the first chunk contributes its index 0; points from index 1 record the pose of
            // the model they belong to, which GetWaypointPosition uses to place them.
            if (index == 1)
            {
                wayPoints.Add(trackChunk.interpolatedWaypoints[0]);
            }
            for (int i = 1; i < trackChunk.interpolatedWaypoints.Length; i++)
            {
                trackChunk.interpolatedWaypoints[i].ModelPosition = lastPosition;
                trackChunk.interpolatedWaypoints[i].ModelRotation = lastRotation;
                wayPoints.Add(trackChunk.interpolatedWaypoints[i]);
            }
            lastChunk = trackChunk;
        }

        // If the segment yields no chunks, wayPoints stays empty and building the ground nodes
        // below throws on the last-index lookup.
        if (bezierArr.Count > 0)
            bezierDataDic.Add(1, bezierArr.ToArray());
        // 新建一个模型(可以对模型操作)
        Transform parentTransform = new GameObject("WayPoints").transform;
        parentTransform.parent = parent;
        parentTransform.localPosition = Vector3.zero;
        parentTransform.localRotation = Quaternion.identity;
        parentTransform.localScale = Vector3.one;

        GameObject start = null;
        if (segment is SegmentSequence)
        {
            start = new GameObject("start");
            start.transform.parent = root;
            // The start marker sits under root, so parent's offset is added by hand: its local
            // position to the position and its Euler angles to the rotation.
            start.transform.localPosition = ((SegmentSequence)segment).chunks[0].startPosition.position + parent.localPosition;
            start.transform.localRotation = Quaternion.Euler(GetWaypointRotation(wayPoints[0]).eulerAngles + parent.localRotation.eulerAngles);
        }
        bool isSpline = segment is SegmentSequence ? ((SegmentSequence)segment).useSpline : false;
        Ground ground = CreateWayPointsGameObject(wayPoints.ToArray(), root, parent, parentTransform, isSpline, segment is SegmentSequence ? (SegmentSequence)segment : null);
        ground.start = start != null ? start.transform : null;

        CreateObstacles(segment, root);
    }

    static Transform CreateModelObject(Transform parent, int id, Vector3 position, Quaternion rotation)
    {
        // 新建一个模型(可以对模型操作)
        Transform model = new GameObject("model" + id).transform;
        model.parent = parent;
        model.localPosition = position;
        model.localRotation = rotation;
        model.localScale = Vector3.one;
        return model;
    }

    static Ground CreateWayPointsGameObject(TrackWaypoint[] wayPoints, Transform root, Transform model, Transform parent, bool isSpline, SegmentSequence segment)
    {
        Transform[] nodes = new Transform[wayPoints.Length];
        for (int i = 0; i < wayPoints.Length; i++)
        {
            GameObject go;
            // Here model receives the chunk container and parent the "WayPoints" object. The end
            // points go under root with model's offset added, while middle points stay under
            // WayPoints at zero inside model, so RoadModelGenerator has to delete the end points
            // separately.
            if (i == 0)
            {
                //如果是第一个点
                go = new GameObject("point_A");
                go.transform.parent = root;
                go.transform.localPosition = GetWaypointPosition(wayPoints[i] )+ model.localPosition;
                go.transform.localRotation = Quaternion.Euler(GetWaypointRotation(wayPoints[i]).eulerAngles + model.localRotation.eulerAngles);
            }
            else if(i == wayPoints.Length - 1)
            {
                //如果是最后一个点
                go = new GameObject("point_B");
                go.transform.parent = root;
                go.transform.localPosition = GetWaypointPosition(wayPoints[i]) + model.localPosition;
                go.transform.localRotation = Quaternion.Euler(GetWaypointRotation(wayPoints[i]).eulerAngles + model.localRotation.eulerAngles);
            }
            else
            {
                //如果是中间点
                go = new GameObject("point_" + i);
                go.transform.parent = parent;
                go.transform.localPosition = GetWaypointPosition(wayPoints[i]);
                go.transform.localRotation = wayPoints[i].ModelRotation * wayPoints[i].rotation;
            }

            go.transform.localScale = Vector3.one;
            nodes[i] = go.transform;
        }

        Ground ground = root.gameObject.AddComponent<Ground>();
        ground.trackNodes = new GroundTrackNode[1];
        ground.trackNodes[0] = new GroundTrackNode();
        ground.trackNodes[0].nodes = nodes;

        ground.trackNode = new Transform[2];
        ground.trackNode[0] = nodes[0];
        ground.trackNode[1] = nodes[nodes.Length - 1];

        if (isSpline)
        {
            Spline spline = root.gameObject.AddComponent<Spline>();
            spline.nodes = nodes;
            spline.splineCurveType = Spline.SplineCurveType.Chain;
        }
        // This is true whenever root carries a Spline, including one added before this call.
        ground.isSpline = root.gameObject.GetComponent<Spline>() ? true : false;

        if (segment != null)
            ground.buildLoadType = segment.buildLoadType;
        return ground;
    }

    private static Vector3 GetWaypointPosition(TrackWaypoint waypoint)
    {
        // Rotates the chunk-local position by the model rotation and adds the model position,
        // giving the point's place in the container's space.
        return waypoint.ModelRotation * waypoint.position + waypoint.ModelPosition;
    }

    private static Quaternion GetWaypointRotation(TrackWaypoint waypoint)
    {
        return waypoint.rotation * waypoint.ModelRotation;
    }

    private static void CreateObstacles(Segment segment, Transform root)
    {
        // Each group becomes an inactive child of root, numbered from 1, so none shows until it is
        // activated through the Obstacles arrays.
        ObstacleGroupData[] allObstacles = segment.GetObstacles();

        List<GameObject> obstacles = new List<GameObject>();
        if (allObstacles != null)
        {
            for (int i = 0; i < allObstacles.Length; i++)
            {
                GameObject go = new GameObject("障碍方案" + (i + 1));
                go.transform.parent = root;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                ObstacleGroup group = go.AddComponent<ObstacleGroup>();
                group.CreateObstacleGroup(allObstacles[i], true);

                go.SetActive(false);
                obstacles.Add(go);
            }
        }

        BuildGroupData[] allBuilds = segment.GetBuilds();

        List<GameObject> builds = new List<GameObject>();
        if (allBuilds != null)
        {
            for (int i = 0; i < allBuilds.Length; i++)
            {
                GameObject go = new GameObject("装饰方案" + (i + 1));
                go.transform.parent = root;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;

                BuildGroup group = go.AddComponent<BuildGroup>();
                group.CreateBuildGroup(allBuilds[i]);

                go.SetActive(false);
                builds.Add(go);
            }
        }

        // An existing Obstacles component is reused and its arrays replaced; when both lists are
        // empty it is left as it was.
        if (obstacles.Count + builds.Count > 0)
        {
            Obstacles obs = root.gameObject.GetComponent<Obstacles>();
            if (obs == null)
            {
                obs = root.gameObject.AddComponent<Obstacles>();
            }

            obs.obstacle = obstacles.ToArray();
            obs.build = builds.ToArray();
        }
    }

    public static void CreateFishMode(Transform root, FishGroupData data)
    {
        // 新建一个模型(可以对模型操作)
        GameObject model = new GameObject("Fishes");
        model.transform.parent = root;
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;
        model.transform.localScale = Vector3.one;

        FishGroup group = model.AddComponent<FishGroup>();
        group.SetFishGroupData(data, false);
    }
}
