
/// <summary>
/// 关卡失败的结果：这次的成绩，和这关之前最好的成绩
/// </summary>
public class ChallengeFailedResultMessage
{
    public int targetPoint;
    public int bestPoint;
}
