/*
 * Stops the player at a defensive point and runs the stop-and-shoot phase there. OnHit turns on
 * the stop wall and registers this object with PlayerControl. It also collects and sorts the
 * enemies, obstacles, cameras, stand entries and shake triggers found under the parent. Update
 * then waits until the player slows below 0.2, enables firing, drops the wall and slides the
 * player onto the wall's position. EndStop, DisableHit or PlayerControl's stop-end callback all
 * finish through Clear. EnemyDeadActiveVO is a separate countdown that sets a GameObject's active
 * state on Init and reports when the time has run out.
 */
using UnityEngine;
using System.Collections.Generic;
using Data;

/// <summary>
/// 玩家停止式防守
/// </summary>
public class AttackEnemyStopBase : MonoBehaviour
{
    /// <summary>
    /// cameraTag and cameraTagLength work as a pair. A camera recorder is kept only if its notes
    /// start with cameraTag and are longer than cameraTagLength, and GetCameraNum parses the text
    /// after the first cameraTagLength characters. If the two values disagree, the parse can read
    /// tag characters and fail.
    /// </summary>
    [HowinInspectorHide]
    public string cameraTag = "防守:";
    [HowinInspectorHide]
    public int cameraTagLength = 3;
    [HowinInspectorLabel("玩家停止墙壁")]
    public Collider stopCollider;    

    /// <summary>
    /// isHit gates all of Update. The two flags below are set together in OnHit and act as phases:
    /// first wait for the player to slow down, then slide the player onto the wall.
    /// </summary>
    private bool isHit = false;
    private bool isCheckPlayerSpeed = false;
    private bool isMoveToStop = false;

    /// <summary>
    /// Rebuilt by InitData on each hit. Clear empties three of these lists, but cameraList and
    /// standList keep their contents until the next InitData.
    /// </summary>
    protected List<EnemyControl> enemyCtrlList = new List<EnemyControl>();
    protected List<DefendEnemyObstacle> defendObstacleList = new List<DefendEnemyObstacle>();
    protected List<CameraParameterRecorder> cameraList = new List<CameraParameterRecorder>();
    protected List<StandAttackEnemyVO> standList = new List<StandAttackEnemyVO>();
    protected List<ShakeCameraTrigger> shakeCameraTriggerList = new List<ShakeCameraTrigger>();



    /// <summary>
    /// 被命中
    /// </summary>
    /// <date>2014/9/26</date>
    public virtual void OnHit()
    {
        isHit = true;
        isCheckPlayerSpeed = true;
        isMoveToStop = true;

        // The wall is on only while the player is still slowing down; CheckPlayerSpeed turns it
        // off again.
        if (stopCollider != null)
            stopCollider.enabled = true;
        PlayerControl.Instance.characterModelCtrl.aniControl.SetRunStopShot(false);

        // Clear is handed to PlayerControl, so ending the player stop from there also resets this
        // object.
        PlayerControl.Instance.SetPlayerStopEndAction(Clear);

        InitData(ref enemyCtrlList, ref defendObstacleList, ref cameraList, ref standList, ref shakeCameraTriggerList);

        PlayerControl.Instance.HidePifeng();

        PlayerControl.Instance.defendEnemyStop = this;

        BRAREDORInterface.instance.IsShowPetSkillButton(false);
    }


    /// <summary>
    /// Hook for subclasses; the base version only removes the enemy from EnemyManager.
    /// </summary>
    protected virtual void RemoveEnemyEvt(EnemyBase enemy)
    {
        EnemyManager.instance.RemoveEnemyList(enemy);
    }

    public void DisableHit()
    {
        isHit = false;
        Clear();
    }


    public virtual void EndStop(float delay = 0)
    {
        isHit = false;

        // A delay under 0.1 seconds resets the player at once. Otherwise ResetPlayerStop is called
        // later by its name through Invoke, so that method's name must match the string.
        if (delay < 0.1f)
            PlayerControl.Instance.ResetPlayerStop();
        else
        {
            Invoke("ResetPlayerStop", delay);
        }

        PlayerControl.Instance.defendEnemyStop = null;

        BRAREDORInterface.instance.IsShowPetSkillButton(true);

        Clear();
    }

    public void ResetPlayerStop()
    {
        PlayerControl.Instance.ResetPlayerStop();
    }

    public virtual void Clear()
    {
        isHit = false;
        // AttackBossStop instances skip this branch, so the player's run state and stop-shot flag
        // are left unchanged for them.
        if (this is AttackBossStop)
        {
        }
        else
        {
            PlayerControl.Instance.characterModelCtrl.aniControl.SetRunStateType(RunStateType.空);
            PlayerControl.Instance.characterModelCtrl.aniControl.SetRunStopShot(false);
        }

        // Firing is switched off on every clear and switched on again only in CheckPlayerSpeed,
        // once the player has stopped.
        PlayerControl.Instance.weaponControl.targetButtonFactory.canFire = false;

        EnemyManager.instance.ClearEnemyThrow();

        enemyCtrlList.Clear();
        defendObstacleList.Clear();
        shakeCameraTriggerList.Clear();
    }

    


    void Update()
    {
        if (Master.GameState != GameState.Running)
            return;

        if (!isHit)
            return;

        CheckPlayerSpeed();
        UpdatePlayerShotAnim();

        OnUpdate();
    }

    protected virtual void OnUpdate()
    {

    }

    private ShootInputManager playerShootInputManager;
    void UpdatePlayerShotAnim()
    {
        // The input manager is looked up on the first frame and cached for later frames.
        if (playerShootInputManager == null)
            playerShootInputManager = ZalviViaManager.getInputManager("PlayerInputManager");

        PlayerControl.Instance.characterModelCtrl.aniControl.SetRunStopShot(playerShootInputManager.isTryingShoot);
    }



    Transform temptr;
    void CheckPlayerSpeed()
    {
        if (isCheckPlayerSpeed)
        {
            
            // For example, a speed of 0.15 ends the waiting phase in that frame, while 0.3 keeps
            // waiting with the wall still enabled.
            if (PlayerControl.Instance.currentSpeed < 0.2f)
            {
                PlayerControl.Instance.characterModelCtrl.aniControl.SetRunStateType(RunStateType.停止并射击);
                isCheckPlayerSpeed = false;

                PlayerControl.Instance.weaponControl.targetButtonFactory.canFire = true;
                if (stopCollider != null)
                    stopCollider.enabled = false;

                
            }
        }
        else
        {
            if (isMoveToStop && stopCollider != null)
            {
                temptr = PlayerControl.Instance.trans;
                // At 4 units per second, a player 1 unit away reaches the wall in about 0.25
                // seconds. Once within 0.1, the slide stops for good.
                temptr.position = Vector3.MoveTowards(temptr.position, stopCollider.transform.position, 4 * Time.deltaTime);
                if (Vector3.Distance(temptr.position, stopCollider.transform.position) < 0.1f)
                {
                    
                    isMoveToStop = false;
                }
            }
        }
    }

    /// <summary>
    /// Reset on every enable, so a reused object starts unhit with empty lists.
    /// </summary>
    protected virtual void OnEnable()
    {
        isHit = false;

        enemyCtrlList.Clear();
        defendObstacleList.Clear();
        shakeCameraTriggerList.Clear();
    }

    

    /// <summary>
    /// 得到相关数据
    /// </summary>
    /// <date>2014/10/9</date>
    public void InitData(ref List<EnemyControl> enemyListVal, ref List<DefendEnemyObstacle> enemyObsListVal,
        ref List<CameraParameterRecorder> cameraListVal, ref List<StandAttackEnemyVO> standListVal,
        ref List<ShakeCameraTrigger> cameraShakeListVal)
    {
        // Without a parent nothing is collected, and the lists keep their previous contents.
        if (transform.parent == null)
            return;

        enemyListVal.Clear();

        enemyListVal.AddRange(transform.parent.GetComponentsInChildren<EnemyControl>());

        int i = 0;
        // RemoveAt(i--) steps back so the element that shifts into index i is checked too. For
        // example, after removing index 2 of 5, the new index 2 is examined next.
        for (i = 0; i < enemyListVal.Count; i++)
        {
            if (enemyListVal[i].crossType != EnemyControl.CrossType.防守)
                enemyListVal.RemoveAt(i--);
        }

        enemyListVal.Sort(ComparisonEnemy);


        enemyObsListVal.Clear();
        enemyObsListVal.AddRange(transform.parent.GetComponentsInChildren<DefendEnemyObstacle>());
        enemyObsListVal.Sort(ComparisonEnemyObs);



        cameraListVal.Clear();
        cameraListVal.AddRange(transform.parent.GetComponentsInChildren<CameraParameterRecorder>());
        
        for (i = 0; i < cameraListVal.Count; i++)
        {
            string tempstr = cameraListVal[i].notes;
            // Null, short or untagged notes are dropped, so ComparisonCamera only parses tagged
            // notes.
            if (tempstr == null || tempstr.Length <= cameraTagLength || !tempstr.StartsWith(cameraTag))
            {

                cameraListVal.RemoveAt(i--);
            }
        }


        cameraListVal.Sort(ComparisonCamera);


        

        standListVal.Clear();

        // Stand entries come from the ObstacleComponent on this same object. Entries with a
        // negative standID are dropped, and the rest are sorted by id, ascending.
        standListVal.AddRange(GetComponent<ObstacleComponent>().obstacleData.standAttackList);

        for (i = 0; i < standListVal.Count; i++)
        {
            if (standListVal[i].standID < 0)
            {

                standListVal.RemoveAt(i--);
            }
        }


        standListVal.Sort(ComparisonStand);



        cameraShakeListVal.Clear();
        cameraShakeListVal.AddRange(transform.parent.GetComponentsInChildren<ShakeCameraTrigger>());

        for (i = 0; i < cameraShakeListVal.Count; i++)
        {
            if (!cameraShakeListVal[i].useForDefend)
            {
                cameraShakeListVal.RemoveAt(i--);
            }
        }


        cameraShakeListVal.Sort(ComparisonShakeCameraTrigger);
    }

    /// <summary>
    /// These comparers return -1, 0 or 1 for an ascending order. List.Sort is unstable, so items
    /// with equal keys may end up in any order.
    /// </summary>
    public int ComparisonShakeCameraTrigger(ShakeCameraTrigger a, ShakeCameraTrigger b)
    {
        if (a.appearTime > b.appearTime)
            return 1;
        else if (a.appearTime == b.appearTime)
            return 0;
        else
            return -1;
    }

    public int ComparisonEnemy(EnemyControl a, EnemyControl b)
    {
        if (a.defendEnemyData.appearTime > b.defendEnemyData.appearTime)
            return 1;
        else if (a.defendEnemyData.appearTime == b.defendEnemyData.appearTime)
            return 0;
        else
            return -1;
    }

    public int ComparisonEnemyObs(DefendEnemyObstacle a, DefendEnemyObstacle b)
    {
        if (a.appearTime > b.appearTime)
            return 1;
        else if (a.appearTime == b.appearTime)
            return 0;
        else
            return -1;
    }


    public int ComparisonCamera(CameraParameterRecorder a, CameraParameterRecorder b)
    {
        int tempa =  GetCameraNum(a);
        int tempb = GetCameraNum(b);
        if (tempa > tempb)
            return 1;
        else if (tempa == tempb)
            return 0;
        else
            return -1;
    }

    public int ComparisonStand(StandAttackEnemyVO a, StandAttackEnemyVO b)
    {
        if (a.standID > b.standID)
            return 1;
        else if (a.standID == b.standID)
            return 0;
        else
            return -1;
    }



    private int GetCameraNum(CameraParameterRecorder objVal)
    {
        // For example, with cameraTagLength 3 and notes "abc12", this returns 12. A non-numeric
        // suffix throws FormatException inside the sort.
        return int.Parse(objVal.notes.Substring(cameraTagLength, objVal.notes.Length - cameraTagLength));
    }

    /// <summary>
    /// Empty hooks that subclasses override to act on the current enemies.
    /// </summary>
    public virtual void KillCurEnemys() { }
    public virtual void HurtCurEnemys(int damage) { }
}

[System.Serializable]
public class EnemyDeadActiveVO
{
    /// <summary>
    /// isInit tells a countdown that never started apart from one that has finished.
    /// </summary>
    private bool isInit = false;
    [HowinInspectorLabel("倒计时")]
    public float timeTotal;
    private float timeCurr = 0;

    [HowinInspectorLabel("游戏对象")]
    public GameObject target;

    [HowinInspectorLabel("是否激活")]
    public bool active;

    public void Init()
    {
        // Starts the countdown from timeTotal and applies active to target at once, so target must
        // be assigned before Init.
        timeCurr = timeTotal;
        target.SetActive(active);
        isInit = true;
    }

    public void Reset()
    {
        isInit = false;
        timeCurr = 0;
    }

    /// <summary>
    /// Returns true once timeCurr reaches zero and on every call after that, until Reset. For
    /// example, with timeTotal 1 and dt 0.4, timeCurr goes 0.6, 0.2, -0.2, giving true on the third
    /// call. With timeTotal 0, the first call returns true. Before Init, or after Reset, it returns
    /// false.
    /// </summary>
    public bool Update(float dt)
    {
        if (isInit)
        {
            if (timeCurr <= 0)
                return true;


            timeCurr -= dt;

            return timeCurr <= 0;
        }

        return false;
    }
}
