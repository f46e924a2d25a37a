using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 一个关卡的配置（配置表modelLevelCfg的一行）和玩家在这关的成绩。
/// 成绩（星数、未计入章节的星数、成功和失败次数）存在PlayerUtils里，mStatue由ModelLevelCompleteManager按进度设置。
/// 奖励串的格式：道具id_数量，多个用逗号分隔；分星级的用|分隔（1星|2星|3星）
/// </summary>
[Serializable]
public class ModelLevelMessage
{
    public int levelID;
    /// <summary>
    /// 关卡类型（levelTypeInUI，另有14：收集，10：boss战）
    /// </summary>
    public int levelType;
    /// <summary>
    /// 任务类型（翻牌任务卡用）
    /// </summary>
    public int UILevelTaskType;
    public int MapType;
    public string iconSpriteName = "";
    public string mapIconSprite = "";
    public string levelTopDescription = "";
    /// <summary>
    /// 关卡目标，整句（PushShowUI照原样显示）
    /// </summary>
    public string targetDescription = "";
    public string shortTargetDescription = "";
    public string description = "";
    /// <summary>
    /// 结算时的目标，{0}是number，{1}{2}{3}是1到3星的条件
    /// </summary>
    public string finishDescription = "";
    public string Unit = "";
    public string DialogStringsOnBegin = "";
    /// <summary>
    /// 目标数量
    /// </summary>
    public int number;
    /// <summary>
    /// 1到3星的条件，逗号分隔。递增时成绩不小于条件得星，递减时（比如用时）成绩不大于条件得星
    /// </summary>
    public string starConditions = "";
    public float limitTime;
    public int physicalConsumption;
    /// <summary>
    /// 进关卡需要的总星数
    /// </summary>
    public int needStar;
    public int bossModelId = -1;
    public float BossHealth = 100f;
    public int levelBeginPushId = -1;
    public int levelFinishPushId = -1;
    /// <summary>
    /// 过关奖励
    /// </summary>
    public string giftPackageReward = "";
    /// <summary>
    /// 1到3星的首次奖励
    /// </summary>
    public string starReward = "";
    /// <summary>
    /// 按VIP等级（1起）的奖励
    /// </summary>
    public string vipReward = "";
    /// <summary>
    /// 关卡里能收集到的道具id
    /// </summary>
    public string collectItems = "";

    [XmlIgnore]
    public LevelStatue mStatue = LevelStatue.Close;

    /// <summary>
    /// 最好成绩的星数
    /// </summary>
    [XmlIgnore]
    public int star
    {
        get { return PlayerUtils.GetInt("level_star_" + levelID, 0); }
        set { PlayerUtils.Save("level_star_" + levelID, value); }
    }

    /// <summary>
    /// 新得的星，还没有加到章节星数里
    /// </summary>
    [XmlIgnore]
    public int ToCountInStar
    {
        get { return PlayerUtils.GetInt("level_star_to_count_" + levelID, 0); }
        set { PlayerUtils.Save("level_star_to_count_" + levelID, value); }
    }

    [XmlIgnore]
    public int successTimes
    {
        get { return PlayerUtils.GetInt("level_success_times_" + levelID, 0); }
        set { PlayerUtils.Save("level_success_times_" + levelID, value); }
    }

    [XmlIgnore]
    public int failedTimes
    {
        get { return PlayerUtils.GetInt("level_failed_times_" + levelID, 0); }
        set { PlayerUtils.Save("level_failed_times_" + levelID, value); }
    }

    public int[] getStarCondition()
    {
        if (string.IsNullOrEmpty(starConditions))
        {
            return new int[] { number, number, number };
        }
        string[] strs = starConditions.Split(',');
        int[] ints = new int[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            int.TryParse(strs[i], out ints[i]);
        }
        return ints;
    }

    /// <summary>
    /// 第几星（1起）的条件，超出的按最后一个
    /// </summary>
    public int getStartCondition(int starIndex)
    {
        int[] conditions = getStarCondition();
        return conditions[Mathf.Clamp(starIndex, 1, conditions.Length) - 1];
    }

    public string getTargetDescription(int starIndex)
    {
        return string.Format(targetDescription, getStartCondition(starIndex));
    }

    public float getLimitTime()
    {
        return limitTime;
    }

    /// <summary>
    /// 成绩得几颗星。条件递增时成绩越大越好，递减时（比如用时）越小越好，成绩小于等于0不得星
    /// </summary>
    public int getResultStarNum(int point)
    {
        int[] conditions = getStarCondition();
        bool increase = conditions[conditions.Length - 1] >= conditions[0];
        int num = 0;
        for (int i = 0; i < conditions.Length; i++)
        {
            if (increase ? point >= conditions[i] : (point > 0 && point <= conditions[i]))
            {
                num = i + 1;
            }
        }
        return num;
    }

    /// <summary>
    /// 关卡里能不能收集到这些道具中的一个
    /// </summary>
    public bool isCanGetItem(List<int> itemIds)
    {
        if (itemIds == null || string.IsNullOrEmpty(collectItems))
        {
            return false;
        }
        string[] strs = collectItems.Split(',');
        for (int i = 0; i < strs.Length; i++)
        {
            int id;
            if (int.TryParse(strs[i], out id) && itemIds.Contains(id))
            {
                return true;
            }
        }
        return false;
    }

    public List<Item> getGiftPackageReward()
    {
        return ParseItems(giftPackageReward);
    }

    public List<string> getLevelRewardSpriteNames()
    {
        List<string> names = new List<string>();
        List<Item> items = getGiftPackageReward();
        for (int i = 0; i < items.Count; i++)
        {
            names.Add(items[i].spriteName);
        }
        return names;
    }

    /// <summary>
    /// 1到3星的奖励，下标0是1星
    /// </summary>
    public List<Item>[] getStarReward()
    {
        string[] strs = starReward.Split('|');
        List<Item>[] rewards = new List<Item>[3];
        for (int i = 0; i < rewards.Length; i++)
        {
            rewards[i] = i < strs.Length ? ParseItems(strs[i]) : new List<Item>();
        }
        return rewards;
    }

    /// <summary>
    /// VIP等级（1起）的奖励，超出的按最后一个
    /// </summary>
    public List<Item> getVIPRewardByVIPLevel(int vipLevel)
    {
        if (string.IsNullOrEmpty(vipReward))
        {
            return new List<Item>();
        }
        string[] strs = vipReward.Split('|');
        return ParseItems(strs[Mathf.Clamp(vipLevel, 1, strs.Length) - 1]);
    }

    private static List<Item> ParseItems(string str)
    {
        List<Item> items = new List<Item>();
        if (string.IsNullOrEmpty(str))
        {
            return items;
        }
        string[] strs = str.Split(',');
        for (int i = 0; i < strs.Length; i++)
        {
            string[] pair = strs[i].Split('_');
            int id, count;
            if (pair.Length == 2 && int.TryParse(pair[0], out id) && int.TryParse(pair[1], out count))
            {
                items.Add(ItemManager.instance.CloneItem(id, count));
            }
        }
        return items;
    }
}
