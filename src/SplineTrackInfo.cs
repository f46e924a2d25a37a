/// <summary>
/// 沿引导线跑时的位置：前一个路点的下标和离它的距离
/// </summary>
public class SplineTrackInfo
{
    public int wayPointIndex;

    public float deltaDistance;
}
