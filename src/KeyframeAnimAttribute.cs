/*
 * Places the target marker for a keyframe-timed obstacle. It projects the obstacle's stored offset
 * onto a track of waypoints, then walks backwards along that track by the distance the player
 * covers during the combined wait, keyframe and reaction time. KeyFrameAnimLogic is the editor
 * step: it merges a segment sequence's chunks into one waypoint list, finds the segment beside the
 * point, and stores wayPointIndex, deltaDistance, targetPos and respondPos. InitTargetPos repeats
 * the backward walk at runtime on the ground's track nodes and records the node and ground where
 * the target lies. Update then polls until the running player reaches that target.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class KeyframeAnimAttribute
{
    public KeyframeAnimType keyframeAnimType;
    public int keyframe;
    public int totalFrame;
    public float time;
    public Vector3 position;
    public Vector3 targetPos;
    public Vector3 respondPos;
    public string runAnimName;              //行走、跑步动画的片段名
    public string keyframeAnimName;         //关键帧动画片段名
    public float playerSpeed;
    public int wayPointIndex;               //人物前一个路点的下标
    public float deltaDistance;             //人物到前一个路点的距离
    private int index;                      //目标点在轨道第n个节点
    private bool isCurGound;                //目标点是否在当前轨道
    /// <summary>
    /// Set by InitTargetPos; Update compares the current ground against it and its preGround, so
    /// InitTargetPos must run before Update.
    /// </summary>
    private Ground ground;

    public void DrawGizmosSelected(ObstacleComponent obstacleComp)
    {
        // position is an offset in the obstacle's own frame, so it is rotated by the obstacle's
        // rotation and moved to its position.
        Vector3 pos = obstacleComp.transform.rotation * position + obstacleComp.transform.position;
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(pos, 0.5f);

        // At runtime targetPos is a world point taken from track nodes by InitTargetPos. In the
        // editor it is relative to the obstacle's parent, so the parent's rotation and position
        // are applied.
        if (Application.isPlaying)
        {
            pos = targetPos;
        }
        else
        {
            pos = obstacleComp.transform.parent.rotation * targetPos + obstacleComp.transform.parent.position;
        }
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(pos, 0.5f);

        // respondPos is written only by KeyFrameAnimLogic, so it is drawn only outside play mode.
        if (!Application.isPlaying)
        {
            pos = obstacleComp.transform.parent.rotation * respondPos + obstacleComp.transform.parent.position;
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(pos, 0.5f);
        }
    }

	//初始化目标位置
    public void InitTargetPos(Ground ground, Animation anim)
    {
        this.ground = ground;
        if (!string.IsNullOrEmpty(runAnimName))
        {
            anim.Play(runAnimName);
        }

        // Only the first track node list of the ground is searched.
        Transform[] nodes = ground.trackNodes[0].nodes;

        // A value of -1 means KeyFrameAnimLogic found no segment near the point; targetPos, index
        // and isCurGound then keep their earlier values.
        if (wayPointIndex != -1)
        {
            float keyframeAnimLength = 0f;
            if (keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
            {
                if (!string.IsNullOrEmpty(keyframeAnimName))
                {
                    // keyframe/totalFrame is the share of the clip played before the key moment; a
                    // 2 s clip with keyframe 15 of totalFrame 30 gives 1 s.
                    keyframeAnimLength = anim[keyframeAnimName].length * keyframe / totalFrame;
                }
            }

            float playerAnimationTime = time + keyframeAnimLength + PlayerControl.Instance.respondTime;
            // Runtime uses the ground's moveSpeed, not playerSpeed. For example, moveSpeed 10 with
            // 0.5 s time, 1 s keyframe share and 0.5 s reaction gives 20 units to walk back.
            float playerRunDis = ground.moveSpeed * playerAnimationTime;
            Vector3 dir = Vector3.zero;

            // The whole distance fits inside the segment that holds the point. With deltaDistance
            // 25 and a run of 20, the target is 5 units past node wayPointIndex toward the next
            // node, so node wayPointIndex + 1 must exist.
            if (playerRunDis <= deltaDistance)
            {
                dir = (nodes[wayPointIndex + 1].position - nodes[wayPointIndex].position).normalized;
                targetPos = nodes[wayPointIndex].position + dir * (deltaDistance - playerRunDis);
                index = wayPointIndex;
                isCurGound = true;
            }
            else
            {
                // The remainder is walked backwards one segment at a time, with totalDistance
                // summing segment lengths from wayPointIndex toward node 0.
                playerRunDis -= deltaDistance;
                float totalDistance = 0f;
                for (int i = wayPointIndex; i >= 1; i--)
                {
                    totalDistance += Vector3.Distance(nodes[i].position, nodes[i - 1].position);
                    if (totalDistance >= playerRunDis)
                    {
                        dir = (nodes[i].position - nodes[i - 1].position).normalized;
                        // The target lies on segment i-1 to i, at (totalDistance - playerRunDis)
                        // beyond node i-1. With 12 left and segments of 8 then 6, the sum reaches
                        // 14 at the second segment, which puts the target 2 units past its start
                        // node.
                        targetPos = nodes[i - 1].position + dir * (totalDistance - playerRunDis);
                        index = i - 1;
                        isCurGound = true;
                        break;
                    }
                }
                // The walk passed node 0 of this ground. It continues backwards from the last node
                // of the previous ground, and totalDistance carries over.
                if (totalDistance < playerRunDis)
                {
                    if (ground.preGround != null && ground.preGround.trackNodes.Length > 0)
                    {
                        nodes = ground.preGround.trackNodes[0].nodes;
                        for (int i = nodes.Length - 1; i >= 1; i--)
                        {
                            totalDistance += Vector3.Distance(nodes[i].position, nodes[i - 1].position);
                            if (totalDistance >= playerRunDis)
                            {
                                dir = (nodes[i].position - nodes[i - 1].position).normalized;
                                targetPos = nodes[i - 1].position + dir * (totalDistance - playerRunDis);
                                index = i - 1;
                                isCurGound = false;
                                break;
                            }
                        }
                        // The previous ground is too short as well, so the target is clamped to
                        // its first node.
                        if (totalDistance < playerRunDis)
                        {
                            targetPos = nodes[0].position;
                            index = 0;
                            isCurGound = false;
                        }
                    }
                    else
                    {
                        // With no previous ground, the target is clamped to node 0 of this ground.
                        targetPos = nodes[0].position;
                        index = 0;
                        isCurGound = true;
                    }
                }
            }
        }
    }

	//相应人跑到关键点所在位置，返回true
    public bool Update()
    {
        // Only a running player can reach the target; any other state returns false.
        if (PlayerControl.Instance.characterState is Running)
        {
            TrackInfo playerGroundTrackInfo = PlayerControl.Instance.running.groundTrackInfo;
            Ground curGround = GroundManager.instance.curGround;
            if (curGround == ground)
            {
                // The target lies on the previous ground, but the player is already on this one,
                // so it has been passed.
                if (!isCurGound) return true;
                // A track id past the target's node index means the player is already beyond the
                // target's segment.
                if (playerGroundTrackInfo.id > index) return true;
                if (playerGroundTrackInfo.id == index)
                {
                    Transform[] nodes = ground.trackNodes[0].nodes;
                    Vector3 dir = (nodes[index + 1].position - nodes[index].position).normalized;
                    // On the same segment, the dot of the segment direction with (target minus
                    // player) is zero or negative once the target is level with or behind the
                    // player.
                    return Vector3.Dot(dir, targetPos - PlayerControl.Instance.trans.position) <= 0f;
                }
            }
            else if (curGround == ground.preGround)
            {
                // While the player is still on the previous ground, only a target stored there can
                // have been reached; a target on the current ground yields false.
                if (!isCurGound)
                {
                    if (playerGroundTrackInfo.id > index) return true;
                    if (playerGroundTrackInfo.id == index)
                    {
                        Transform[] nodes = ground.preGround.trackNodes[0].nodes;
                        Vector3 dir = (nodes[index + 1].position - nodes[index].position).normalized;
                        return Vector3.Dot(dir, targetPos - PlayerControl.Instance.trans.position) <= 0f;
                    }
                }
            }
        }

        return false;
    }

    public void KeyFrameAnimLogic(Transform trans, Animation anim)
    {
        // Only an object under a SegmentGeneratorEditorBehavior whose generator is a
        // SegmentSequence is processed; otherwise no field changes.
        SegmentGeneratorEditorBehavior segmentGeneratorEditorBehavior = trans.GetComponentInParent<SegmentGeneratorEditorBehavior>();
        if (segmentGeneratorEditorBehavior != null)
        {
            if (!(segmentGeneratorEditorBehavior.segmentGenerator is SegmentSequence)) return;
            TrackChunk[] chunks = ((SegmentSequence)segmentGeneratorEditorBehavior.segmentGenerator).chunks;

            List<TrackWaypoint> trackWayPointsList = new List<TrackWaypoint>();
            for (int i = 0; i < chunks.Length; i++)
            {
                // Each chunk is initialised with its material's interpolation resolution, and its
                // waypoints get ModelPosition from the chunk's rotation and position.
                chunks[i].Init(TrackMaterialFactory.Instance.GetMaterial(chunks[i].trackType).WAYPOINT_INTERPOLATION_RESOLUTION);
                TrackWaypoint[] trackWayPoints = chunks[i].interpolatedWaypoints;
                for (int j = 0; j < trackWayPoints.Length; j++)
                {
                    trackWayPoints[j].ModelPosition = chunks[i].rotation * trackWayPoints[j].position + chunks[i].position;
                }
                trackWayPointsList.AddRange(trackWayPoints);
                // The last waypoint of every chunk except the final chunk is dropped, so the
                // merged list joins each chunk's second-to-last point directly to the next chunk's
                // first point.
                if (i < chunks.Length - 1) trackWayPointsList.RemoveAt(trackWayPointsList.Count - 1);
            }
            TrackWaypoint[] trackWayPoints_ = trackWayPointsList.ToArray();
            
            // distance[j] is the length of segment j-1 to j, with distance[0] set to zero;
            // GetPoint reads it by a segment's end index.
            float[] distance = new float[trackWayPoints_.Length];
            distance[0] = 0f;
            for (int j = 1; j < distance.Length; j++)
            {
                distance[j] = Vector3.Distance(trackWayPoints_[j - 1].ModelPosition, trackWayPoints_[j].ModelPosition);
            }

            // The point is taken in the parent's space, using the obstacle's local rotation and
            // position.
            Vector3 pos = trans.localRotation * position + trans.localPosition;

			// These are reset first, so a failed search leaves wayPointIndex at -1 and the later
			// step is skipped.
			wayPointIndex = -1;
            deltaDistance = 0f;
            float right = 0;
            float height = 0;
            // The first segment wins if the point projects onto it (0 to its length) with a
            // sideways offset under 20 units; the projection becomes deltaDistance.
            for (int j = 1; j < trackWayPoints_.Length; j++)
            {
                Vector3 dir = (trackWayPoints_[j].ModelPosition - trackWayPoints_[j - 1].ModelPosition).normalized;
                float cosDis = Vector3.Dot(dir, pos - trackWayPoints_[j - 1].ModelPosition);
                if (cosDis >= 0 && cosDis <= distance[j])
                {
                    // right and height are the point's offsets in a frame facing along the
                    // segment; GetPoint adds them back so the target keeps the same sideways and
                    // vertical offset.
                    right = Vector3.Dot(Quaternion.LookRotation(dir) * Vector3.right, pos - trackWayPoints_[j - 1].ModelPosition);
                    height = Vector3.Dot(Quaternion.LookRotation(dir) * Vector3.up, pos - trackWayPoints_[j - 1].ModelPosition);
                    if (Mathf.Abs(right) < 20f)
                    {
                        wayPointIndex = j - 1;
                        deltaDistance = cosDis;
                        break;
                    }
                }
            }
            if (wayPointIndex != -1)
            {
                float keyframeAnimLength = 0f;
                if (keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
                {
                    if (!string.IsNullOrEmpty(keyframeAnimName))
                    {
                        keyframeAnimLength = anim[keyframeAnimName].length * keyframe / totalFrame;
                    }
                }
                float playerAnimationTime = time + keyframeAnimLength + PlayerControl.Instance.respondTime;
                // The editor uses the playerSpeed field here, where InitTargetPos uses the
                // ground's moveSpeed.
                float playerRunDis = playerSpeed * playerAnimationTime;
                targetPos = GetPoint(playerRunDis, trackWayPoints_, distance, right, height);

                // respondPos walks back only the reaction time's distance.
                playerRunDis = playerSpeed * PlayerControl.Instance.respondTime;
                respondPos = GetPoint(playerRunDis, trackWayPoints_, distance, right, height);
            }
        }
    }

    /// <summary>
    /// Follows the same backward walk as InitTargetPos, but over the merged waypoints and their
    /// precomputed segment lengths.
    /// </summary>
    private Vector3 GetPoint(float playerDistance, TrackWaypoint[] wayPoints, float[] wayPointDistances, float right, float height)
    {
        Vector3 dir = Vector3.zero;
        Vector3 point = Vector3.zero;
        if (playerDistance <= deltaDistance)
        {
            dir = (wayPoints[wayPointIndex + 1].ModelPosition - wayPoints[wayPointIndex].ModelPosition).normalized;
            point = wayPoints[wayPointIndex].ModelPosition + dir * (deltaDistance - playerDistance);
        }
        else
        {
            playerDistance -= deltaDistance;
            float totalDistance = 0f;
            for (int i = wayPointIndex; i >= 1; i--)
            {
                totalDistance += wayPointDistances[i];
                if (totalDistance >= playerDistance)
                {
                    dir = (wayPoints[i].ModelPosition - wayPoints[i - 1].ModelPosition).normalized;
                    point = wayPoints[i - 1].ModelPosition + dir * (totalDistance - playerDistance);
                    break;
                }
            }
            // Past waypoint 0 the point is extended backwards along the first segment's direction
            // instead of clamped; 3 units left over puts it 3 units before waypoint 0.
            if (totalDistance < playerDistance)
            {
                dir = (wayPoints[1].ModelPosition - wayPoints[0].ModelPosition).normalized;
                point = wayPoints[0].ModelPosition - dir * (playerDistance - totalDistance);
            }
        }
        // The offsets are applied in the frame of the segment where the point landed.
        point += Quaternion.LookRotation(dir) * Vector3.right * right + Quaternion.LookRotation(dir) * Vector3.up * height;
        return point;
    }
}
