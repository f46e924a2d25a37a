/// <summary>
/// 障碍用的路径插值，循环方式用 ObstacleWrapMode
/// </summary>
public class SplineObstacleInterpolator : SplineInterpolator
{
    public void StartInterpolation(bool bRotations, ObstacleWrapMode mode)
    {
        StartInterpolation(bRotations, mode == ObstacleWrapMode.LOOP ? eWrapMode.LOOP : eWrapMode.ONCE);
    }
}
