/*
 * Lazily created singleton for level results. Player progress is the count of a level item in
 * ItemManager. UpdateMessage records stars and raises that count. Init must run once to register
 * the item-count listener, which marks every level up to the count as open. Level ids start at 1.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 游戏中关卡完成之后的数据显示管理
/// </summary>
public class ModelLevelCompleteManager
{
    private const string COMPLETE_MESSAGE = "complete_message";
    //成绩的缓存
    private List<ModelLevelCompleteMessage> completeMessages = null;

    private static ModelLevelCompleteManager _instance;
    //---------Model关卡完成时调用
    public void UpdateMessage(int score, int starNum, bool isTimeLimit, bool isOpenNext)
    {
        ModelLevelMessage curMessage = ModelLevelManager.instance.getModelLevelMessage(ModelLevelManager.instance.CurLevelID);
        // Stars only go up, and ToCountInStar adds the gain. Example: stored 1, new 3 adds 2.
        if (curMessage.star < starNum)
        {
            curMessage.ToCountInStar +=starNum - curMessage.star;
            curMessage.star = starNum;
        }

        //成功，完成关卡
        if (curMessage.star > 0 && curMessage.mStatue != LevelStatue.Open)
        {
            curMessage.mStatue = LevelStatue.Open;
        }

        //解锁下一关
        int curLevelCount = ItemManager.instance.GetItem(ConstDefineManager.levelIDItem).Count;
        // Raises the count to exactly this level's id. Example: count 4 after clearing level 6
        // adds 2.
        if (curMessage.star > 0 && curLevelCount < curMessage.levelID)
        {
            ItemManager.instance.AddItem(ConstDefineManager.levelIDItem, curMessage.levelID - curLevelCount);
        }
    }

    public int GetStarNum(int level)
    {
        return ModelLevelManager.instance.getModelLevelMessage(level).star;
    }

    public string getMapIcon(int level)
    {
        return ModelLevelManager.instance.getModelLevelMessage(level).mapIconSprite;
    }

    //根据数据控制下一关
    public int NextChallengeLevel()
    {
        // The unlocked count doubles as the id of the next level to play.
        return ItemManager.instance.GetItem(ConstDefineManager.levelIDItem).Count;
    }

    public int GetAllStarNumber()
    {
        int num = 0;
        ModelLevelMessage mlm;
        int count =ModelLevelManager.instance.getLevelCount();
        //当玩家数据修改错误时，关卡id大于关卡数，关卡数按最大值算
        count = Mathf.Min(count, ItemManager.instance.GetItem(ConstDefineManager.levelIDItem).Count);
        // Sums stars of levels 1 through count, read as 1-based ids.
        for (int i = 0; i < count; i++)
        {
            mlm = ModelLevelManager.instance.getModelLevelMessage(i + 1);
            num += mlm.star;
        }
        return num;
    }

    public void Init()
    {
        Read();
        // Changes to the level item count re-run openLevel, so statuses follow progress.
        GameEventDispatcher.addListener(ItemCountChangeEvent.Tag, OnItemCountChangeEvent);
        openLevel();
    }

    public void OnItemCountChangeEvent(object sender, GameEvent evet)
    {
        if (evet is ItemCountChangeEvent)
        { 
            ItemCountChangeEvent e=evet as ItemCountChangeEvent;
            if (e.itemId == ConstDefineManager.levelIDItem)
            {
                openLevel();
            }
        }
    }

    private void openLevel()
    {
        Item levelItem = ItemManager.instance.GetItem(ConstDefineManager.levelIDItem);
        
        int mapNum = ModelLevelManager.instance.getLevelCount();
        mapNum = Mathf.Min(mapNum, levelItem.Count);
        ModelLevelMessage mlm;
        // Opens levels 1..mapNum; lower levels are never closed here.
        for (int i = 0; i < mapNum; i++)
        {
            mlm = ModelLevelManager.instance.getModelLevelMessage(i+1);
            mlm.mStatue = LevelStatue.Open;
        }
    }

    private void Read()
    {
        // Level 1 opens as soon as any progress exists.
        if (ItemManager.instance.GetItem(ConstDefineManager.levelIDItem).Count > 0)
        {
            ModelLevelMessage mlm = ModelLevelManager.instance.getModelLevelMessage(1);
            if (mlm.mStatue != LevelStatue.Open)
                mlm.mStatue = LevelStatue.Open;
        }
    }

    private void Save()
    {
    }

    private ModelLevelCompleteManager()
    {
    }

    public static ModelLevelCompleteManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ModelLevelCompleteManager();
            }
            return _instance;
        }
    }
}
