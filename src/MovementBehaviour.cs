/*
 * Moves a point along chains of ground track nodes. EnemyTrackInfo holds the current ground, its
 * node array, the segment index curIndex and the distance deltaDistance into that segment.
 * RefreshGroundNode fills in the segment's cached start, direction and length. MoveForward and
 * MoveBack advance this state by a distance, crossing segments and then linked grounds through
 * nextGround/preGround, and return the summed displacement. GetDirectionLerp and GetQuaternionLerp
 * blend toward the next segment by the fraction of the current segment already covered.
 * GetPlayerTrackInfo builds this state from the player's position on either a spline or a running
 * track.
 */
using UnityEngine;

public abstract class MovementBehaviour : MonoBehaviour
{
    /// <summary>
    /// Needs curIndex+1 to be a valid node, so segment indices run from 0 to Length-2. Call it
    /// after every change to curIndex or curGroundNodes.
    /// </summary>
    protected void RefreshGroundNode(EnemyTrackInfo trackInfo)
    {
        trackInfo.start = trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position;
        trackInfo.moveDir = (trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].position - trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position).normalized;
        trackInfo.wayPointDis = Vector3.Distance(trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position, trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].position);
    }

    /// <summary>
    /// 站位在轨道向前偏移位置
    /// </summary>
    public Vector3 MoveForward(EnemyTrackInfo trackInfo,float distance)
    {
        Vector3 deltaPos = Vector3.zero;
        while (trackInfo.curGround != null)
        {
            // The strict comparison means that landing exactly on a segment's end moves to the
            // next segment with deltaDistance 0. Example: wayPointDis 10, deltaDistance 4,
            // distance 3 gives deltaDistance 7. With distance 8, the 6 left in this segment are
            // used and 2 carry into the next one.
            if (trackInfo.wayPointDis - trackInfo.trackPoint.deltaDistance > distance)
            {
                trackInfo.trackPoint.deltaDistance += distance;
                deltaPos += trackInfo.moveDir * distance;
                break;
            }
            else
            {
                distance -= (trackInfo.wayPointDis - trackInfo.trackPoint.deltaDistance);
                deltaPos += trackInfo.moveDir * (trackInfo.wayPointDis - trackInfo.trackPoint.deltaDistance);

                if (trackInfo.trackPoint.curIndex < trackInfo.curGroundNodes.Length - 2)
                {
                    trackInfo.trackPoint.curIndex++;
                    RefreshGroundNode(trackInfo);
                    trackInfo.trackPoint.deltaDistance = 0;
                }
                else
                {
                    if (trackInfo.curGround.nextGround != null)
                    {
                        trackInfo.curGround = trackInfo.curGround.nextGround;
                        // Only the next ground's first node list (trackNodes[0]) is followed.
                        trackInfo.curGroundNodes = trackInfo.curGround.trackNodes[0].nodes;
                        trackInfo.trackPoint.curIndex = 0;
                        RefreshGroundNode(trackInfo);
                        trackInfo.trackPoint.deltaDistance = 0;
                    }
                    else
                    {
                        // At the end of the last ground the point is clamped to the segment end
                        // and curGround becomes null. That ends the loop, and later MoveForward
                        // calls on this trackInfo return a zero vector.
                        trackInfo.curGround = null;
                        trackInfo.trackPoint.deltaDistance = trackInfo.wayPointDis;
                    }
                }
            }
        }
        return deltaPos;
    }

    /// <summary>
    /// 站位在轨道向后偏移位置
    /// </summary>
    protected Vector3 MoveBack(EnemyTrackInfo trackInfo,float distance)
    {
        Vector3 deltaPos = Vector3.zero;
        while (trackInfo.curGround != null)
        {
            // The >= comparison keeps a point that steps back exactly to a segment's start on that
            // segment, with deltaDistance 0.
            if (trackInfo.trackPoint.deltaDistance >= distance)
            {
                trackInfo.trackPoint.deltaDistance -= distance;
                deltaPos += trackInfo.moveDir * distance;
                break;
            }
            else
            {
                distance -= trackInfo.trackPoint.deltaDistance;
                deltaPos += trackInfo.moveDir * trackInfo.trackPoint.deltaDistance;
                if (trackInfo.trackPoint.curIndex > 0)
                {
                    trackInfo.trackPoint.curIndex--;
                    RefreshGroundNode(trackInfo);
                    // Entering the previous segment from its far end, so the remaining distance is
                    // taken from its full length.
                    trackInfo.trackPoint.deltaDistance = trackInfo.wayPointDis;
                }
                else
                {
                    if (trackInfo.curGround.preGround != null)
                    {
                        trackInfo.curGround = trackInfo.curGround.preGround;
                        trackInfo.curGroundNodes = trackInfo.curGround.trackNodes[0].nodes;
                        // Continues on the last segment of the previous ground.
                        trackInfo.trackPoint.curIndex = trackInfo.curGroundNodes.Length - 2;
                        RefreshGroundNode(trackInfo);
                        trackInfo.trackPoint.deltaDistance = trackInfo.wayPointDis;
                    }
                    else
                    {
                        trackInfo.curGround = null;
                        // At the start of the first ground the point is clamped to 0 and curGround
                        // becomes null, which ends the loop.
                        trackInfo.trackPoint.deltaDistance = 0;
                    }
                }
            }
        }
        return deltaPos;
    }

    /// <summary>
    /// 时刻更新插值方向
    /// </summary>
    public virtual Vector3 GetDirectionLerp(EnemyTrackInfo trackInfo)
    {
        Vector3 dir = GetNextDirection(trackInfo);
        // The blend factor is the fraction of the segment covered. Example: 5 of 10 gives a
        // direction halfway between this segment's and the next one's.
        return Vector3.Lerp(trackInfo.moveDir, dir, trackInfo.trackPoint.deltaDistance / trackInfo.wayPointDis);
    }

    private Vector3 GetNextDirection(EnemyTrackInfo trackInfo)
    {
        // Before the last segment this is the next segment's direction. Only on the last
        // segment does it come from the next ground's first segment.
        if (trackInfo.trackPoint.curIndex < trackInfo.curGroundNodes.Length - 2)
        {
            return (trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 2].position - trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].position).normalized;
        }
        else
        {
            // Also runs when MoveForward has already nulled curGround; the current direction is
            // then kept.
            if (trackInfo.curGround != null && trackInfo.curGround.nextGround != null)
            {
                Transform[] nodes = trackInfo.curGround.nextGround.trackNodes[0].nodes;
                return (nodes[1].position - nodes[0].position).normalized;
            }
            else return trackInfo.moveDir;

        }
    }

    /// <summary>
    /// 时刻更新插值方向
    /// </summary>
    public Quaternion GetQuaternionLerp(EnemyTrackInfo trackInfo)
    {
        // Blends from the rotation of the segment's start node, by the same covered fraction as
        // GetDirectionLerp.
        Quaternion curRotation = trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].rotation;
        Quaternion nextRotation = GetNextQuaternoin(trackInfo);
        return Quaternion.Lerp(curRotation, nextRotation, trackInfo.trackPoint.deltaDistance / trackInfo.wayPointDis);
    }

    private Quaternion GetNextQuaternoin(EnemyTrackInfo trackInfo)
    {
        if (trackInfo.trackPoint.curIndex < trackInfo.curGroundNodes.Length - 2)
        {
            return trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex + 1].rotation;
        }
        else
        {
            if (trackInfo.curGround != null && trackInfo.curGround.nextGround != null)
            {
                Transform[] nodes = trackInfo.curGround.nextGround.trackNodes[0].nodes;
                // Uses the next ground's first node.
                return nodes[0].rotation;
            }
            else
                return trackInfo.curGroundNodes[trackInfo.curGroundNodes.Length - 1].rotation;
        }
    }

    protected EnemyTrackInfo GetPlayerTrackInfo()
    {
        // Returns null when there is no current ground.
        if (GroundManager.instance.curGround == null) return null;
        Transform[] trackNodes = GroundManager.instance.curGround.trackNode;
        EnemyTrackInfo trackInfo = new EnemyTrackInfo();
        if (PlayerControl.Instance.IsSplineRun())
        {
            SplineTrackInfo splineTrackInfo = PlayerControl.Instance.splineRun.trackInfo;
            trackInfo.trackPoint.curIndex = splineTrackInfo.wayPointIndex;
            trackInfo.trackPoint.deltaDistance = splineTrackInfo.deltaDistance;
        }
        else
        {
            TrackInfo curRunTrackInfo = PlayerControl.Instance.running.curTrackInfo;
            trackInfo.trackPoint.curIndex = curRunTrackInfo.id;
            // Distance into the segment is the segment length times the player's percent. Example:
            // length 8 at percent 0.25 gives 2.
            trackInfo.trackPoint.deltaDistance = PlayerControl.Instance.running.GetGroundDistance(trackNodes, curRunTrackInfo.id) * curRunTrackInfo.percent;
        }
        trackInfo.curGround = GroundManager.instance.curGround;
        trackInfo.curGroundNodes = trackNodes;
        // Runs after curIndex and curGroundNodes are set, so the cached start, direction and
        // length match the player's segment.
        RefreshGroundNode(trackInfo);
        return trackInfo;        
    }
}
