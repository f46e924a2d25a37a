using UnityEngine;

/// <summary>
/// 一局内的动态数据：分数、时间、距离。PlayerControl 每帧累加，GameDataManager.Reset 时清空
/// </summary>
public static class DynamicData
{
    private static float runScore;
    private static float runTime;
    private static float runDistance;

    public static float RunScore
    {
        get { return runScore; }
        set { runScore = value; }
    }

    public static float RunTime
    {
        get { return runTime; }
    }

    public static float RunDistance
    {
        get { return runDistance; }
    }

    /// <summary>
    /// 跑过 dis 米、用了 time 秒；每米 1 分
    /// </summary>
    public static void AddRun(float dis, float time)
    {
        runDistance += dis;
        runTime += time;
        runScore += dis;
    }

    public static void Clear()
    {
        runScore = 0;
        runTime = 0;
        runDistance = 0;
    }
}
