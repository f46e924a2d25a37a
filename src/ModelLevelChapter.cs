#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
using System.Collections.Generic;
using System;

public class ModelLevelChapter:MonoBehaviour
{
    private List<ChapterAttribute> chapterMessages;
    private const string FILE_NAME = "ModelLevelChapter";
    public static ModelLevelChapter instance;

    private void Awake()
    {
        instance =this;
        Initialize();
    }

    public void Initialize()
    {
        LoadConfig();
    }


    public void LoadConfig()
    {
        List<ChapterAttribute> Configs =new List<ChapterAttribute>();
        
        bool bHasLocal = FileUtil.loadConfig(FILE_NAME, ref Configs, OnCfgUpdateResult, false);
        if (Configs != null && Configs.Count > 0)
        {
            chapterMessages = new List<ChapterAttribute>();
            foreach (var att in Configs)
            {
                att.analyzeData();
                chapterMessages.Add(att);
            }
        }
    }

    private void OnCfgUpdateResult(string cfgName)
    {
        if(cfgName == FILE_NAME)
        {
            LoadConfig();
        }
    }

    //通过关卡id得到对应的章节索引
    public int getChapterbyLevel(int LevelId)
    {
        int ChapterID = -1;

        for (int i = 0; i < chapterMessages.Count; i++)
        {
            if (LevelId <= chapterMessages[i].maxLevel)
            {
                return i;
            }
        }

        return ChapterID;
    }
    //通过章节id返回章节属性
    public ChapterAttribute getChapterAttribute(int ChapterId)
    {
        foreach (var item in chapterMessages)
        {
            if (item.chapterId == ChapterId)
                return item;
        }
        return null;
    }
    //通过章节id返回章节星数
    public int getChapterStarCount(int chapterId)
    {
        return PlayerUtils.GetInt("chapter_count"+chapterId, 0);
    }
    //通过章节id增加章节星数
    public void addChapterStarCount(int chapterId, int addCount)
    {
        PlayerUtils.Save("chapter_count" + chapterId, getChapterStarCount(chapterId) + addCount);
    }
    //返回某章节某阶段是否领取奖励
    public bool isStarRewardGet(int chapterID, int rewardIndex)
    {
        return PlayerUtils.GetInt(chapterID + "chapterStarRewd" + rewardIndex, 0) > 0 ? true : false;
    }
    //设置某章节某阶段是否领取奖励
    public void setStarRewardGet(int chapterID, int rewardIndex)
    {
        PlayerUtils.Save(chapterID + "chapterStarRewd" + rewardIndex, 1);
    }
}


public class ChapterAttribute
{
    public int chapterId;
    public int maxLevel;
    public string starLevels_Str = "";
    public string starReward_Str = "";
    public chapterRewardMessage[] messages;
    

    public void analyzeData()
    {
        int[] ints = StringToInts(starLevels_Str, ',');
        string[] strs = starReward_Str.Split('|');
        messages = new chapterRewardMessage[strs.Length];
        for (int i = 0; i < messages.Length; i++)
        {
            string[] sstrs = strs[i].Split(',');
            messages[i].starCount = ints[i];
            messages[i].RewardItems = new List<Item>();
            for (int j = 0; j < sstrs.Length; j++)
            {
                int[] iints = StringToInts(sstrs[j], '_');
                Item item = new Item();
                item.itemId = iints[0];
                item.Count = iints[1];
                messages[i].RewardItems.Add(item);
            }
        }
    }
    //判断奖励
    public int[] getChapterRewardStars(int chapterId)
    {
        int[] stars = new int[messages.Length];
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = messages[i].starCount;
        }
        return stars;
    }

    private int[] StringToInts(string strings, char SpliteChar =',')
    {
        string[] strs = strings.Split(SpliteChar);
        int[] ints = new int[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            ints[i] = int.Parse(strs[i]);
        }
        return ints;
    }
}




public class LevelChapterStarCountChangeEvent : GameEvent
{
    public const string Tag = "LevelChapterStarCountChangeEvent";
    public int chapterId;
    public LevelChapterStarCountChangeEvent(int chapterId)
        : base(Tag)
    {
        this.chapterId = chapterId;
    }
}
