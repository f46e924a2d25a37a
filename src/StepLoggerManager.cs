using UnityEngine;

/// <summary>
/// 新用户启动步骤日志：每一步每台设备只记一次（记录保存在 PlayerPrefs），最大已记步骤可由 MaxStep 读出
/// </summary>
public class StepLoggerManager
{
    private const string KEY_STEP = "step_logger_sent_";
    private const string KEY_MAX = "step_logger_max";

    private static StepLoggerManager _instance;

    public static StepLoggerManager Instance
    {
        get
        {
            if (_instance == null) _instance = new StepLoggerManager();
            return _instance;
        }
    }

    public int MaxStep
    {
        get { return PlayerPrefs.GetInt(KEY_MAX, 0); }
    }

    public bool HasSent(int step)
    {
        return PlayerPrefs.GetInt(KEY_STEP + step, 0) == 1;
    }

    public void SendStep(int step)
    {
        if (HasSent(step)) return;
        PlayerPrefs.SetInt(KEY_STEP + step, 1);
        if (step > MaxStep) PlayerPrefs.SetInt(KEY_MAX, step);
        PlayerPrefs.Save();
        Debug.Log("StepLogger step:" + step);
    }
}
