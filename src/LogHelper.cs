/// <summary>
/// 发送关卡日志前把 Game_Level 换成正在玩的关卡（CurrentLevel），发送后换回原来的值
/// </summary>
public class LogHelper
{
    private static LogHelper _intance;

    public static LogHelper intance
    {
        get
        {
            if (_intance == null) _intance = new LogHelper();
            return _intance;
        }
    }

    private int savedLevel;
    private bool switched = false;

    public void switchLevel()
    {
        if (switched) return;
        savedLevel = GameDataManager.getVali(G_DataType.Game_Level);
        int current = GameDataManager.getVali(G_DataType.CurrentLevel);
        // CurrentLevel is -9999 outside the level mode; the level then stays as it is.
        if (current >= 0)
        {
            GameDataManager.setVal(G_DataType.Game_Level, current);
        }
        switched = true;
    }

    public void restoreLevel()
    {
        if (!switched) return;
        switched = false;
        if (GameDataManager.getVali(G_DataType.Game_Level) != savedLevel)
        {
            GameDataManager.setVal(G_DataType.Game_Level, savedLevel);
        }
    }
}
