/*
 * Declares shared game-wide definitions: enums for skills and their launchers, game modes and
 * states, obstacles, coins, splines, NPCs and player actions, two delegate types, and a class of
 * text and resource path constants. Most enums number their members implicitly from zero, so
 * inserting a member in the middle shifts every later value.
 */
using UnityEngine;
using System.Xml.Serialization;

public enum SkillLauncher
{
    NONE,
    PLAYER,
    PET,
    NPC,//NPC可以释放技能
    Driver,
    FlyEquipment
}
public enum SkillType
{
    NONE,
    GrowUp, //变大
    MAGNET,//吸星石
    SPEEDUP,//加速石
    FLY_BY_PET,//飞天猪
    CLEANOBSTACLE,//清障石
    SHIELD,//护盾
    OBSTACLE_TO_GOLD,//障碍变金币
    FLY_BY_ITEM,//飞天雪碧
    RIDE_DRIVER,
    RIDE_TIGER,
    ChangeMusic,//改变背景音乐
    SnowBall,//雪球技能
    SkillMusic,
    DoubleCoin,//双倍金币
	/// <summary>
	/// The explicit value breaks the implicit sequence: DoubleCoin is 14, 15 is left unused, and
	/// the members after this one continue as 17, 18 and 19.
	/// </summary>
	ShipEat = 16,
	ShipFire,
	SpoutWater,
	DriverAttack,
}
public delegate void OnAssetLoaded();

public enum GameMode
{
    None,
    NormalRun,          //普通跑步
    SplineRun,          //样条跑步
    Die,                //死亡动画
    Fly,                //吸星石
    HighJump,           //悬崖跳
    MonkeyJump,         //悬崖跳
    Acc,                //八角加速石
    Titan,              //金刚
    BossFly,            //猿王跳
    Guide,              //流程引导动画
    DriveTiger		    //猛虎出柙
}


//玩家角色的状态机
public enum CharacterStateType
{
    Running,
    SplineRun,
    PathRun
}

public enum GameState
{
    None,
    Start,
    Pause,
    Running,
    Die,
    Resume,
    LevelComplete
}

public enum Position
{
    Middle,
    Left,
    Right
}

public enum DeathType
{
    普通陆地死亡,
    掉落死亡,
}
/// <summary>
/// These are const strings, so their values are compiled into each assembly that uses them, and
/// changing one needs every dependent assembly rebuilt.
/// </summary>
public class WordConfig
{
    public const string RESURRECTUI_UPGRADE_TIP = "人家需要更厉害的船啦！";//升级按钮提示
    public const string RESURRECTUI_RESURRECT_TIP = "动感超人，快救救我！";//复活按钮提示
    public const string GAMERUNUI_BINGGANHE_SPRITENAME = "binggan";
    public const string GAMERUNUI_HANBAO_SPRITENAME = "hanbao";
    public const string GAMERUNUI_XUEGAO_SPRITENAME = "xuegao";
    /// <summary>
    /// The model path constants end in an underscore, so they are prefixes rather than complete
    /// resource paths.
    /// </summary>
    public const string PLAYER_MODEL_RESOURCE_PATH = "Players/Model/Player_";
    public const string PET_MODEL_RESOURCE_PATH = "Players/Pets/Pet_";
    public const string SKAKEBOARD_MODEL_RESOURCE_PATH = "Players/Skateboard/Skateboard_";
    public const string DRIVER_MODEL_RESOURCE_PATH = "Players/Driver/Driver_";
    public const string NPC_MODEL_RESOURCE_PATH = "Npc/Npc_";
    public const string MODEL_LOAD_FAIL = "当前选择角色发生错误，使用默认角色进行游戏！";
}
public enum RunStateType
{
    空,
    停止并射击
}
public enum ShotClass
{
    空,
    导弹,
    飞镖,
    激光
}

#region 障碍
public enum ObstacleType
{
    静态障碍,
    两点移动,
    原地漂浮,
    曲线移动,
    积木动画,
    折线移动,
    多功能
}
public enum ActiveType
{
    距离激活,
    触发器激活,
    关键帧激活,
}
public enum ObstacleContainerType
{
    两点移动,
    曲线移动,
}
public enum MoveSpaceType
{
    相对世界位置移动,
    相对局部位置移动,
}
public enum AIType
{
    忽略,
    普通,
    道具
}
public enum KeyframeAnimType
{
    行走循环,
    行走循环加关键帧动画,
}
//金币
public enum CoinState
{
    空,
    激活,
    飞行,
    彩虹运动,
}
public enum ObstacleWrapMode
{
    ONCE,
    LOOP
}
public enum ObstacleOrientationMode
{
    NODE,
    TANGENT
}
public enum ObstacleEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
}
public enum CameraParamType
{
    无,
    替换相机参数加自动恢复
}

public enum BuffPropType
{
    /// <summary>
    /// Numbering starts at 1, so this type's default value 0 matches no named member.
    /// </summary>
    跟踪导弹 = 1,//红色
    护盾 = 2 ,
    香蕉皮 = 3 ,
    加速器 = 4 ,
    大水泡 = 5  ,
    飞碟 = 6 ,
	红包 = 7,
}

public enum PowerUpItemType
{
    /// <summary>
    /// Dolphin is 1 and Shark is 2, which makes None equal 3 rather than 0, so a zero-initialised
    /// field of this type is not None.
    /// </summary>
    Dolphin = 1,
    Shark,
	None
}

public delegate void PlayerResurrectClearObstacle(float distance);

#endregion

#region 鱼奖
public enum FishCreatType
{
    道路,
    奖励关
}
public enum FishAwardState
{
    空,
    检测,
    进入逃离,
    生成,
    离开逃离
}
#endregion

#region 路
public enum GroundType
{
    Normal,
    IsLoading,
    Rainbow,
    Boss,
    Tutorial
}
public enum BrokenLineSpawnType//折线生成的物体
{
    /// <summary>
    /// The values 54 and 55 are fixed, so casts between integers and this enum depend on exactly
    /// these numbers.
    /// </summary>
    障碍物 = 54,
    收集物 = 55
}
public enum BrokenLineOpenType
{
    扔物品,
    抓物品
}
public enum BrokenLineType //折线类型
{
    动画播放完触发,
    折点触发,
}
#endregion

#region Npc
public enum NpcOpenType
{
    从后方跑出,//PC后面跑出来
    前方待机触发跑,//NPC待机直到脚下检测到路倒下
    迎面受惊吓掉头跑,//npc 从前方跑出来停顿0.5秒掉头跑走
}
#endregion

#region K点动画
public enum SpawnGroupType
{
    曲线,
    手动
}
/// <summary>
/// This enum mirrors ObstacleOrientationMode, and the one below mirrors ObstacleEndPointsMode,
/// member for member, yet each is a distinct type, so converting between them needs a cast that
/// relies on the members keeping the same order.
/// </summary>
public enum SpawnOrientationMode
{
    NODE,
    TANGENT
}
public enum SpawnEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
}
#endregion

#region HOWIN 条
public enum HowinSplineTimeType
{
    空,
    点,
    距离
}
#endregion

#region 玩家动作
public enum PlayerAction
{
	SwipeRight,
	ShowFog,
	ForbidSkill,
	CanUseSkill,
	TestPet,
}
public enum PlayerActionType
{
    移到指定道路,
    更改道路编号,
}
#endregion

#region 人物技能

public enum DriverSkillType
{
    /// <summary>
    /// Values run from 1 to 7 with no zero member, so default(DriverSkillType) is not a named
    /// skill.
    /// </summary>
    SPEED_UP = 1,// 跟踪导弹
    OBSTACLE_TO_GOLD = 2,// 大水泡
    CLEAN_OBSTACLE = 3,// 护盾
    MAGNET = 4,//吸星石
    GOON_WHEN_DIED = 5,
    FLY = 6,
    DOUBLE_GOLD = 7,
}
#endregion 
