using UnityEngine;
using BoonieBearPot;

/// <summary>
/// 游戏场景里当前关卡的状态：玩法类型（射击段切到Enemy，离开时恢复preType）、模式、限时、是否过关
/// </summary>
public class LevelModelManager : MonoBehaviour
{
    public static LevelModelManager Instance;

    [HideInInspector]
    public LevelType type = LevelType.Normal;
    [HideInInspector]
    public LevelType preType = LevelType.Normal;
    [HideInInspector]
    public bool isLevelFinish = false;
    [HowinInspectorLabel("不限时关卡的限时")]
    public float timeLimit = 0f;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 当前的游戏模式（开局时记在GameDataManager里）
    /// </summary>
    public GameModel gameModel
    {
        get { return (GameModel)GameDataManager.GetCurrentGameMode(); }
    }

    /// <summary>
    /// 当前关卡的限时（秒）；关卡不限时（0）时为场景设的 timeLimit（Boss 战按它剩下的时间计时）
    /// </summary>
    public float TimeLimit
    {
        get
        {
            ModelLevelMessage message = ModelLevelManager.instance.getModelLevelMessage();
            return message != null && message.getLimitTime() > 0 ? message.getLimitTime() : timeLimit;
        }
    }

    /// <summary>
    /// 关卡已经完成
    /// </summary>
    public bool isComplete
    {
        get { return isLevelFinish; }
    }
}
