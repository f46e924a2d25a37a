using UnityEngine;

/// <summary>
/// 游戏场景的总控：开局、胜利、失败。跑到 targetDistance 米（大于 0 时）即过关
/// </summary>
public class GameControl : MonoBehaviour
{
    public static GameControl instance;

    [HowinInspectorLabel("从游戏内启动")]
    public bool isRunFromGame = true;
    [HowinInspectorLabel("关卡模式")]
    public bool isLevelMode = true;
    [HowinInspectorLabel("过关距离")]
    public float targetDistance = 0;

    public RowingBoatControl rowingBoatControl;
    public BossManager bossManager = new BossManager();
    public GroundManager groundManger;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (groundManger == null)
            groundManger = GroundManager.instance;
        StartGame();
    }

    public void StartGame()
    {
        DynamicData.Clear();
        Master.gameMode = GameMode.NormalRun;
        Master.GameState = GameState.Running;
    }

    void Update()
    {
        if (Master.GameState != GameState.Running)
            return;
        if (targetDistance > 0 && DynamicData.RunDistance >= targetDistance)
            LevelSuccess();
    }

    /// <summary>
    /// 过关：停下主角，交给 GameUI 的结算
    /// </summary>
    public void LevelSuccess()
    {
        Master.GameState = GameState.LevelComplete;
        if (PlayerControl.Instance != null)
            PlayerControl.Instance.StopRun();
        if (GameUI.instance != null)
            GameUI.OnGameSuccess();
    }

    /// <summary>
    /// 失败：主角死亡后调用，交给 GameUI 的复活/结算
    /// </summary>
    public void LevelFailed()
    {
        Master.GameState = GameState.Die;
        if (GameUI.instance != null)
            GameUI.OnGameFail();
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }
}
