using UnityEngine;

/// <summary>
/// 主角：沿跑道跑、按方向键或滑动换道，吃障碍扣血，血量为 0 时发死亡事件并走失败流程
/// </summary>
public class PlayerControl : CharacterControl
{
    public static PlayerControl Instance;

    [HowinInspectorLabel("反应时间")]
    public float respondTime = 0.5f;
    [HowinInspectorLabel("受伤后无敌时间")]
    public float hurtInvincibleTime = 1.5f;
    [HowinInspectorLabel("复活后无敌时间")]
    public float resurrectInvincibleTime = 3f;
    [HowinInspectorLabel("最大生命")]
    public int maxLife = 3;

    public ShipsControl shipsContrl;
    public WeaponControl weaponControl;
    public Transform sendShotTrans;
    public string bounceSound = "bounce";
    public GameObject pifeng;

    public bool isDirKey = true;
    public bool canUseFlyEquipment = true;

    [HideInInspector]
    public AttackEnemyStopBase defendEnemyStop;
    [HideInInspector]
    public SplineRun splineRun;

    private bool isPlayerStop = false;
    private float playerStopTime = 0f;
    private float speedBeforeStop = 0f;
    private Quaternion stopRotation;
    private System.Action playerStopEndAction;
    private Ground lastGround;

    public SkillControl skillControl
    {
        get { return character.skillCtrl; }
    }

    public bool IsPlayerStop
    {
        get { return isPlayerStop; }
    }

    protected override void Awake()
    {
        Instance = this;
        base.Awake();
        splineRun = GetComponent<SplineRun>();
        if (splineRun == null)
            splineRun = gameObject.AddComponent<SplineRun>();
        if (shipsContrl == null)
            shipsContrl = GetComponentInChildren<ShipsControl>();
        if (weaponControl == null)
            weaponControl = GetComponentInChildren<WeaponControl>();
        if (weaponControl == null)
            weaponControl = gameObject.AddComponent<WeaponControl>();
        if (sendShotTrans == null)
            sendShotTrans = transform;
        character.healthy.onLifeChange = OnLifeChange;
        character.healthy.onDie = OnDie;
        GameEventDispatcher.addListener(CharacterGetObstacleEvent.Name, OnGetObstacle);
    }

    protected override void Start()
    {
        base.Start();
        splineRun.Init();
        // LoadingUI 进关前写下角色血量；LifeNum 是上一局剩下的
        int life = GameDataManager.getVali(G_DataType.CurrentRoleHP);
        character.healthy.Init(life > 0 ? life : maxLife);
        GameDataManager.setVal(G_DataType.Health_Max, character.healthy.MaxLife);
        GameDataManager.setVal(G_DataType.Health, character.healthy.Life);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        GameEventDispatcher.removeListener(CharacterGetObstacleEvent.Name, OnGetObstacle);
        if (Instance == this)
            Instance = null;
    }

    public override bool IsPlayer()
    {
        return true;
    }

    protected override void Update()
    {
        if (Master.GameState != GameState.Running)
            return;
        if (isDirKey)
            ReadDirKey();
        if (isPlayerStop)
        {
            UpdatePlayerStop();
            return;
        }
        Vector3 pos = trans.position;
        // 换到下一块地形的这一帧，轨道序号不可比，按位移算距离
        Ground ground = GroundManager.instance != null ? GroundManager.instance.curGround : null;
        base.Update();
        if (isRun)
            DynamicData.AddRun(IsSplineRun() || ground != lastGround ? (trans.position - pos).magnitude : running.GetDeltaDistance(), Time.deltaTime);
        lastGround = ground;
    }

    void ReadDirKey()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow)) HandleControl(SwipeDir.Left);
        else if (Input.GetKeyDown(KeyCode.RightArrow)) HandleControl(SwipeDir.Right);
        else if (Input.GetKeyDown(KeyCode.UpArrow)) HandleControl(SwipeDir.Up);
        else if (Input.GetKeyDown(KeyCode.DownArrow)) HandleControl(SwipeDir.Down);
    }

    public void StopRun()
    {
        isRun = false;
    }

    public void RestRun()
    {
        isRun = true;
    }

    public bool IsRun()
    {
        return isRun;
    }

    public bool IsSplineRun()
    {
        return characterState != null && characterState == splineRun;
    }

    /// <summary>
    /// 飞行中沿给定的样条飞，飞完回到跑道
    /// </summary>
    public void SetFlySplineController(SplineController controller)
    {
        splineRun.SetSpline(controller);
        characterState = splineRun;
    }

    public void EndSplineRun()
    {
        running.Reset();
        characterState = running;
    }

    /// <summary>
    /// 直接换到 targetTrack 道，speed 为每秒横移的距离
    /// </summary>
    public void MoveToTargetTrack(int targetTrack, int shiftSpeed)
    {
        character.trackId = Mathf.Clamp(targetTrack, Character.MIN_TRACK, Character.MAX_TRACK);
        running.shiftSpeed = shiftSpeed;
    }

    public void HidePifeng()
    {
        if (pifeng != null)
            pifeng.SetActive(false);
    }

    /// <summary>
    /// 原地停下并转向 yRot 度；duration 秒后自动恢复并执行结束动作（duration 不大于 0 时一直停到 ResetPlayerStop）
    /// </summary>
    public void PlayerStop(float yRot, float duration)
    {
        if (!isPlayerStop)
            speedBeforeStop = currentSpeed;
        isPlayerStop = true;
        playerStopTime = duration;
        currentSpeed = 0f;
        speed = 0f;
        stopRotation = Quaternion.LookRotation(GetMoveDirect()) * Quaternion.Euler(0, yRot, 0);
    }

    public void SetPlayerStopEndAction(System.Action action)
    {
        playerStopEndAction = action;
    }

    void UpdatePlayerStop()
    {
        trans.rotation = Quaternion.Lerp(trans.rotation, stopRotation, Time.deltaTime * 10);
        if (playerStopTime <= 0)
            return;
        playerStopTime -= Time.deltaTime;
        if (playerStopTime <= 0)
        {
            System.Action action = playerStopEndAction;
            ResetPlayerStop();
            if (action != null)
                action();
        }
    }

    public void ResetPlayerStop()
    {
        if (isPlayerStop)
            currentSpeed = speedBeforeStop;
        isPlayerStop = false;
        playerStopTime = 0;
        playerStopEndAction = null;
    }

    void OnGetObstacle(object sender, GameEvent evt)
    {
        CharacterGetObstacleEvent obsEvt = evt as CharacterGetObstacleEvent;
        if (obsEvt.player != this)
            return;
        Hurt(1);
    }

    /// <summary>
    /// 受到 damage 点伤害；飞行、无敌或不在游戏中时不扣血。扣血后短暂无敌
    /// </summary>
    public bool Hurt(int damage)
    {
        if (Master.GameState != GameState.Running || character.isFly)
            return false;
        if (!character.healthy.Hurt(damage))
            return false;
        if (!character.healthy.IsDead)
        {
            character.healthy.SetInvincible(hurtInvincibleTime, false);
            SendAnimatorEvent(AnimatorEventType.Hurt);
        }
        return true;
    }

    void OnLifeChange(int life)
    {
        GameDataManager.setVal(G_DataType.Health, life);
        GameDataManager.setVal(G_DataType.LifeNum, life);
        if (BRAREDORInterface.instance != null)
            BRAREDORInterface.instance.OnPlayerHurt(life);
    }

    void OnDie()
    {
        Master.GameState = GameState.Die;
        StopRun();
        if (isPlayerStop)
        {
            System.Action action = playerStopEndAction;
            ResetPlayerStop();
            if (action != null)
                action();
        }
        SendAnimatorEvent(AnimatorEventType.Dead);
        GameEventDispatcher.dispatcherEvent(this, new CharacterDieEvent());
        if (GameControl.instance != null)
            GameControl.instance.LevelFailed();
    }

    /// <summary>
    /// 复活：回满血，短暂无敌，继续跑
    /// </summary>
    public void Resurrection()
    {
        character.healthy.Recover(character.healthy.MaxLife);
        character.healthy.SetInvincible(resurrectInvincibleTime, false);
        Master.GameState = GameState.Running;
        RestRun();
        SendAnimatorEvent(AnimatorEventType.Resurrection);
        GameEventDispatcher.dispatcherEvent(this, new CharacterResurrectionEvent());
    }
}
