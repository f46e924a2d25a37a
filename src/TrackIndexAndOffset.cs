/// <summary>
/// 轨道上的位置：节点下标和离该节点的距离
/// </summary>
public class TrackIndexAndOffset
{
    public int curIndex;

    public float deltaDistance;
}
