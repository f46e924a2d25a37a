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

    private int targetPoint;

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
        // 跑酷距离关（levelType 4）跑到3星条件的米数过关
        ModelLevelMessage level = ModelLevelManager.instance.getModelLevelMessage();
        if (targetDistance <= 0 && isLevelMode && level != null && level.levelType == 4)
            targetDistance = level.getStartCondition(3);
        // 其他关跑到 GameUI 记下的目标点数达到3星条件过关
        else if (isLevelMode && level != null)
            targetPoint = level.getStartCondition(3);
        StartGame();
        UIManager.instance.ShowPanel(UIPanelNames.GameUI, 0);
    }

    public void StartGame()
    {
        DynamicData.Clear();
        GameUI.TargetPoint = 0;
        Master.gameMode = GameMode.NormalRun;
        Master.GameState = GameState.Running;
    }

    void Update()
    {
        if (Master.GameState != GameState.Running)
            return;
        if (targetDistance > 0 && DynamicData.RunDistance >= targetDistance
            || targetPoint > 0 && GameUI.TargetPoint >= targetPoint)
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
        if (GameDataManager.getVali(G_DataType.WorkingLevelId) == 0)
            LevelSuccessUI.Show(GetResultPoint());
    }

    /// <summary>
    /// 这一局的成绩：距离关为跑的米数，其他关为 GameUI 记下的目标点数
    /// </summary>
    public int GetResultPoint()
    {
        ModelLevelMessage level = ModelLevelManager.instance.getModelLevelMessage();
        return level != null && level.levelType == 4 ? (int)DynamicData.RunDistance : GameUI.TargetPoint;
    }

    /// <summary>
    /// 死后放弃复活（时间到）：成绩已得星的关卡按星数过关，否则结算失败
    /// </summary>
    public void LevelOver()
    {
        if (GameDataManager.getVali(G_DataType.WorkingLevelId) == 0 && ModelLevelManager.instance.getModelLevelMessage().getResultStarNum(GetResultPoint()) > 0)
        {
            LevelSuccess();
            return;
        }
        Master.GameState = GameState.Die;
        if (PlayerControl.Instance != null)
            PlayerControl.Instance.StopRun();
        LevelFailedUI.ResultNum = GetResultPoint();
        UIManager.instance.ShowPanel(UIPanelNames.LevelFailedUI, 0);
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
