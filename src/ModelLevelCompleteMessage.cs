
/// <summary>
/// 一个关卡的成绩：分数、星数、是否限时
/// </summary>
public class ModelLevelCompleteMessage
{
	public int levelID;
	public int score;
	public int starNum;
	public bool isTimeLimit;
}
