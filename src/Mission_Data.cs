/*
 * Declares the named integer constants and one serializable value type that other code uses to
 * identify pages, buttons, sounds, level goals, modes and results; nothing here runs logic, so
 * callers rely on the fixed numeric values rather than on declaration order.
 */
using System;
using UnityEngine;
using ConfigurationType = System.Byte;

public enum ModelLevelPageID
{
    大地图 = 7,
    关卡描述界面 = 20,
    关卡结算界面 = 21,
    翻牌界面 = 22,
}

public enum ModelLevelButtonID
{
    选关界面无尽按钮 = 13,
    星级奖励按钮 = 14,
    选关界面十连抽按钮 = 15,
    关卡描述领取VIP按钮 = 17,
    关卡描述我要变强按钮 = 18,
    关卡结算领取VIP按钮 = 28,
    关卡结算升级按钮 = 29,

    关卡按钮 = 38,
    VIP卡牌 = 40,
    领取全部按钮 = 41,
}

public enum PlayMusicID
{
    获得奖励 = 0,
    切换界面 = 1,

    按钮点击 = 2,
    返回按钮 = 3,
    PLAY_BUTTON_CLICK = 4,
    PLAY_BACK_BUTTON_CLICK = 5,
    /// <summary>
    /// This name is assigned from 获得奖励, so both names share value 0, and Enum.ToString on 0 may
    /// return either name.
    /// </summary>
    PLAY_GAT_REWARD = 获得奖励,
    PLAY_CHANGE_PAGE = 7,
}

/// <summary>
/// Members start at 1, so default(levelTypeInUI) is 0 and matches no named member; the same holds
/// for UIModeType.
/// </summary>
public enum levelTypeInUI
{
    /// <summary>
    /// 收集特定道具（磁铁，护盾，加速）
    /// </summary>
    GetPickup = 1,
    /// <summary>
    /// 使用特定道具（磁铁，护盾，加速）
    /// </summary>
    GetProp = 2,
    /// <summary>
    /// 躲避障碍（磁铁）
    /// </summary>
    GetObstacle = 3,
    /// <summary>
    /// 跑酷距离
    /// </summary>
    RunDistance = 4,
    /// <summary>
    /// 跑酷时间
    /// </summary>
    RunTime = 5,
    /// <summary>
    /// 击败Boss（击败X个boss）
    /// </summary>
    KillBoss = 6,
    /// <summary>
    /// 收集NPC（玩家在该关卡期间捕捉X个NPC）
    /// </summary>
    CatchNPC = 7,
    /// <summary>
    /// 骑乘坐骑（玩家在该关卡期间骑乘X个坐骑）
    /// </summary>
    CatchRide = 8,
    /// <summary>
    /// 道具数量赛跑
    /// </summary>
    BuffPropMatch = 9,
    /// <summary>
    /// 一定时间内杀怪与boss关1
    /// </summary>
    BossWar = 10,
    /// <summary>
    /// 玩家获取一定数量的雪碧币
    /// </summary>
    GetCoin = 11,
}

[Serializable]
public enum UIModeType
{
    NormalShow = 1,
    TimeAdd = 2,
    TimeLimit = 3,
    PropRace = 4,
}

public enum LevelStatue
{
    Close = 0,
    Open = 1,
    Lock = 2,
}

public enum CardType
{
    最后一张VIP卡牌 = 1,
    全普通卡牌 = 2,
    关闭 = 3,
}

public enum LevelCompleteType
{
    Distance = 0,
    Time = 1,
}

[Serializable]
public enum EnterGameResult
{
    /// <summary>
    /// Success is 0, so an unassigned EnterGameResult field reads as Success.
    /// </summary>
    Success = 0,
    Last_Level_Not_Complete = 1,

    Lock_Physical = 2,
    Lock_Star = 3,
}

[Serializable]
public enum ModeDegree
{ // 模式难度
    Easy = 0,//简单
    Normal = 1,//中等
    Hard = 2 //困难
}

/// <summary>
/// As a struct, Privilege is copied by value on assignment, and a default instance has every count
/// at zero.
/// </summary>
[System.Serializable]
public struct Privilege  //翻倍状态
{
    public Int32 coinNumber;
    public Int32 diamondNumber;
    public Int32 collectNumber;

    public Int32 magnetNum;
    public Int32 shildNum;
    public Int32 doubleCoinNum;
}

