/*
 * Moves an enemy through a state machine in LateUpdate. It may follow a Bezier path, then falls
 * through totalHeight. After that it either slides across lanes toward shiftTarget and is pooled,
 * or it enters the player's track and runs, optionally holding a gap to the player for a while.
 * Init picks the first state and resets HP and the coin table. SetEnemyControlPos supplies the in
 * and out track cursors that movement reads, and SetStillState must come after Init. Each hit
 * drops coins; at zero HP the death animation plays, and the enemy is pooled once it stops.
 */
using UnityEngine;

public class TresureBoxEnemy : EnemyBase
{
    /// <summary>
    /// States read by LateUpdate; Type_None marks a disabled enemy and stops the gizmo.
    /// </summary>
    public enum EnemyMoveType
    {
        Type_None,
        Type_CurveMove,
        Type_Fall,
        Type_Enter,
        Type_Run,
        Type_Dead,
        Type_Line,
        Type_Escape,
    }

    private EnemyMoveType type;

    private BezierUtil curCurve;

    public GameObject boxFly;
    public GameObject boxRun;
    public GameObject umbrella;

    public float gravity;
    private float enterSpeed;
    private float runSpeed;

    public EnemyLostCoin[] lostCoin;
    private EnemyLostCoin curLostCoin;

    private float curTime;

    private Transform trans;

    private float startSpeed;

    private int trackId;

    public EnemyTrackInfo enemyTrackIn;
    public EnemyTrackInfo enemyTrackOut;

    private EnemyControl.EnemyDirType dirType;

    private float shiftTarget;//敌人进入玩家轨道的间隔
    private float disTarget;//进入玩家轨道的距离
    private float shift;//敌人进入玩家轨道的间隔
    private Vector3 initPos;
    private Vector3 prePos;

    private int curHP;

    /// <summary>
    /// shift minus shiftTarget: the sideways distance removed over the Line phase.
    /// </summary>
    private float totalShift;

    //制定的高度
    private float totalHeight;
    //指定的距离
    private float totalDistance;

    /// <summary>
    /// Still-state settings: the gap to hold from the player, the speed used to reach it, and how
    /// long to hold once it is reached.
    /// </summary>
    private float stillDis;
    private float stillTime;
    private float stillSpeed;

    /// <summary>
    /// Runtime still-state data: travel still left, whether to move back (true) or forward, and the
    /// elapsed hold time.
    /// </summary>
    private bool isStillState;
    private float stillMoveDis;
    private bool isStillFront;
    private float curStillTime;

    private EnemyControl.RemoveEnemyEvent removeEnemyEvt;
    private bool isSquare;

    private Animation boxFlyAni;
    private float curDistance;
    private float curHeight;

    /// <summary>
    /// When false, the enemy faces its lane target during Line and Enter instead of facing along
    /// the track.
    /// </summary>
    public bool lookPlayer = true;

    public float escapeSpeed = 30f;

    void Awake()
    {
        trans = transform;
        // Adds a BezierUtil when none is attached, so a curve path always has a curve to fill.
        curCurve = GetComponent<BezierUtil>();
        if(curCurve == null)
        {
            curCurve = gameObject.AddComponent<BezierUtil>();
        }

        boxFlyAni = boxFly.GetComponent<Animation>();
    }

    void OnDrawGizmosSelected()
    {
        if (gameObject.activeSelf && type != EnemyMoveType.Type_None)
        {
            // Draws the curve from the spawn point only while a movement state is set.
            curCurve.OnDrawGizmosSelectedInPlayingMode(initPos, Quaternion.LookRotation(transform.forward));
        }
    }

    public void Init(BezierData curveData, float enterSpeed, float runSpeed, int trackId, EnemyControl.EnemyDirType dirType, float shiftTarget, float disTarget, float shift, float height, float distance, int level, int HP, bool lookPlayer)
    {
        this.shiftTarget = shiftTarget;
        this.disTarget = disTarget;
        this.shift = shift;

        totalHeight = height;
        totalDistance = distance;
        this.lookPlayer = lookPlayer;

        totalShift = shift - shiftTarget;

        initPos = transform.position;
        prePos = initPos;
        if (curveData != null)
        {
            curveData.TransformBezierUtil(curCurve);

            // The curve data is written into this object's BezierUtil, and OnFinished switches the
            // enemy to falling when the path ends.
            curCurve.OnFinished(OnFinished);

            type = EnemyMoveType.Type_CurveMove;
            // Curve points are local to the enemy: they are rotated by its facing and offset from
            // the spawn position.
            transform.position = trans.rotation * curCurve.GetPointAtDistance(0) + initPos;

            boxFly.SetActive(true);
            boxRun.SetActive(false);

            umbrella.SetActive(true);
        }
        else
        {
            //普通敌人处于下落状态
            type = EnemyMoveType.Type_Fall;
            // Falls from rest; curHeight counts the drop toward totalHeight.
            startSpeed = 0;

            curHeight = 0;

            boxFly.SetActive(false);
            boxRun.SetActive(true);

            Animation ani = boxRun.GetComponentInChildren<Animation>();
            AnimationExpend.PlayAnimation(ani, ani.clip.name, true, false);

            umbrella.SetActive(false);
        }

        this.enterSpeed = enterSpeed;
        this.runSpeed = runSpeed;
        this.trackId = trackId;
        this.dirType = dirType;
        curTime = 0;

        // HP counts hits, and the enemy dies when it reaches exactly zero.
        curHP = HP;
        isFirstShoot = false;
        // A level with no matching entry leaves curLostCoin null, and hits then drop no coins.
        curLostCoin = InitEnemyLostCoin(level);

        // Cleared here, so SetStillState takes effect only when it is called after Init.
        isStillState = false;
    }

    public void SetStillState(float stillDis, float stillSpeed, float stillTime, bool isSquare, EnemyControl.RemoveEnemyEvent evt)
    {
        // These values are first used when the enemy goes from Enter into Run.
        isStillState = true;
        
        this.stillDis = stillDis;
        this.stillSpeed = stillSpeed;
        this.stillTime = stillTime;
        this.isSquare = isSquare;
        removeEnemyEvt = evt;
    }

    EnemyLostCoin InitEnemyLostCoin(int level)
    {
        for (int i = 0; i < lostCoin.Length; i++)
        {
            // The first entry whose level matches wins, and later duplicates are ignored.
            if (lostCoin[i].level == level)
            {
                return lostCoin[i];
            }
        }

        return null;
    }

    public void SetEnemyControlPos(TrackIndexAndOffset trackPointIn, TrackIndexAndOffset trackPointOut, Ground ground)
    {
        // Both cursors start on the first track node list of the given ground. CheckRecycle reads
        // enemyTrackIn without a null check, so this must run before the first LateUpdate.
        enemyTrackIn = new EnemyTrackInfo();
        enemyTrackIn.trackPoint.curIndex = trackPointIn.curIndex;
        enemyTrackIn.trackPoint.deltaDistance = trackPointIn.deltaDistance;
        enemyTrackIn.curGround = ground;
        enemyTrackIn.curGroundNodes = ground.trackNodes[0].nodes;

        enemyTrackOut = new EnemyTrackInfo();
        enemyTrackOut.trackPoint.curIndex = trackPointOut.curIndex;
        enemyTrackOut.trackPoint.deltaDistance = trackPointOut.deltaDistance;
        enemyTrackOut.curGround = ground;
        enemyTrackOut.curGroundNodes = ground.trackNodes[0].nodes; ;

        RefreshGroundNode(enemyTrackIn);
        RefreshGroundNode(enemyTrackOut);
    }

    void OnFinished(BezierUtil bezier)
    {
        // Same fall setup as the no-curve branch of Init, reached when the Bezier path ends.
        type = EnemyMoveType.Type_Fall;
        startSpeed = 0;

        curHeight = 0;

        boxFly.SetActive(false);
        boxRun.SetActive(true);

        Animation ani = boxRun.GetComponentInChildren<Animation>();
        AnimationExpend.PlayAnimation(ani, ani.clip.name, true, false);

        umbrella.SetActive(false);
    }

    void OnDisable()
    {
        type = EnemyMoveType.Type_None;
    }

    void LateUpdate()
    {
        //~不在玩家背后了，则回收掉。
        if (CheckRecycle())
        {
            // Checked before the game-state test, so dead or stranded enemies are recycled even
            // while the game is not running.
            Recycle();
            return;
        }

        if (Master.GameState != GameState.Running)
        {
            return;
        }

        if (type == EnemyMoveType.Type_CurveMove)
        {
            curTime += Time.deltaTime;
            // Elapsed seconds are passed as the curve distance.
            Vector3 pos = curCurve.GetPointAtDistance(curTime);

            // The anchor rides along the out track by the distance the player moved this frame.
            initPos += MoveForward(enemyTrackOut, PlayerControl.Instance.running.GetDeltaDistance());

            // prePos chases the anchor with a factor of deltaTime * 10, which smooths the
            // track-following steps.
            prePos = Vector3.Lerp(prePos, initPos, Time.deltaTime * 10);
            trans.forward = GetDirectionLerp(enemyTrackOut) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
            trans.position = trans.rotation * pos + prePos;
            // The in track advances by the same amount, so it stays level with the out track for
            // the later phases.
            MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
        }
        else if (type == EnemyMoveType.Type_Fall)
        {
            // Constant-acceleration drop: s = v*t + g*t²/2, followed by v += g*t.
            float stepHeight = startSpeed * Time.deltaTime + gravity * Mathf.Pow(Time.deltaTime, 2) / 2;
            startSpeed += gravity * Time.deltaTime;

            curHeight += stepHeight;
            // On the landing frame only the part up to totalHeight is applied: with totalHeight
            // 10, curHeight 9.5 and a step of 1, it moves 1 + 10 - 10.5 = 0.5. A zero shiftTarget
            // then enters the player's track, and any other value takes the Line path.
            if (curHeight >= totalHeight)
            {
                //修正高度
                trans.position += Vector3.down * (stepHeight + totalHeight - curHeight);

                curDistance = 0;
                if (shiftTarget == 0)
                {
                    type = EnemyMoveType.Type_Enter;
                }
                else
                {
                    type = EnemyMoveType.Type_Line;
                }
            }
            else
            {
                trans.position += Vector3.down * stepHeight;
            }
        }

        else if (type == EnemyMoveType.Type_Line)
        {
            // Progress is kept as a fraction of disTarget, so its change per frame, dertaDistance,
            // can scale totalDistance.
            float oldDistance = curDistance / disTarget;
            curDistance += enterSpeed * Time.deltaTime;
            if (curDistance >= disTarget)
            {
                curDistance = disTarget;

                // The Line path ends by recycling the enemy, never by joining the track.
                Recycle();
                return;
            }

            float dertaDistance = curDistance / disTarget - oldDistance;

            MoveForward(enemyTrackOut, PlayerControl.Instance.running.GetDeltaDistance());
            // On top of matching the player, the enemy covers totalDistance in step with its
            // progress: a positive value moves back along the track, a negative one forward.
            if (totalDistance > 0)
            {
                MoveBack(enemyTrackOut, totalDistance * dertaDistance);
            }
            else 
            {
                MoveForward(enemyTrackOut, -totalDistance * dertaDistance);
            }

            // The sideways offset runs from shift at the start to shiftTarget at the end. With
            // shift 4 and shiftTarget 1, halfway gives 4 - 3*0.5 = 2.5, plus the lane width times
            // trackId.
            trans.position = enemyTrackOut.start + enemyTrackOut.moveDir * enemyTrackOut.trackPoint.deltaDistance + Quaternion.LookRotation(GetDirectionLerp(enemyTrackOut)) * Vector3.right * (enemyTrackOut.curGround.roadWidth * trackId + shift - totalShift * (curDistance / disTarget));
            if (lookPlayer)
            {
                trans.forward = -GetDirectionLerp(enemyTrackOut);
            }
            else
            {
                // The aim point is the position on the in track in lane trackId at offset
                // shiftTarget.
                Vector3 target = enemyTrackIn.start + enemyTrackIn.moveDir * enemyTrackIn.trackPoint.deltaDistance + Quaternion.LookRotation(GetDirectionLerp(enemyTrackIn)) * Vector3.right * (enemyTrackIn.curGround.roadWidth * trackId + shiftTarget);
                trans.forward = (target - trans.position).normalized;
            }
        }
        
        //进玩家轨道
        else if (type == EnemyMoveType.Type_Enter)
        {
            // deltaD and stepD are the fractions of |totalDistance| still left before and after
            // this step. Their difference scales the sideways move, so all of shift is removed by
            // the end. A zero totalDistance makes both zero, and the enemy switches to Run at
            // once.
            float deltaD = Mathf.Abs(totalDistance) > 0 ? (1 - curDistance / Mathf.Abs(totalDistance)) : 0;
            
            float step = enterSpeed * Time.deltaTime;
            curDistance += step;
            if (curDistance >= Mathf.Abs(totalDistance))
            {
                // Trims the overshoot: with |totalDistance| 10, curDistance 9 and a step of 2, the
                // step becomes 1 and curDistance becomes 10.
                step -= curDistance - Mathf.Abs(totalDistance);
                curDistance = Mathf.Abs(totalDistance);

                type = EnemyMoveType.Type_Run;
            }

            float stepD = Mathf.Abs(totalDistance) > 0 ? (1 - curDistance / Mathf.Abs(totalDistance)) : 0;
            
            float playerStep = PlayerControl.Instance.running.GetDeltaDistance();
            MoveForward(enemyTrackIn, playerStep);
            // Both cursors follow the player's distance, and only the out cursor's movement is
            // applied to the position.
            trans.position += MoveForward(enemyTrackOut, playerStep);

            // The sign of totalDistance picks the direction along the out track, as in the Line
            // phase.
            trans.position += totalDistance > 0 ? -MoveBack(enemyTrackOut, step) : MoveForward(enemyTrackOut, step);
            
            trans.position += Quaternion.LookRotation(-GetDirectionLerp(enemyTrackOut)) * Vector3.right * shift * (deltaD - stepD);

            // An entry with zero speed but a sideways shift keeps the enemy looking at the player.
            if (enterSpeed == 0 && shift != 0)
            {
                trans.LookAt(PlayerControl.Instance.trans);
            }
            else
            {
                if (lookPlayer)
                {
                    trans.forward = GetDirectionLerp(enemyTrackOut) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                }
                else
                {
                    Vector3 target = enemyTrackIn.start + GetDirectionLerp(enemyTrackIn) * enemyTrackIn.trackPoint.deltaDistance + Quaternion.LookRotation(GetDirectionLerp(enemyTrackIn)) * Vector3.right * enemyTrackIn.curGround.roadWidth * trackId;

                    // While the lane point lies ahead along the track direction signed by
                    // totalDistance, the enemy faces along the track; otherwise it turns toward
                    // that point.
                    if (Vector3.Dot(GetDirectionLerp(enemyTrackIn) * (totalDistance < 0 ? -1 : 1), target - trans.position) > 0)
                    {
                        trans.forward = GetDirectionLerp(enemyTrackIn) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                    }
                    else
                    {
                        trans.forward = (target - trans.position).normalized;
                    }
                }
            }

            if (isStillState && type == EnemyMoveType.Type_Run)
            {
                // On reaching Run, the gap between the enemy's and the player's track positions,
                // minus stillDis, sets how far to travel; its sign picks moving back (positive) or
                // forward (negative).
                stillMoveDis = enemyTrackIn - GetPlayerTrackInfo() - stillDis;
                isStillFront = stillMoveDis > 0;
                if (stillMoveDis < 0)
                {
                    stillMoveDis = -stillMoveDis;
                }

                curStillTime = 0;
            }
        }

        //敌人在玩家轨道上面跑
        else if (type == EnemyMoveType.Type_Run)
        {

            #region 滞留状态
            if (isStillState)
            {
                if (stillMoveDis > 0)
                {
                    // Takes the smaller of one frame's travel and the distance left; stillMoveDis
                    // can drop below zero, which ends the travel and starts the hold timer.
                    float step = ((stillMoveDis - stillSpeed * Time.deltaTime) >= 0 ? stillSpeed * Time.deltaTime : stillMoveDis);
                    stillMoveDis -= stillSpeed * Time.deltaTime;
                    if (isStillFront)
                    {
                        trans.position -= MoveBack(enemyTrackIn, step);
                    }
                    else
                    {
                        trans.position += MoveForward(enemyTrackIn, step);
                    }
                }
                else
                {
                    if (curStillTime < stillTime)
                    {
                        curStillTime += Time.deltaTime;
                    }
                    else
                    {
                        // After stillTime seconds the enemy switches to normal running on the next
                        // frame.
                        isStillState = false;
                    }
                }

                // The player's distance is added on top, so the gap is kept while the player runs.
                trans.position += MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
                trans.forward = GetDirectionLerp(enemyTrackIn) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                return;
            }

            #endregion

            // For 与主角反向, a positive runSpeed moves back along the track and a negative one moves
            // forward; the other direction type reverses this.
            if (dirType == EnemyControl.EnemyDirType.与主角反向)
            {
                if (runSpeed < 0)
                {
                    trans.position += MoveForward(enemyTrackIn, -runSpeed * Time.deltaTime);
                }
                else
                {
                    trans.position -= MoveBack(enemyTrackIn, runSpeed * Time.deltaTime);
                }
                trans.forward = -GetDirectionLerp(enemyTrackIn);
            }
            else
            {
                if (runSpeed < 0)
                {
                    trans.position -= MoveBack(enemyTrackIn, -runSpeed * Time.deltaTime);
                }
                else
                {
                    trans.position += MoveForward(enemyTrackIn, runSpeed * Time.deltaTime);
                }
                trans.forward = GetDirectionLerp(enemyTrackIn);
            }
        }

        //  死亡和逃跑状态的处理
        else if (type == EnemyMoveType.Type_Dead)
        {

        }
        else if (type == EnemyMoveType.Type_Escape)
        {
            // Escape ignores the track and keeps moving along the facing set by SetEscapeState.
            trans.position += trans.forward * Time.deltaTime * escapeSpeed;
        }
    }

    public override void SetEscapeState()
    {
        // Dead, Line and already escaping enemies keep their current state.
        if (CheckDead() || type == EnemyMoveType.Type_Line || type == EnemyMoveType.Type_Escape)
        {
            return;
        }
        // Uses the track the enemy is following: the in track while running, the out track
        // otherwise.
        EnemyTrackInfo curInfo = type == EnemyMoveType.Type_Run ? enemyTrackIn : enemyTrackOut;
        Vector3 forward = Quaternion.LookRotation(GetDirectionLerp(curInfo)) * Vector3.right;

        // trackId -1 faces left of the track and 1 faces right; any other lane picks either side
        // with even odds, since Random.Range(0, 2) returns 0 or 1.
        if (trackId == -1)
        {
            trans.forward = -forward;
        }
        else if (trackId == 1)
        {
            trans.forward = forward;
        }
        else
        {
            trans.forward = forward * (Random.Range(0, 2) == 1 ? 1 : -1);
        }

        type = EnemyMoveType.Type_Escape;
    }

    void Recycle()
    {
        //1.返回到池子中
        SpawnManager.Instance.PutbackSpawnObject(gameObject);
        //2.从控制器中擦除Enemy对象
        GetComponent<BulletReceiver>().ReceiverActiveState = false;

        // Notifies the callback given to SetStillState after pooling, passing isSquare.
        if (removeEnemyEvt != null)
        {
            removeEnemyEvt(this, isSquare);
        }
    }

    //~敌人超出甩开在玩家背后时，就要进行对象的回收。True：回收 False：继续追赶  备注：出屏幕后，立即停止朝主角跑去，
    bool CheckRecycle()
    {
        // Recycles once the death animation has stopped, when either track cursor has lost its
        // ground, or when the enemy is 20 or more units behind the player along the player's
        // facing.
        return (CheckDead() && !boxFlyAni.isPlaying)
            || (enemyTrackOut != null && enemyTrackOut.curGround == null)
            || enemyTrackIn.curGround == null
            || Vector3.Dot(PlayerControl.Instance.trans.forward, trans.position - PlayerControl.Instance.trans.position) <= -20;
    }

    public override void OnHurt()
    {
        if (CheckDead())
        {
            return;
        }

        // Only an exact zero kills; later hits are ignored by the dead check above.
        curHP--;
        if (curHP == 0)
        {
            // The dead enemy faces back along the track it was following.
            if (type == EnemyMoveType.Type_Run)
            {
                trans.forward = -GetDirectionLerp(enemyTrackIn);
            }else
            {
                trans.forward = -GetDirectionLerp(enemyTrackOut == null ? enemyTrackIn : enemyTrackOut);
            }
            type = EnemyMoveType.Type_Dead;
        
            //宝箱死亡动画
            boxFly.SetActive(true);
            // The flying box hosts the death animation, and CheckRecycle waits for it to stop.
            boxRun.SetActive(false);

            //宝箱死亡动画
            AnimationExpend.PlayAnimation(boxFlyAni, boxFlyAni.clip.name, false, false);
        }

        // Coins drop on every hit, not only the fatal one. The upper bound of Range is exclusive,
        // so min 2 and max 4 give 2, 3 or 4.
        int count = curLostCoin == null ? 0 : UnityEngine.Random.Range(curLostCoin.minCount, curLostCoin.maxCount + 1);
        for (int i = 0; i < count; i++)
        {
            // Each coin is taken from the pool, placed one unit above the enemy and activated
            // before Init.
            GameObject newObject = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, 1);
            newObject.transform.rotation = Quaternion.identity;
            newObject.transform.position = trans.position + Vector3.up;
            newObject.SetActive(true);

            PickupSpawn pickupSpawn = newObject.GetComponent<PickupSpawn>();
            pickupSpawn.Init(true, null);

            pickupSpawn.coinFlyEffect.ShowCoinEffect(trans.position + Vector3.up);
        }
    }

    public override bool CheckDead()
    {
        return type == EnemyMoveType.Type_Dead;
    }

    public override bool CanShoot()
    {
        // Always true, so a bullet that reaches this enemy always applies its hit.
        return true;
    }
}

/// <summary>
/// Serializable so Unity can store it as a nested inspector field; minCount and maxCount default to
/// 2 and 4.
/// </summary>
[System.Serializable]
public class PickupSpawnDrop
{ 

    [UniName("掉落收集物ID", false)]
    public int id = 0;
    [UniName("最小数", false)]
    public int minCount = 2;
    [UniName("最大数", false)]
    public int maxCount = 4;
    
}
