/// <summary>
/// 由插值路点生成赛道截面
/// </summary>
public class TrackPointGenerator
{
    public TrackPointGeneratorType type;

    public TrackPointGenerator(TrackPointGeneratorType type)
    {
        this.type = type;
    }

    /// <summary>
    /// LINEAR：每个路点一个截面，边缘取路点的左右位置
    /// </summary>
    public TrackPoint[] GeneratePoints(TrackWaypoint[] waypoints)
    {
        TrackPoint[] points = new TrackPoint[waypoints.Length];
        for (int i = 0; i < waypoints.Length; i++)
        {
            TrackWaypoint w = waypoints[i];
            TrackPoint p = new TrackPoint();
            p.left = w.positionLeft;
            p.leftSegment = w.positionSegmentLeft;
            p.rightSegment = w.positionSegmentRight;
            p.right = w.positionRight;
            p.normal = w.normal;
            points[i] = p;
        }
        return points;
    }
}
