/*
 * Drives a boss that travels along the track near the player through the 进入, 正常, 离开 and 删除 states,
 * each timed down by bossStateTimeCurr in Update. Init must be called after spawning: it takes the
 * player's objects, sets life, takes the player's track info and sets up movement, drops and
 * effects. In 正常 the boss holds bossData.playerDistance from the player and steps through the drop
 * tables in bossData.itemList, spawning obstacles, pickups, or a switch of its own bullet type,
 * which pauses the game for a countdown-driven camera sequence. Damage from SetHurt or OnBulletHit
 * passes through the bulletTypeAttackList rules and can move drops on to the next table.
 */
using Howin;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

public class BossControl : MovementBehaviour
{
    [Serializable]
    public class SwitchBulletSndVO
    {
        [HowinInspectorLabel("音效")]
        public string sndSwtch;
        [HowinInspectorLabel("属性")]
        public WeaponBulletType formType = WeaponBulletType.无属性;
    }

    #region field
    /// <summary>
    /// The stored life fields hold the public value plus lifeGap, and the bossLifeCurr and
    /// bossLifeTotal properties add or subtract it. For example, setting bossLifeCurr to 100 stores
    /// 102.64, and reading it returns 100 again.
    /// </summary>
    private const float lifeGap = 2.64f;
    /// <summary>
    /// /////////////单例
    /// </summary>
    public static BossControl instance;
    /// <summary>
    /// ///////武器控制器
    /// </summary>
    public WeaponControl weaponControl;
    [HowinInspectorHide]
    /// <summary>
    /// ////动画 控制器
    /// </summary>
    public BossAnimatorControl animControl;

    /// <summary>
    /// Init overwrites these values through SetData.
    /// </summary>
    [Header("调试Boss")]
    /// <summary>
    /// ////Boss数据
    /// </summary>
    public BossData bossData = new BossData();
    /// <summary>
    /// /////生命
    /// </summary>
    [HowinInspectorHide]
    public float _bossLifeCurr = 0f;
    /// <summary>
    /// /////总生命
    /// </summary>
    [HowinInspectorHide]
    public float _bossLifeTotal = 100f;
    /// <summary>
    /// /////测试的总生命
    /// </summary>
    [HowinInspectorLabel("测试Boss血量")]
    public float testBossLifeTotal = 300f;
    /// <summary>
    /// ////轨迹信息
    /// </summary>
    protected EnemyTrackInfo trackInfo = new EnemyTrackInfo();
    /// <summary>
    /// /////玩家坐标
    /// </summary>
    protected Transform playerTrans;
    /// <summary>
    /// 角色模型控制器
    /// </summary>
    private PlayerModelController playerModelCtrl;

    /// <summary>
    /// ////当前掉落 配置 索引
    /// </summary>
    private int dropInd = 0;
    /// <summary>
    /// ////当前掉落 组 索引
    /// </summary>
    private int dropItemInd = 0;
    /// <summary>
    /// /////当前掉落 时间 进度
    /// </summary>
    private float dropTimeCurr = 0f;

    /// <summary>
    /// GetDropAnimVO matches entries by obsType and obsId and falls back to entry 0. With an empty
    /// list no drop or attack animation happens.
    /// </summary>
    [Header("掉落属性配置")]
    public BossDropAnimStartVO[] animStartList = new BossDropAnimStartVO[0];

    #region 属性切换
    /// <summary>
    /// Moves the camera toward a target when the boss switches bullet type and moves it back later
    /// through the countdowns.
    /// </summary>
    [HowinInspectorBoxStart(true)]
    [HowinInspectorTag("属性切换")]
    [HowinInspectorLabel("属性切换之镜头")]
    /// <summary>
    /// ////属性切换后的镜头
    /// </summary>
    public MoveTargetVO selfBulletCameraVO = new MoveTargetVO();
    /// <summary>
    /// Extra countdowns that are restarted and ticked together with the built-in switch countdowns.
    /// </summary>
    [Header("属性切换之镜头自定义倒计时")]
    /// <summary>
    /// //自定义镜头动画
    /// </summary>
    public List<HowinCountdown> selfBulletCustomList = new List<HowinCountdown>();
    /// <summary>
    /// ////镜头倒计时
    /// </summary>
    private List<HowinCountdown> selfBulletList = new List<HowinCountdown>();
    /// <summary>
    /// /////属性切换后镜头动画 初始化
    /// </summary>
    private bool selfBulletCameraInit = false;
    /// <summary>
    /// All four times count from the moment of the switch, because every countdown is restarted
    /// together. With the defaults, the effect and material change at 1 s, the camera returns at 2
    /// s and the pause ends at 3 s.
    /// </summary>
    [HowinInspectorLabel("属性切换之特效改变时间")]
    public float selfBulletEffectTime = 1f;
    [HowinInspectorLabel("属性切换之材质球改变时间")]
    public float selfBulletMaterialEffectTime = 1f;
    [HowinInspectorLabel("属性切换之镜头返回时间")]
    public float selfBulletcameraBackTime = 2f;
    [HowinInspectorLabel("属性切换之镜头结束时间")]
    [HowinInspectorBoxEnd]
    public float selfBulletcameraEndTime = 3f;
    #endregion

    /// <summary>
    /// Searched by GetBulletAttack for an entry whose formType matches the incoming bullet and
    /// whose toType matches the boss's current bulletType.
    /// </summary>
    [Header("属性之强制攻击")]
    public BossBulletTypeAttack[] bulletTypeAttackList;
    /// <summary>
    /// //缓存设置的强制攻击
    /// </summary>
    private BossBulletTypeAttack bulletTypeAttackLast;
    /// <summary>
    /// ///当前是否有 设置的强制攻击
    /// </summary>
    private bool hasTypeLast = false;
    /// <summary>
    /// Only entries whose bulletType equals the boss's current type are active; all others are
    /// turned off.
    /// </summary>
    [Header("属性之对象变化")]
    public BossBulletEffectVO[] bulletEffectList;
    /// <summary>
    /// A matching entry swaps in its material, and nothing reverts entries that don't match.
    /// </summary>
    [Header("属性之材质球变化")]
    public BossMaterialEffectVO[] materialEffectList;

    /// <summary>
    /// ////Boss状态
    /// </summary>
    private BossState bossState = BossState.进入;

    /// <summary>
    /// Outside test runs, SetBossTimeTotal replaces bossGameTime when the boss enters 正常.
    /// </summary>
    [HowinInspectorLabel("进入时间")]
    [HowinInspectorBoxStart(true)]
    [HowinInspectorTag("状态时间")]
    /// <summary>
    /// ////进入时长
    /// </summary>
    public float bossStartTime = 2f;
    [HowinInspectorLabel("游戏时间")]
    /// <summary>
    /// ////游戏时长
    /// </summary>
    public float bossGameTime = 20f;
    [HowinInspectorLabel("死亡时间")]
    /// <summary>
    /// ////离开时长
    /// </summary>
    public float bossEndTime = 2f;
    [HowinInspectorLabel("删除时间")]
    /// <summary>
    /// ////删除时长
    /// </summary>
    public float bossNoneTime = 2f;
    /// <summary>
    /// Subtracted from the remaining level time together with the end and delete times.
    /// </summary>
    [HowinInspectorLabel("Boss战修正时间")]
    [HowinInspectorBoxEnd]
    public float bossTimeGapTime = 2f;
    /// <summary>
    /// ////状态时间
    /// </summary>
    private float bossStateTimeCurr = 2f;
    /// <summary>
    /// ////是否 开始BOSS战
    /// </summary>
    private bool isMovie = false;
    /// <summary>
    /// ////是否是 玩家攻击
    /// </summary>
    private bool isPlayerAttack = false;
    /// <summary>
    /// ////掉落子弹属性 变化 自己的武器
    /// </summary>
    private WeaponBulletType bulletType = WeaponBulletType.无属性;

    /// <summary>
    /// Copied to weaponControl.bulletYRot during Init.
    /// </summary>
    [HowinInspectorBoxStart(true)]
    [HowinInspectorTag("子弹")]
    [HowinInspectorLabel("子弹偏移Y")]
    [HowinInspectorBoxEnd]
    /// <summary>
    /// ////子弹 偏移角度
    /// </summary>
    public float bulletYRot = 0f;

    /// <summary>
    /// These names are passed to DLLMgr.PlaySound on each state change.
    /// </summary>
    [HowinInspectorTag("音效")]
    [HowinInspectorLabel("进入")]
    [HowinInspectorBoxStart(true)]
    /// <summary>
    /// ////进入音效
    /// </summary>
    public string sndIn = "BOSS进入";
    [HowinInspectorLabel("正常行驶")]
    /// <summary>
    /// ////正常行驶音效
    /// </summary>
    public string sndNormal = "BOSS正常行驶";
    [HowinInspectorLabel("离开")]
    /// <summary>
    /// ////离开音效
    /// </summary>
    public string sndOut = "BOSS离开";
    [HowinInspectorLabel("死亡")]
    [HowinInspectorBoxEnd]
    /// <summary>
    /// ////死亡音效
    /// </summary>
    public string sndDie = "BOSS死亡";

    /// <summary>
    /// On a type switch, the first entry whose formType matches the new type is played.
    /// </summary>
    [Header("切换属性")]
    public SwitchBulletSndVO[] sndSwitch;

    /// <summary>
    /// ///是否绘制血条UI
    /// </summary>
    [HowinInspectorLabel("绘制血量临时界面")]
    [HowinInspectorTag("血量临时界面")]
    [HowinInspectorBoxStart(true)]
    public bool isDrawLifeGUI = false;
    /// <summary>
    /// /////绘制血量 临时界面 坐标
    /// </summary>
    [HowinInspectorBoxEnd]
    [HowinInspectorLabel("血量临时界面坐标")]
    public Rect drawLifeRect = new Rect(10, 10, 200, 20);

    /// <summary>
    /// Its world position is sent to the UI blood bar every frame while isMovie is true.
    /// </summary>
    [HowinInspectorBoxEnd]
    [HowinInspectorBoxStart(true)]
    [HowinInspectorTag("UI血条")]
    [HowinInspectorLabel("Boss血条位置")]
    /// <summary>
    /// /////Boss血条位置
    /// </summary>
    public Transform bossLifeTrans;
    #endregion

    private void Awake()
    {
        // The latest boss to wake becomes the static instance that other scripts read.
        instance = this;
    }

    #region value
    /// <summary>
    /// ///公开当前血量
    /// </summary>
    public float bossLifeCurr
    {
        get
        {
            return _bossLifeCurr - lifeGap;
        }
        set
        {
            _bossLifeCurr = value + lifeGap;
        }
    }
    /// <summary>
    /// ///公开当前总量
    /// </summary>
    public float bossLifeTotal
    {
        get
        {
            return _bossLifeTotal - lifeGap;
        }
        set
        {
            _bossLifeTotal = value + lifeGap;
        }
    }
    #endregion

    #region func public
    /// <summary>
    /// Returns the boss's own track info; BossBulletObstacleBox reads curGround from it.
    /// </summary>
    public EnemyTrackInfo GetTrackInfo()
    {
        return trackInfo;
    }

    /// <summary>
    /// ///初始化
    /// </summary>
    /// <param name="bossDataVal"></param>
    public void Init(BossData bossDataVal)
    {
        // Steps run in order: player references first, because the later setup steps read them.
        isMovie = false;//关闭BOSS战
        playerModelCtrl = PlayerControl.Instance.characterModelCtrl;
        playerTrans = PlayerControl.Instance.trans;
        // The serialized weaponControl is replaced by the player's weapon control.
        weaponControl = PlayerControl.Instance.weaponControl;
        animControl = GetComponent<BossAnimatorControl>();
        animControl.SetMovieState(BossState.进入);
		animControl.SetPlayerInd (PlayerControl.Instance.shipsContrl.playerId);
        SetBossState(BossState.进入);
        bossStateTimeCurr = bossStartTime;

        DLLMgr.PlaySound(sndIn);

        bossData.SetData(bossDataVal);//Boss数据
        // Partner battles take both total and starting life from the interface. Otherwise a test
        // run uses testBossLifeTotal, other runs use the level's BossHealth, and the boss starts
        // at full life.
        if (LevelModelManager.Instance.gameModel == GameModel.PartnerBattle && BRAREDORInterface.instance != null)
        {
            ///////////////////////////伙伴战
            bossLifeTotal = BRAREDORInterface.instance.SavePartner_getMaxBossLife();
            bossLifeCurr = BRAREDORInterface.instance.SavePartner_getInitBossLife();
        }
        else
        {
            if (GameControl.instance.isRunFromGame)
            {
                bossLifeTotal = testBossLifeTotal;
            }
            else
            {
                bossLifeTotal = ModelLevelManager.instance.getModelLevelMessage().BossHealth;
            }
            bossLifeCurr = bossLifeTotal;
        }
        
        // Starts from the player's track info, so the InitMove that follows places the boss
        // playerDistance ahead of the player on the same track.
        trackInfo.Clone(GetPlayerTrackInfo());//轨迹信息
        InitMove();//初始化 运动信息
        InitDrop();//初始化 掉落
        InitBulletYRot();//初始化子弹 偏移角度
        SetBulletEffect();//设置子弹特效
        SetMaterialEffect();//设置材质球 特效

        weaponControl.Init();
        // OnEndMovie sets this boss-road flag back to false.
        playerModelCtrl.SetBossRoad(true);
		if (PlayerControl.Instance.shipsContrl.driverModelCtrl != null) {
			PlayerControl.Instance.shipsContrl.driverModelCtrl.SetBossRoad (true);
		}
    }

    #endregion

    #region update
    private void Update()
    {
        // Only the state machine depends on IsGameRun. The type-switch countdowns, which end by
        // calling Master.RestPause, tick every frame whatever IsGameRun returns.
        if (Master.IsGameRun())
        {
            UpdateBossState();
        }
        SelfBulletCameraUpdate();//属性切换 镜头动画更新
        UpdateBossLifeUI();
    }

    /// <summary>
    /// ///更新状态
    /// </summary>
    private void UpdateBossState()
    {
        // States advance 进入 → 正常 → 离开 → 删除, and the last one destroys the object.
        switch (bossState)
        {
            case BossState.进入:
                bossStateTimeCurr -= Time.deltaTime;
                if (bossStateTimeCurr <= 0)
                {
                    // When entry time runs out, the boss switches to 正常, sets the game time and
                    // starts the fight, which enables boss bullets. It still moves in this frame.
                    SetBossState(BossState.正常);

                    DLLMgr.PlaySound(sndNormal);

                    SetBossTimeTotal();

                    bossStateTimeCurr = bossGameTime;

                    OnStartMovie();
                }
                OnUpdateMove();
                break;
            case BossState.正常:
                bossStateTimeCurr -= Time.deltaTime;
                // The boss leaves 正常 when time runs out or life reaches 0, but never while
                // GetPlayerAttack is true. In that case the else branch keeps moving and dropping
                // even at 0 life.
                if ((bossStateTimeCurr <= 0 || bossLifeCurr <= 0) && !GetPlayerAttack())
                {
                    SetBossState(BossState.离开);
                    bossStateTimeCurr = bossEndTime;
                    weaponControl.SetHasBullet(false);
                    // The same test on life picks the death or leave animation and sound.
                    animControl.SetMovieState(bossLifeCurr<=0?BossState.死亡:BossState.离开);
                    DLLMgr.PlaySound(bossLifeCurr <= 0 ? sndDie : sndOut);
                    // A defeat is counted in GameDataManager; only levels with levelType 6 also
                    // refresh the target point display.
                    if (bossLifeCurr <= 0 && LevelModelManager.Instance != null)
                    {
                        GameDataManager.addVal(G_DataType.Game_Boss,1);
                        // 击败Boss关（levelType 6）的目标点数是击败的Boss数
                        if (GameUI.instance != null && ModelLevelManager.instance.getModelLevelMessage().levelType == 6)
                            GameUI.instance.RefreshTargetPoint(GameDataManager.getVali(G_DataType.Game_Boss));
                    }
                }
                else
                {
                    OnUpdateMove();//更新移动
                    ChekNextDropItem();//检测掉落
                }
                break;
            case BossState.离开:
                bossStateTimeCurr -= Time.deltaTime;
                if (bossStateTimeCurr <= 0)
                {
                    // OnEndMovie runs on the move into 删除, which gives bossNoneTime before the
                    // object is destroyed.
                    SetBossState(BossState.删除);
                    bossStateTimeCurr = bossNoneTime;

                    OnEndMovie();
                }
                break;
            case BossState.删除:
                bossStateTimeCurr -= Time.deltaTime;
                if (bossStateTimeCurr <= 0)
                {
                    Destroy(this.gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// The blood bar position follows the boss while the fight is on; the life and time panel
    /// updates only in 正常.
    /// </summary>
    private void UpdateBossLifeUI()
    {
        if (isMovie)
        {
            if (BRAREDORInterface.instance && bossLifeTrans)
            {
                BRAREDORInterface.instance.GameUI_RefreshBossBloodUI(bossLifeTrans.position);
            }
        }

        if (bossState == BossState.正常)
        {
            if (BRAREDORInterface.instance)
            {
				// The panel is not refreshed while the player's attack on the boss is running.
				// Here -1 is passed as the boss index, whereas OnStartMovie passes bossId - 1.
				if (!PlayerAttackBossControl.instance.IsAttack()) {
					BRAREDORInterface.instance.GameUI_RefreshBossState(bossLifeCurr, GetLevelTime(), -1);
				}
            }
        }
    }

    /// <summary>
    /// ///初始化 运动
    /// </summary>
    private void InitMove()
    {
        // Moves forward by the full playerDistance from the player's position.
        Move(bossData.playerDistance);
    }

    /// <summary>
    /// ///持续更新 运动
    /// </summary>
    private void OnUpdateMove()
    {
        // dis is the desired gap minus the straight-line gap. For example, with playerDistance 30
        // and an actual gap of 25, dis is 5 and the boss moves forward 5; with a gap of 32, dis is
        // -2 and it moves back 2.
        float dis = bossData.playerDistance - Vector3.Distance(playerTrans.position, transform.position);
        Move(dis);
    }

    /// <summary>
    /// 移动
    /// </summary>
    private void Move(float dis)
    {
        // After stepping along the track, the position is rebuilt as start plus moveDir times
        // deltaDistance, and the rotation is blended along the track.
        if (dis > 0)
            MoveForward(trackInfo, dis);
        else
            MoveBack(trackInfo, -dis);
        transform.rotation = GetQuaternionLerp(trackInfo);
        transform.position = trackInfo.start + trackInfo.moveDir * trackInfo.trackPoint.deltaDistance;
	}

    /// <summary>
    /// ///初始化 掉落
    /// </summary>
    private void InitDrop()
    {
        dropInd = 0;
        dropItemInd = 0;
        dropTimeCurr = 0;
        // CheckDropVO(0) also loads item 0's time into dropTimeCurr, so the first drop waits that
        // long.
        CheckDropVO(0);
    }

    /// <summary>
    /// ///检测 掉落状态
    /// </summary>
    private void CheckNextDrop()
    {
        // Tables are expected in falling lifeMin order, and the boss stays on a table while life
        // is at or above its lifeMin. The index advances by one table per call: with lifeMin
        // values 200, 100 and 0, a hit from 250 down to 90 moves only to table 1, and the next hit
        // moves on to table 2.
        if (bossLifeCurr >= bossData.itemList[dropInd].lifeMin)
        {

        }
        else
        {
            dropInd++;
            CheckDropVO(dropInd);
        }
    }

    /// <summary>
    /// ///检测 下一个掉落 组
    /// </summary>
    private void CheckDropVO(int val)
    {
        int tempVal = val;
        // An index past the end is clamped to the last table, so once the boss reaches it, it
        // stays on that table.
        if (!(val < bossData.itemList.Length))
        {
            tempVal = bossData.itemList.Length - 1;
        }
        dropInd = tempVal;
        // Every table change restarts at item 0 with that item's timer.
        CheckDropItemVO(0);
    }

    /// <summary>
    /// ///检测 下一个掉落元素
    /// </summary>
    private void ChekNextDropItem()
    {
        // Counts down the current item's delay; the item fires in the first frame the timer is at
        // or below 0.
        dropTimeCurr -= Time.deltaTime;
        if (dropTimeCurr > 0) return;

        BossDataDropItemVO itemVO = bossData.itemList[dropInd].itemList[dropItemInd];
        // hideRandom is the percent chance to skip this item. Range(0,100) returns 0 to 99, so
        // with hideRandom 30 the values 0 to 69 pass, a 70% drop chance.
        if (UnityEngine.Random.Range(0, 100) < (100 - itemVO.hideRandom))
        {
            // Because of the entry-0 fallback, this is null only when animStartList is empty.
            BossDropAnimStartVO animStartVO = GetDropAnimVO(itemVO.obsType, itemVO.obsId);
            if (animStartVO != null)
            {
                animControl.SetAttack(animStartVO.animInd);
                switch (itemVO.obsType)
                {
                    case BossDataDropItemObsType.障碍:
                        DropItem(itemVO, SpawnType.障碍物, animStartVO);
                        break;
                    case BossDataDropItemObsType.收集:
                        DropItem(itemVO, SpawnType.收集物, animStartVO);
                        break;
                    case BossDataDropItemObsType.属性:
                        // For 属性 items, obsId is read as a WeaponBulletType value.
                        DropSelfBulletType((WeaponBulletType)itemVO.obsId);
                        break;
                    // Returning here skips CheckDropItemVO, so the timer stays at or below 0 and
                    // the same item fires again next frame.
                    default:
                        return;
                }
                //播放音效
                if (animStartVO.isSnd)
                {
                    // sndRandom is the percent chance that the drop sound plays.
                    if (UnityEngine.Random.Range(0, 100) < animStartVO.sndRandom)
                    {
                        DLLMgr.PlaySound(animStartVO.sndDrop);
                    }
                }
            }
        }
        // The next item is queued whether this one dropped, was skipped by chance, or had no
        // animation entry.
        CheckDropItemVO(dropItemInd+1);
    }

    /// <summary>
    /// ///检测 下一个掉落 元素组 
    /// </summary>
    private void CheckDropItemVO(int val)
    {
        // Past the end of the table, play wraps to roundInd instead of 0. For example, with 5
        // items and roundInd 2, item 4 is followed by item 2, so items 0 and 1 play only once each
        // time the boss enters the table.
        BossDataDropVO dropVO = bossData.itemList[dropInd];

        int tempVal = val;
        if (!(val < dropVO.itemList.Length))
        {
            tempVal = dropVO.roundInd;
        }
        dropItemInd = tempVal;
        // Each item's time is the delay before that item fires.
        dropTimeCurr = dropVO.itemList[tempVal].time;
    }

    /// <summary>
    /// ///属性切换 从boss中掉落
    /// </summary>
    /// <param name="bulletTypeVal"></param>
    private void DropSelfBulletType(WeaponBulletType bulletTypeVal)
    {
        // Dropping the type the boss already has does nothing, so only a real change starts the
        // sequence.
        if (bulletType != bulletTypeVal)
        {
            bulletType = bulletTypeVal;//属性类型

            // The countdowns are built once, with the time values from the first switch; later
            // switches only restart them.
            if (!selfBulletCameraInit)
            {
                selfBulletCameraInit = true;
                selfBulletList.Add(new HowinCountdown(selfBulletEffectTime,new UnityAction[] { SetBulletEffect }));
                selfBulletList.Add(new HowinCountdown(selfBulletMaterialEffectTime, new UnityAction[] { SetMaterialEffect }));
                selfBulletList.Add(new HowinCountdown(selfBulletcameraBackTime, new UnityAction[] { SelfBulletCameraBackComplete }));
                selfBulletList.Add(new HowinCountdown(selfBulletcameraEndTime, new UnityAction[] { SelfBulletCameraEndComplete }));
            }

            // The game stays paused and camera following stays off until
            // SelfBulletCameraEndComplete runs at selfBulletcameraEndTime.
            Master.SetPause(PauseState.Boss变身);//暂停游戏
            CameraFollow.Instance.SetEnable(false);//关闭相机
            selfBulletCameraVO.Move(CameraFollow.Instance.transform);//镜头靠近 目标
            SetSndSwitch();//设置属性 音效

			// Every countdown is restarted at each switch, so a switch during a running sequence
			// starts it over.
			int i = 0;
			for (i = 0; i < selfBulletList.Count; i++) {
			    selfBulletList [i].RestTime ();
			}
			for (i = 0; i < selfBulletCustomList.Count; i++) {
				selfBulletCustomList [i].RestTime ();
			}
        }
    }

    /// <summary>
    /// ///属性切换镜头 动画 更新
    /// </summary>
    private void SelfBulletCameraUpdate()
    {
        // Nothing ticks before the first switch has built the countdown list.
        if (!selfBulletCameraInit) return;

        float deltaTime = Time.deltaTime;
        int i = 0;
        for(i = 0;i< selfBulletList.Count; i++)
        {
            selfBulletList[i].Update(deltaTime);
        }
        for(i = 0;i< selfBulletCustomList.Count; i++)
        {
            selfBulletCustomList[i].Update(deltaTime);
        }
    }

    /// <summary>
    /// ///属性切换镜头动画 靠近回调
    /// </summary>
    private void SelfBulletCameraBackComplete()
    {
        selfBulletCameraVO.Back(CameraFollow.Instance.transform);//镜头回到 之前状态
    }

    /// <summary>
    /// ///属性切换 镜头动画结束 回调
    /// </summary>
    private void SelfBulletCameraEndComplete()
    {
        CameraFollow.Instance.SetEnable(true);//打开 相机
        Master.RestPause();//取消暂停
    }

    /// <summary>
    /// 掉落 元素
    /// </summary>
    private void DropItem(BossDataDropItemVO itemVO, SpawnType spawnType, BossDropAnimStartVO animStartVO)
    {
        // Returns early when the pool has no object with obsId.
        GameObject obsObj = SpawnManager.Instance.GetSpawnObject(spawnType, itemVO.obsId);
        if (obsObj == null)
        {
            HowinLog.Log("Boss 找不到物品",itemVO.obsId);
            return;
        }

        if (animStartList == null || animStartList.Length == 0)
        {
            HowinLog.Log("Boss掉落找不到位置配置", itemVO.obsType, itemVO.obsId);
            return;
        }

        //动画播放
        obsObj.transform.parent = null;
        // The object starts at the animation's start point, rotated relative to the boss.
        obsObj.transform.position = animStartVO.startPoint.position;
        obsObj.transform.rotation = this.transform.rotation * animStartVO.startPoint.localRotation;
        obsObj.transform.localScale = animStartVO.startPoint.localScale;
        obsObj.SetActive(true);

        Vector3 trans1Site = this.transform.position;
        // The target is the boss position shifted across the track by road times roadWidth,
        // perpendicular to moveDir. For example, road 1 with roadWidth 4 lands it 4 units to the
        // boss's right; endPointGap is then added in the boss's rotation.
        trans1Site += Quaternion.FromToRotation(Vector3.forward, trackInfo.moveDir) * Vector3.right * itemVO.road * trackInfo.curGround.roadWidth;
        trans1Site += (transform.rotation * animStartVO.endPointGap);

        Vector3[] pathShip = new Vector3[2];
        pathShip[0] = animStartVO.centerPoint.position;
        pathShip[1] = trans1Site;
        // DOTween moves it along a CatmullRom curve through centerPoint to the target over
        // dropTime, eased by moveEase.
        obsObj.transform.DOPath(pathShip, animStartVO.dropTime, PathType.CatmullRom, PathMode.Full3D).SetEase(animStartVO.moveEase);

        // The object is registered with the ground at once, while it is still flying along the
        // path.
        var obs = trackInfo.curGround.GetComponent<Obstacles>();
        switch (itemVO.obsType)
        {
            case BossDataDropItemObsType.障碍:
                {
                    ObstacleComponent newObsCom = obsObj.GetComponent<ObstacleComponent>();
                    obs.AddObstacles(newObsCom);
                    newObsCom.Init();
                    // Only items flagged obsDrop pass their life, second-drop id and the boss's
                    // current type to a BossBulletObstacleBox, if the obstacle has one.
                    if (itemVO.obsDrop)
                    {
                        var boxObj = newObsCom.GetComponentInChildren<BossBulletObstacleBox>();
                        if (boxObj != null)
                        {
                            boxObj.lifeCurr = itemVO.obsLife;
                            boxObj.obs2Id = itemVO.obs2Id;
                            boxObj.SetLifeUI(bulletType);
                        }
                    }
                    break;
                }
            case BossDataDropItemObsType.收集:
                {
                    obs.AddDropItem(obsObj.GetComponent<PickupSpawn>());
                    break;
                }
        }
    }

    /// <summary>
    /// ////获取掉落 动画配置
    /// </summary>
    private BossDropAnimStartVO GetDropAnimVO(BossDataDropItemObsType obsType,int dropItemId)
    {
        if (animStartList == null || animStartList.Length == 0) return null;
        for(int i = 0;i< animStartList.Length; i++)
        {
            if(animStartList[i].obsId == dropItemId && animStartList[i].obsType == obsType)
            {
                return animStartList[i];
            }
        }
        // The first entry is used when no entry matches.
        return animStartList[0];
    }

    /// <summary>
    /// ///////设置Boss 炮弹 特效
    /// </summary>
    private void SetBulletEffect()
    {
        if (bulletEffectList == null || bulletEffectList.Length == 0) return;
        for(int i = 0;i < bulletEffectList.Length; i++)
        {
            if(bulletEffectList[i].effectObj != null)
            {
                // Each effect object is active only when its bulletType equals the boss's current
                // type.
                bulletEffectList[i].effectObj.SetActive(bulletEffectList[i].bulletType == bulletType);
            }
        }
    }

    /// <summary>
    /// ///设置 材质球 特效
    /// </summary>
    private void SetMaterialEffect()
    {
        if (materialEffectList == null || materialEffectList.Length == 0) return;
        for(int i = 0;i < materialEffectList.Length; i++)
        {
            if(materialEffectList[i].bulletType == bulletType
                && materialEffectList[i].materialObj != null&& materialEffectList[i].rendererObj != null)
            {
                // sharedMaterial changes the material asset shared by every renderer that uses it.
                materialEffectList[i].rendererObj.sharedMaterial = materialEffectList[i].materialObj;
            }
        }
    }

    /// <summary>
    /// ////获取子弹攻击结果
    /// </summary>
    private int GetBulletAttack(WeaponBulletType bulletTypeVal, int hurtVal)
    {
        // Returns hurtVal unchanged when there are no rules or no rule matches the pair of
        // incoming bullet type and boss type.
        if (bulletTypeAttackList == null || bulletTypeAttackList.Length == 0) return hurtVal ;
        // A cached copy of the last matched rule saves the search while the same pair keeps
        // hitting.
        if (hasTypeLast && bulletTypeAttackLast.formType == bulletTypeVal && bulletTypeAttackLast.toType == bulletType)
        {
            return GetBulletHurt(bulletTypeAttackLast.type, hurtVal);
        }
        else
        {
            // The first matching rule wins; its values are copied into the one cached object,
            // which is reused.
            for(int i = 0;i< bulletTypeAttackList.Length; i++)
            {
                if(bulletTypeAttackList[i].formType == bulletTypeVal && bulletTypeAttackList[i].toType == bulletType)
                {
                    if (!hasTypeLast)
                    {
                        hasTypeLast = true;
                        bulletTypeAttackLast = new BossBulletTypeAttack();
                    }
                    bulletTypeAttackLast.formType = bulletTypeVal;
                    bulletTypeAttackLast.toType = bulletType;
                    bulletTypeAttackLast.fixedAttack = bulletTypeAttackList[i].fixedAttack;
                    bulletTypeAttackLast.type = bulletTypeAttackList[i].type;
                    return GetBulletHurt(bulletTypeAttackLast.type, hurtVal);
                }
            }
            return hurtVal;
        }
    }

    /// <summary>
    /// Reads fixedAttack from the cached rule, so it is only called after GetBulletAttack has
    /// filled that cache.
    /// </summary>
    private int GetBulletHurt(BossBulletTypeAttackType bType,int hurtVal)
    {
        switch (bType)
        {
            case BossBulletTypeAttackType.强制:
                // For example, 强制 with 2.3 gives 3, 增加 with 1.5 on 10 gives 12 (11.5 rounded up),
                // and 翻倍 with 1.5 on 10 gives 15.
                return Mathf.CeilToInt(bulletTypeAttackLast.fixedAttack);
            case BossBulletTypeAttackType.增加:
                return Mathf.CeilToInt(bulletTypeAttackLast.fixedAttack + hurtVal);
            case BossBulletTypeAttackType.翻倍:
                return Mathf.CeilToInt(bulletTypeAttackLast.fixedAttack * hurtVal);
            default:
				return hurtVal;
        }
    }

	/// <summary>
	/// While true, the boss cannot leave 正常, even at 0 life or when time runs out.
	/// </summary>
	public void SetPlayerAttack(bool val) {
		isPlayerAttack = val;
	}

	public bool GetPlayerAttack() {
		return isPlayerAttack;
	}

	#region boss血量

	/// <summary>
	/// /////设置 受到攻击
	/// </summary>
	/// <param name="hurtVal"></param>
	public void SetHurt(WeaponBulletType bulletTypeVal,int hurtVal)
	{
		hurtVal = GetBulletAttack (bulletTypeVal, hurtVal);
		// Life is floored at 0, and drop tables are only checked while the boss is still alive.
		bossLifeCurr = Mathf.Max(bossLifeCurr - hurtVal,0);
		if (bossLifeCurr > 0)
		{
			CheckNextDrop();
		}
	}

	/// <summary>
	/// ////被主角子弹打中（身上 BulletReceiver 的 hitEvent）：Boss战中扣血并显示伤害
	/// </summary>
	public void OnBulletHit(BulletInfo info)
	{
		// Hits are ignored outside 正常.
		if (bossState != BossState.正常)
			return;
		int hurtVal = Mathf.CeilToInt(info.damage);
		// Every hit counts as a 无属性 bullet. SetHurt changes only its own copy of hurtVal, so the
		// UI shows the damage before any rule is applied.
		SetHurt(WeaponBulletType.无属性, hurtVal);
		if (BRAREDORInterface.instance)
		{
			BRAREDORInterface.instance.GameUI_ShowDamageToBoss(hurtVal);
		}
	}

    /// <summary>
    /// ///设置 时长
    /// </summary>
    private void SetBossTimeTotal()
    {
		if (!GameControl.instance.isRunFromGame) {
			// The fight lasts the remaining level time minus the end, delete and gap times. For
			// example, 180 − 100 − 2 − 2 − 2 = 74 s. Test runs keep the serialized value.
			bossGameTime = LevelModelManager.Instance.TimeLimit - DynamicData.RunTime - bossEndTime - bossNoneTime - bossTimeGapTime;
		}
    }

	private float GetLevelTime()
    {
		// The same remaining time, clamped to 0, for the UI.
		return Mathf.Max (0,LevelModelManager.Instance.TimeLimit - DynamicData.RunTime - bossEndTime - bossNoneTime - bossTimeGapTime);
    }
	#endregion

	#region Boss状态
	/// <summary>
	/// ///设置 Boss状态
	/// </summary>
	/// <param name="stateVal"></param>
	private void SetBossState(BossState stateVal)
	{
		bossState = stateVal;
	}

	/// <summary>
	/// /////开始 BOSS战
	/// </summary>
	private void OnStartMovie()
	{
		isMovie = true;
		// Boss bullets are only enabled once the fight starts.
		weaponControl.SetHasBullet(true);
		if (BRAREDORInterface.instance)
		{
			// The boss index sent to the UI is bossId - 1.
			BRAREDORInterface.instance.GameUI_RefreshBossState(bossLifeCurr, GetLevelTime(), bossData.bossId - 1);
		}
	}
	/// <summary>
	/// ///解除 BOSS战
	/// </summary>
	private void OnEndMovie()
	{
		isMovie = false;
		// Undoes the boss-road setup from Init and returns the ground type to Normal.
		weaponControl.BossEnd();
		playerModelCtrl.SetBossRoad(false);

		if (PlayerControl.Instance.shipsContrl.driverModelCtrl != null)
		{
			PlayerControl.Instance.shipsContrl.driverModelCtrl.SetBossRoad(false);
		}
		GroundManager.instance.groundType = GroundType.Normal;

		if (BRAREDORInterface.instance)
		{
			// Reports a win when life is at or below 0.
			BRAREDORInterface.instance.GameUI_BossWarEnd(bossLifeCurr <= 0);
		}
	}
	#endregion

	/// <summary>
	/// /////初始化 子弹
	/// </summary>
	private void InitBulletYRot()
	{
		weaponControl.bulletYRot = bulletYRot;
	}

	/// <summary>
	/// ///设置属性 音效
	/// </summary>
	private void SetSndSwitch()
    {
        if (sndSwitch != null && sndSwitch.Length > 0)
        {
            for (int i = 0; i < sndSwitch.Length; i++)
            {
                // Compares against bulletType after DropSelfBulletType has set the new type.
                if (sndSwitch[i].formType == bulletType)
                {
                    DLLMgr.PlaySound(sndSwitch[i].sndSwtch);
                    break;
                }
            }
        }
    }
	#endregion

	private void OnGUI()
    {
        if (isDrawLifeGUI)
        {
            // Shows the public values, with lifeGap already subtracted.
            GUI.Label(drawLifeRect, "BossLife: " + bossLifeCurr + "/" + bossLifeTotal);
        }
    }
}
