/// <summary>
/// One trial config row: an OnTrialType number and its comma-separated ids.
/// </summary>
public class OnTrialConfig
{
    public int onTrialType = 0;        // 类型临时试用类型：1为宠物，2为飞行器，3为坐骑
    public string onTrailIds = "";       // ids
}
