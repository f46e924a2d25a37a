using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 关卡模式管理。关卡配置来自modelLevelCfg，按levelID存放；通过的最高关卡是道具ConstDefineManager.levelIDItem的数量，
/// 每关的成绩在ModelLevelMessage里（PlayerUtils）。
/// 体力：最多MAX_PHYSICAL点，不满时每RECOVER_SECONDS秒恢复1点，进关卡扣关卡的physicalConsumption；
/// 有永久体力（道具ItemIDCustom.Physical）时不限体力
/// </summary>
public class ModelLevelManager
{
    private const string CFG_NAME = "modelLevelCfg";
    private const string KEY_PHYSICAL = "physical_number";
    private const string KEY_PHYSICAL_TIME = "physical_recover_time";
    private const string KEY_BEST_POINT = "level_best_point_";

    public const int MAX_PHYSICAL = 30;
    public const int RECOVER_SECONDS = 600;

    private static ModelLevelManager _instance;

    private Dictionary<int, ModelLevelMessage> mLevels = new Dictionary<int, ModelLevelMessage>();

    private int mCurLevelID = 1;

    public static ModelLevelManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ModelLevelManager();
                _instance.LoadCfg();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 当前选中的关卡
    /// </summary>
    public int CurLevelID
    {
        get { return mCurLevelID; }
        set { mCurLevelID = value; }
    }

    public void Initialize()
    {
        if (mLevels.Count == 0)
        {
            LoadCfg();
        }
        ModelLevelCompleteManager.instance.Init();
    }

    private void LoadCfg()
    {
        List<ModelLevelMessage> list = new List<ModelLevelMessage>();
        FileUtil.loadConfig(CFG_NAME, ref list, OnCfgUpdateResult, false);
        if (list == null || list.Count == 0)
        {
            Debug.LogError("加载关卡配置文件出错");
            return;
        }
        mLevels.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            mLevels[list[i].levelID] = list[i];
        }
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        if (cfgName == CFG_NAME)
        {
            LoadCfg();
        }
    }

    public ModelLevelMessage getModelLevelMessage(int levelID)
    {
        ModelLevelMessage message;
        if (mLevels.TryGetValue(levelID, out message))
        {
            return message;
        }
        Debug.LogError("没有关卡配置: " + levelID);
        return null;
    }

    public ModelLevelMessage getModelLevelMessage()
    {
        return getModelLevelMessage(CurLevelID);
    }

    public int getLevelCount()
    {
        return mLevels.Count;
    }

    public ModelLevelShowMessage getLevelShowMessage()
    {
        return new ModelLevelShowMessage(getModelLevelMessage());
    }

    /// <summary>
    /// 这一局当前的成绩（关卡任务进度）
    /// </summary>
    public float getPoint()
    {
        return GameDataManager.getValf(G_DataType.Task_Progress);
    }

    /// <summary>
    /// 能不能进当前关卡。上一关没过、总星数不够、体力不够都不能进；consume为true且能进时扣体力
    /// </summary>
    public EnterGameResult CheckCanGame(bool consume)
    {
        ModelLevelMessage message = getModelLevelMessage();
        if (CurLevelID > ModelLevelCompleteManager.instance.NextChallengeLevel() + 1)
        {
            return EnterGameResult.Last_Level_Not_Complete;
        }
        if (message != null && ModelLevelCompleteManager.instance.GetAllStarNumber() < message.needStar)
        {
            return EnterGameResult.Lock_Star;
        }
        int cost = message != null ? message.physicalConsumption : 0;
        if (!isPermanent() && getPhysicalNumber() < cost)
        {
            return EnterGameResult.Lock_Physical;
        }
        if (consume && !isPermanent())
        {
            addPhysicalNumber(-cost);
        }
        return EnterGameResult.Success;
    }

    /// <summary>
    /// 关卡失败：记下这关的最好成绩，返回这次的成绩
    /// </summary>
    public ChallengeFailedResultMessage challengeFailed(int point)
    {
        ChallengeFailedResultMessage result = new ChallengeFailedResultMessage();
        result.targetPoint = Mathf.Max(point, 0);
        int best = PlayerUtils.GetInt(KEY_BEST_POINT + CurLevelID, 0);
        if (result.targetPoint > best)
        {
            best = result.targetPoint;
            PlayerUtils.Save(KEY_BEST_POINT + CurLevelID, best);
        }
        result.bestPoint = best;
        return result;
    }

    /// <summary>
    /// 关卡结束，算星数并发奖励。成功时给过关奖励和这次新达到的星级的奖励（之前拿过的星级不再给）；
    /// updateTargetSchedule为true时记录成绩并解锁下一关。point小于0时用这一局的成绩
    /// </summary>
    public GameOverMessage gameOverAndGetReward(int point, bool updateTargetSchedule, bool isSuccess)
    {
        if (point < 0)
        {
            point = (int)getPoint();
        }
        ModelLevelMessage message = getModelLevelMessage();
        GameOverMessage result = new GameOverMessage();
        result.Full_Message = message;
        result.Star_Reward = message.getStarReward();
        result.bestStarNum = message.star;
        result.starNumber = isSuccess ? message.getResultStarNum(point) : 0;

        if (result.starNumber > 0)
        {
            result.rewardItems.AddRange(message.getGiftPackageReward());
            for (int i = result.bestStarNum; i < result.starNumber; i++)
            {
                result.rewardItems.AddRange(result.Star_Reward[i]);
            }
            for (int i = 0; i < result.rewardItems.Count; i++)
            {
                ItemManager.instance.AddItem(result.rewardItems[i].itemId, result.rewardItems[i].Count);
            }
        }

        if (updateTargetSchedule)
        {
            ModelLevelCompleteManager.instance.UpdateMessage(point, result.starNumber, message.limitTime > 0, result.starNumber > 0);
        }
        return result;
    }

    #region 体力
    /// <summary>
    /// 有没有永久体力
    /// </summary>
    public bool isPermanent()
    {
        return ItemManager.instance.GetItem((int)ItemIDCustom.Physical).Count > 0;
    }

    public int getMaxPhysicalNumber()
    {
        return MAX_PHYSICAL;
    }

    /// <summary>
    /// 当前体力（先按时间恢复）
    /// </summary>
    public int getPhysicalNumber()
    {
        RecoverPhysical();
        return PlayerUtils.GetInt(KEY_PHYSICAL, MAX_PHYSICAL);
    }

    /// <summary>
    /// 加体力，num为负时减少。不会小于0；加体力可以超过上限
    /// </summary>
    public void addPhysicalNumber(int num)
    {
        int physical = getPhysicalNumber();
        bool wasFull = physical >= MAX_PHYSICAL;
        physical = Mathf.Max(0, physical + num);
        PlayerUtils.Save(KEY_PHYSICAL, physical);
        // 从满到不满时从现在开始计恢复时间
        if (wasFull && physical < MAX_PHYSICAL)
        {
            SaveRecoverTime(DateTime.Now);
        }
    }

    /// <summary>
    /// 离下一点体力恢复的时间，mm:ss；满了是空串
    /// </summary>
    public string getRemainTimeForRecoverPhysicalString()
    {
        if (getPhysicalNumber() >= MAX_PHYSICAL)
        {
            return "";
        }
        double passed = (DateTime.Now - GetRecoverTime()).TotalSeconds;
        int remain = Mathf.Max(0, RECOVER_SECONDS - (int)passed);
        return string.Format("{0:D2}:{1:D2}", remain / 60, remain % 60);
    }

    /// <summary>
    /// 按上次计时到现在的时间恢复体力，每RECOVER_SECONDS秒1点，到上限为止
    /// </summary>
    private void RecoverPhysical()
    {
        int physical = PlayerUtils.GetInt(KEY_PHYSICAL, MAX_PHYSICAL);
        if (physical >= MAX_PHYSICAL)
        {
            return;
        }
        DateTime from = GetRecoverTime();
        int points = (int)((DateTime.Now - from).TotalSeconds / RECOVER_SECONDS);
        if (points <= 0)
        {
            return;
        }
        physical = Mathf.Min(MAX_PHYSICAL, physical + points);
        PlayerUtils.Save(KEY_PHYSICAL, physical);
        SaveRecoverTime(from.AddSeconds(points * RECOVER_SECONDS));
    }

    private DateTime GetRecoverTime()
    {
        long ticks;
        if (long.TryParse(PlayerUtils.GetString(KEY_PHYSICAL_TIME, ""), out ticks))
        {
            return new DateTime(ticks);
        }
        // 没有计时的从现在开始计
        DateTime now = DateTime.Now;
        SaveRecoverTime(now);
        return now;
    }

    private void SaveRecoverTime(DateTime time)
    {
        PlayerUtils.Save(KEY_PHYSICAL_TIME, time.Ticks.ToString());
    }
    #endregion
}
