/// <summary>
/// 在生成截面前修改路段的插值路点
/// </summary>
public abstract class TrackWaypointModifier
{
    public abstract void Modify(TrackChunk chunk);
}
