/// <summary>
/// 路人检测到的某条轨道上的障碍
/// </summary>
public class CheckObstacleInfo
{
    public int trackId;

    public bool isHaveObstacle;

    public ObstacleComponent roadObjInfo;

    /// <summary> 躲避方向 </summary>
    public SwipeDir dir = SwipeDir.None;

    /// <summary> 是道具 </summary>
    public bool isProp;
}
