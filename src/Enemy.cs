/*
 * Moves a pooled enemy along the track, one state per frame in LateUpdate, chosen by
 * EnemyMoveType. Init starts an enemy on a Bezier curve that hands off to a gravity fall, or
 * starts it falling at once; InitThrow starts it on a parabola. Either path then runs or enters
 * along the track. SetEnemyControlPos must supply the enemyTrackIn and enemyTrackOut cursors
 * before LateUpdate runs, because CheckRecycle reads enemyTrackIn.curGround. Init clears the still
 * state, so SetStillState must come after Init. OnDead, SetEscapeState and player contact end the
 * normal run, and Recycle returns the object to SpawnManager and fires its one-shot callbacks.
 */
using UnityEngine;
using System;

public class Enemy : EnemyBase {

    /// <summary>
    /// Selects the LateUpdate branch. A curve move becomes Fall in OnFinished, and Fall lands into
    /// Enter or Line. Enter and Throw both end in Run, while Line ends by recycling. OnDead sets
    /// Dead, SetEscapeState sets Escape, and OnDisable resets to None.
    /// </summary>
    public enum EnemyMoveType
    {
        Type_None,
        Type_CurveMove,
        Type_Fall,
        Type_Enter,
        Type_Run,
        Type_Dead,
        Type_Throw,
        Type_Line,
        Type_Escape,
    }
    /// <summary>
    /// GetNpcPassDir maps each value to the SwipeDir of the same name, and None maps to
    /// SwipeDir.None.
    /// </summary>
    public enum NPCPassType
    {
        None,
        Up,
        Left,
        Right,
    }
    const string Ani_State_Fly = "Fly";
    const string Ani_State_Fall = "Fall";
    const string Ani_State_Run = "Run";
    const string Ani_State_Dead = "Dead";
    const string Ani_State_FlyHurt = "FlyHurt";
    const string Ani_State_GroundHurt = "GroundHurt";
    /// <summary>
    /// LateUpdate uses these two clip names for trackId -1 and 1 only, and it plays a clip only if
    /// enemyAni has a clip of that name.
    /// </summary>
    const string Ani_State_AttackLeft = "Attack_Right";
    const string Ani_State_AttackRight = "Attack_left";
    const string Ani_State_Angry = "Angry";

    EnemyMoveType type;
    /// <summary>
    /// Sampled with curTime, the seconds since Init, passed as the distance argument of
    /// GetPointAtDistance.
    /// </summary>
    BezierUtil curCurve;
    /// <summary>
    /// Fall moves the enemy by Vector3.down times the step, so a positive value makes the drop
    /// speed up.
    /// </summary>
    public float gravity;
    /// <summary>
    /// Seconds the spawn effect plays, with the enemy hidden and carried along, before
    /// AfterEffectEvent shows it.
    /// </summary>
    public float delay;
    float enterSpeed;
    float runSpeed;
    /// <summary>
    /// Dead drifts along deadDir at this speed and rises at deadHeightSpeed per second, until the
    /// Dead clip ends and CheckRecycle removes it.
    /// </summary>
    public float deadForwardSpeed;
    public float deadHeightSpeed;
    /// <summary>
    /// Forward gap to the player at or below which a running enemy with isChangeRoad takes the
    /// player's trackId, once.
    /// </summary>
    public float distance;
    public float escapeSpeed = 30f;
    /// <summary>
    /// Percent chance of a lane change, out of Random.Range(0, 100). A value of 50 gives 50
    /// percent, and a value of 0 disables it.
    /// </summary>
    public int probability = 50;

    public Animation umbrellaAni;
    public Animation enemyAni;
    public GameObject effectObj;      //特效
    /// <summary>
    /// Per-level coin ranges; InitEnemyLostCoin takes the first entry whose level matches.
    /// </summary>
    public EnemyLostCoin[] lostCoin;
    [HideInInspector]
    public NPCPassType npcPassType;

    EnemyLostCoin curLostCoin;
    float curTime;
    Transform trans;
    float startSpeed;
    bool isChangeRoad;
    /// <summary>
    /// Lane index that is multiplied by roadWidth for the sideways offset. Attack and escape treat
    /// -1 and 1 specially and treat any other value as the middle.
    /// </summary>
    int trackId;
    /// <summary>
    /// Two cursors along the track: Out carries the enemy while it is airborne, entering or on a
    /// Line, and In is followed once it runs.
    /// </summary>
    public EnemyTrackInfo enemyTrackIn;
    public EnemyTrackInfo enemyTrackOut;
    EnemyControl.EnemyDirType dirType;

    //记录npc进入赛道上的状态
    float shiftTarget;
    /// <summary>
    /// Line moves the sideways offset from shift to shiftTarget while curDistance goes from 0 to
    /// disTarget, and moves along the track by totalDistance over the same span.
    /// </summary>
    float disTarget;
    float shift;
    /// <summary>
    /// Anchor that curve points are added to; it advances with the player's per-frame distance so
    /// the curve travels with the player, and prePos trails it smoothly.
    /// </summary>
    Vector3 initPos;
    Vector3 prePos;
    int curHP;
    Renderer[] renderers;
    /// <summary>
    /// Latched by Visible the first time every renderer is seen, and cleared by Init and InitThrow.
    /// </summary>
    bool isVisible;
    Vector3 deadDir;
    Vector3 endPos;
    float throwTime;
    Vector3 throwDir;
    float throwDistance;
    float throwGravity;
    /// <summary>
    /// Invoked at most once, by OnDead or Recycle, whichever comes first, and then cleared.
    /// </summary>
    CarrotBoss.EnemyCallBack _callback;

    /// <summary>
    /// showDelay hides the enemy until delay passes, and showEffect separately counts effectTime
    /// down and then hides effectObj.
    /// </summary>
    bool showEffect;
    bool showDelay;
    float effectTime;
    bool isAttack;
    float curEffectTime;

    public float attackDistance = 20f;

    float stillDis;
    float stillTime;
    float stillSpeed;
    bool isStillState;
    /// <summary>
    /// Remaining distance to cover in the still approach; isStillFront records which way to go.
    /// </summary>
    float stillMoveDis;
    bool isStillFront;
    float curStillTime;
    /// <summary>
    /// Only handed back to removeEnemyEvt in Recycle.
    /// </summary>
    bool isSquare;
    EnemyControl.RemoveEnemyEvent removeEnemyEvt;
    bool isAngry;

    /// <summary>
    /// Progress in distance units through Enter or Line.
    /// </summary>
    float curDistance;

    /// <summary>
    /// Sign picks the direction: positive moves back along enemyTrackOut, negative moves forward,
    /// and the magnitude is the span covered.
    /// </summary>
    float totalDistance;
    public bool lookPlayer = true;
    float curHeight;
    float totalHeight;
    float totalShift;

    /// <summary>
    /// Caches components. Renderers include inactive children, so Visible checks the whole model
    /// even while it is hidden, and a BezierUtil is added when the prefab lacks one.
    /// </summary>
    private void Awake()
    {
        trans = transform;
        renderers = enemyAni.GetComponentsInChildren<Renderer>(true);
        curCurve = GetComponent<BezierUtil>();
        if (curCurve == null)
            curCurve = gameObject.AddComponent<BezierUtil>();
    }

    void OnDrawGizmosSelected()
    {
        // Type_None, set in OnDisable, suppresses drawing for pooled enemies.
        if (gameObject.activeSelf && type != EnemyMoveType.Type_None)
        {
            curCurve.OnDrawGizmosSelectedInPlayingMode(initPos, Quaternion.LookRotation(transform.forward));
        }
    }

    /// <summary>
    /// Resets all per-spawn state for reuse from the pool. With curveData the enemy starts on the
    /// curve; without it the enemy starts falling from rest. Only a curveless, zero-height spawn
    /// with an effectObj goes through the delayed effect.
    /// </summary>
    public void Init(BezierData curveData,
        float enterSpeed,
        float runSpeed,
        int trackId,
        EnemyControl.EnemyDirType dirType,
        float shiftTarget,
        float disTarget,
        float shift,
        float height,
        float distance,
        int level,
        int HP,
        bool lookPlayer,
        CarrotBoss.EnemyCallBack _callback = null)
    {
        this.shiftTarget = shiftTarget;
        this.disTarget = disTarget;
        this.shift = shift;
        totalHeight = height;
        totalDistance = distance;
        this.lookPlayer = lookPlayer;
        // Example: shift 4 and shiftTarget 1 give totalShift 3, so halfway through a Line the
        // offset is 4 - 3 * 0.5 = 2.5 lanes' worth of units past roadWidth * trackId.
        totalShift = shift - shiftTarget;
        // Both models are hidden here so nothing shows while the spawn effect plays;
        // AfterEffectEvent re-enables them after delay.
        if (ShowEffect(curveData, height))
        {
            umbrellaAni.gameObject.SetActive(false);
            enemyAni.gameObject.SetActive(false);
        }
        initPos = transform.position;
        prePos = initPos;
        if (curveData != null)
        {
            curveData.TransformBezierUtil(curCurve);
            curCurve.OnFinished(OnFinished);
            type = EnemyMoveType.Type_CurveMove;
            // Curve points are local to the enemy's current rotation and offset from initPos, so
            // point 0 puts the enemy at the curve's start.
            transform.position = trans.rotation * curCurve.GetPointAtDistance(0) + initPos;
        }
        else
        {
            type = EnemyMoveType.Type_Fall;
            startSpeed = 0;
            // Rolled once per fall; Random.Range(0, 100) gives 0 to 99, so probability 100 always
            // passes.
            isChangeRoad = runSpeed != 0 && UnityEngine.Random.Range(0, 100) < probability;
            // Counts distance fallen toward totalHeight; with height 0 the first Fall frame lands.
            curHeight = 0f;
        }
        this.enterSpeed = enterSpeed;
        this.runSpeed = runSpeed;
        this.trackId = trackId;
        this.dirType = dirType;
        curTime = 0;
        curHP = HP;
        isVisible = false;
        isFirstShoot = false;
        isSkillShoot = false;
        isAttack = false;
        this._callback = _callback;

        if (!ShowEffect(curveData, height))
        {
            showEffect = false;
            showDelay = false;
            // No effect: show the model and enable hits at once.
            AfterEffectEvent();
        }
        else
        {
            showEffect = true;
            showDelay = true;
            // PlayEffect's return value is the countdown that showEffect uses before hiding
            // effectObj.
            effectTime = PlayEffect(effectObj);
        }
        // Null when no entry matches level, which OnDead treats as zero coins.
        curLostCoin = InitEnemyLostCoin(level);
        curEffectTime = 0;
        // Cleared here, so a SetStillState call placed before Init would be lost.
        isStillState = false;
    }

    /// <summary>
    /// Enables the still behaviour only for a positive stillSpeed. On entering Run, the enemy
    /// closes a gap measured relative to the player, waits stillTime, plays Angry if that clip
    /// exists, and then resumes a normal run.
    /// </summary>
    public void SetStillState(float stillDis, float stillSpeed, float stillTime, bool isSquare, EnemyControl.RemoveEnemyEvent evt)
    {
        isStillState = stillSpeed > 0f;
        this.stillDis = stillDis;
        this.stillSpeed = stillSpeed;
        this.stillTime = stillTime;
        this.isSquare = isSquare;
        removeEnemyEvt = evt;
        isAngry = false;
    }

    bool ShowEffect(BezierData curveData, float height)
    {
        // True only for a curveless spawn at zero height that has an effect object.
        return curveData == null && height == 0f && effectObj != null;
    }

    void AfterEffectEvent()
    {
        // Shows the model and enables bullet hits. A curve enemy also shows its umbrella and plays
        // Fly; any other enemy plays Fall.
        enemyAni.gameObject.SetActive(true);
        if (type == EnemyMoveType.Type_CurveMove)
        {
            umbrellaAni.gameObject.SetActive(true);
            AnimationExpend.PlayAnimation(umbrellaAni, Ani_State_Fly, true);
            AnimationExpend.PlayAnimation(enemyAni, Ani_State_Fly, true);
        }
        else
        {
            umbrellaAni.gameObject.SetActive(false);
            AnimationExpend.PlayAnimation(enemyAni, Ani_State_Fall, true);
        }
        GetComponent<BulletReceiver>().ReceiverActiveState = true;
        // Resets the smoothing origin so the curve does not slide in from an old position.
        prePos = initPos;
    }

    EnemyLostCoin InitEnemyLostCoin(int level)
    {
        for (int i = 0; i < lostCoin.Length; i++)
        {
            if (lostCoin[i].level == level)
            {
                return lostCoin[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Launches the enemy along a parabola that ends exactly at endPos after throwTime seconds,
    /// then switches it to Run. It always faces as EnemyDirType.与主角反向 and does not look at the
    /// player.
    /// </summary>
    public void InitThrow(EnemyTrackInfo enemyTrackIn, float runSpeed, float startSpeed, float throwTime, int trackId, Vector3 endPos, int dir, int level, int HP, CarrotBoss.EnemyCallBack _callback = null)
    {
        showEffect = false;
        showDelay = false;
        type = EnemyMoveType.Type_Throw;
        this.enemyTrackIn = enemyTrackIn;
        this.runSpeed = runSpeed;
        this.startSpeed = startSpeed;
        this.throwTime = throwTime;
        this.trackId = trackId;
        this.endPos = endPos;
        dirType = EnemyControl.EnemyDirType.与主角反向;
        this._callback = _callback;
        curTime = 0f;
        curHP = HP;
        GetComponent<BulletReceiver>().ReceiverActiveState = true;
        isVisible = false;
        isFirstShoot = false;
        isSkillShoot = false;
        isAttack = false;

        // Vertical displacement to cover, taken along world up.
        float s = Vector3.Dot(Vector3.up, endPos - trans.position);
        // Solves s = v0*t + g*t²/2 for g. Example: s 2, startSpeed 10 and throwTime 1 give g = 2 *
        // (2 - 10) / 1 = -16, and 10 - 8 = 2.
        throwGravity = 2 * (s - startSpeed * throwTime) / Mathf.Pow(throwTime, 2);
        Vector3 endXZPos = trans.position;
        endXZPos.y = endPos.y;
        // Horizontal direction and length from the start to endPos; horizontal motion is linear
        // over throwTime.
        throwDir = (endPos - endXZPos).normalized;
        throwDistance = Vector3.Distance(endPos, endXZPos);
        // dir is expected to be 1 or -1 and only flips the facing; movement still uses throwDir.
        trans.forward = dir * throwDir;
        umbrellaAni.gameObject.SetActive(false);

        // Poses the model on the Fall clip and then stops it. Because CheckAnimationState has no
        // Throw branch, that pose holds until the enemy runs.
        enemyAni[Ani_State_Fly].time = 0;
        enemyAni.Play(Ani_State_Fall);
        enemyAni.Sample();
        enemyAni.Stop();
        curLostCoin = InitEnemyLostCoin(level);
        curEffectTime = 0f;
        isStillState = false;
        lookPlayer = false;
    }

    /// <summary>
    /// Returns false while any renderer is off-screen. Once all are visible in one call the result
    /// latches true, so later calls skip the loop.
    /// </summary>
    bool Visible()
    {
        if (!isVisible && enemyAni.gameObject.activeSelf)
        {
            for (int i = 0; i < renderers.Length; i++)
            {
                if (!renderers[i].isVisible)
                    return false;
            }
            isVisible = true;
        }
        return isVisible;
    }

    /// <summary>
    /// Builds fresh cursors from the two track points, starting each on its ground's first node
    /// list, and lets RefreshGroundNode settle them.
    /// </summary>
    public void SetEnemyControlPos(TrackIndexAndOffset trackPointIn, TrackIndexAndOffset trackPointOut, Ground in_ground, Ground out_ground)
    {
        enemyTrackIn = new EnemyTrackInfo();
        enemyTrackIn.trackPoint.curIndex = trackPointIn.curIndex;
        enemyTrackIn.trackPoint.deltaDistance = trackPointIn.deltaDistance;
        enemyTrackIn.curGround = in_ground;
        enemyTrackIn.curGroundNodes = in_ground.trackNodes[0].nodes;

        enemyTrackOut = new EnemyTrackInfo();
        enemyTrackOut.trackPoint.curIndex = trackPointOut.curIndex;
        enemyTrackOut.trackPoint.deltaDistance = trackPointOut.deltaDistance;
        enemyTrackOut.curGround = out_ground;
        enemyTrackOut.curGroundNodes = out_ground.trackNodes[0].nodes;
        RefreshGroundNode(enemyTrackIn);
        RefreshGroundNode(enemyTrackOut);
    }

    /// <summary>
    /// Called by the curve when it ends; turns the enemy into a falling one from rest, the same as
    /// a curveless Init, and drops the umbrella.
    /// </summary>
    void OnFinished(BezierUtil bezier)
    {
        type = EnemyMoveType.Type_Fall;
        startSpeed = 0;
        isChangeRoad = runSpeed != 0 && UnityEngine.Random.Range(0, 100) < probability;
        umbrellaAni.gameObject.SetActive(false);
        AnimationExpend.PlayAnimation(enemyAni, Ani_State_Fall, true);
        curHeight = 0;
    }

    void OnDisable()
    {
        type = EnemyMoveType.Type_None;
    }

    /// <summary>
    /// Recycle is checked first each frame. Movement runs only while the game is Running, and
    /// CheckAnimationState still runs while paused. The delay and Line-recycle paths return early
    /// and skip it.
    /// </summary>
    void LateUpdate()
    {
        if (CheckRecycle())
        {
            Recycle();
        }
        else
        {
            if (Master.GameState == GameState.Running)
            {
                if (showDelay)
                {//特效播放
                    curEffectTime += Time.deltaTime;
                    // During the delay the hidden enemy is carried by the player's distance this
                    // frame, and both cursors advance together so they stay in step.
                    Vector3 deltaPos = MoveForward(enemyTrackOut, PlayerControl.Instance.running.GetDeltaDistance());
                    initPos += deltaPos;
                    trans.forward = GetDirectionLerp(enemyTrackOut) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                    trans.position += deltaPos;
                    MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
                    if (curEffectTime >= delay)
                    {
                        showDelay = false;
                        AfterEffectEvent();
                    }
                    return;
                }

                if (showEffect)
                {
                    // If PlayEffect returned zero or less, the effect is hidden on the first
                    // frame.
                    if (effectTime > 0)
                        effectTime -= Time.deltaTime;
                    if (effectTime <= 0)
                    {
                        showEffect = false;
                        effectObj.SetActive(false);
                    }
                }

                if (type == EnemyMoveType.Type_CurveMove)
                {//Bezier曲线移动
                    // The curve offset is laid over prePos, which lerps toward the advancing
                    // initPos. At 60 frames per second it closes about a sixth of the gap each
                    // frame.
                    curTime += Time.deltaTime;
                    Vector3 curvePos = curCurve.GetPointAtDistance(curTime);
                    initPos += MoveForward(enemyTrackOut, PlayerControl.Instance.running.GetDeltaDistance());
                    prePos = Vector3.Lerp(prePos, initPos, Time.deltaTime * 10);
                    trans.forward = GetDirectionLerp(enemyTrackOut) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                    trans.position = trans.rotation * curvePos + prePos;
                    MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
                }
                else if (type == EnemyMoveType.Type_Fall)
                {//重力下落
                    // Constant-acceleration step: distance is v*dt + g*dt²/2, then the speed grows
                    // by g*dt.
                    float dis = startSpeed * Time.deltaTime + gravity * Mathf.Pow(Time.deltaTime, 2) / 2;
                    startSpeed += gravity * Time.deltaTime;
                    curHeight += dis;
                    if (curHeight >= totalHeight)
                    {
                        // Trims the overshoot so the enemy lands exactly at totalHeight. Example:
                        // totalHeight 5, curHeight 4.8 and dis 0.5 give 5.3, so the move is 0.5 -
                        // 0.3 = 0.2.
                        trans.position += Vector3.down * (dis - (curHeight - totalHeight));
                        AnimationExpend.PlayAnimation(enemyAni, Ani_State_Run, true);
                        curDistance = 0;
                        if (shiftTarget == 0f)
                            type = EnemyMoveType.Type_Enter;
                        else
                            type = EnemyMoveType.Type_Line;
                    }
                    else
                    {
                        trans.position += Vector3.down * dis;
                    }
                }
                else if (type == EnemyMoveType.Type_Throw)
                {//抛物运动
                    // The last step is cut to the time remaining, so the vertical and horizontal
                    // totals come out exactly s and throwDistance.
                    float deltaTime = (curTime + Time.deltaTime) <= throwTime ? Time.deltaTime : (throwTime - curTime);
                    float curStartHeight = startSpeed * deltaTime + throwGravity * Mathf.Pow(deltaTime, 2) / 2;
                    startSpeed += throwGravity * deltaTime;
                    trans.position += Vector3.up * curStartHeight +
                        throwDir * throwDistance * deltaTime / throwTime;
                    curTime += Time.deltaTime;
                    if (curTime >= throwTime)
                    {
                        type = EnemyMoveType.Type_Run;
                    }
                }
                else if (type == EnemyMoveType.Type_Line)
                {
                    //前后移动
                    float preDelta = curDistance / disTarget;
                    // Reaching disTarget recycles the enemy, so a Line enemy never reaches Run.
                    curDistance += enterSpeed * Time.deltaTime;
                    if (curDistance >= disTarget)
                    {
                        curDistance = disTarget;
                        Recycle();
                        return;
                    }
                    else
                    {
                        // Fraction of the Line covered this frame; the per-frame shares sum to 1,
                        // so the track move totals |totalDistance|.
                        float deltaDis = curDistance / disTarget - preDelta;
                        MoveForward(enemyTrackOut, PlayerControl.Instance.running.GetDeltaDistance());
                        MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
                        if (totalDistance > 0f)
                            MoveBack(enemyTrackOut, totalDistance * deltaDis);
                        else
                            MoveForward(enemyTrackOut, -totalDistance * deltaDis);
                        //左右移动
                        trans.position = enemyTrackOut.start + enemyTrackOut.moveDir * enemyTrackOut.trackPoint.deltaDistance
                            + Quaternion.LookRotation(GetDirectionLerp(enemyTrackOut)) * Vector3.right * (enemyTrackOut.curGround.roadWidth * trackId + shift - totalShift * curDistance / disTarget);
                        // Faces against the track direction, or turns toward the lane point at
                        // shiftTarget on enemyTrackIn.
                        if (lookPlayer)//主角方向
                        {
                            trans.forward = -GetDirectionLerp(enemyTrackOut);
                        }
                        else
                        {
                            Vector3 targetPos = enemyTrackIn.start + enemyTrackIn.moveDir * enemyTrackIn.trackPoint.deltaDistance
                            + Quaternion.LookRotation(GetDirectionLerp(enemyTrackIn)) * Vector3.right * (enemyTrackIn.curGround.roadWidth * trackId + shiftTarget);
                            trans.forward = (targetPos - trans.position).normalized;
                        }
                    }
                }
                else if (type == EnemyMoveType.Type_Enter)
                {
                    // While GroundHurt plays the enemy stops entering and is only carried at the
                    // player's pace; otherwise it moves by enterSpeed and is not carried.
                    bool isGround = enemyAni.IsPlaying(Ani_State_GroundHurt);
                    // Fraction of the entry still to go, or 0 when totalDistance is 0. In that
                    // case the first frame reaches the end and switches to Run.
                    float preDelta = Mathf.Abs(totalDistance) > 0 ? 1 - curDistance / Mathf.Abs(totalDistance) : 0f;
                    float deltaDis = isGround ? 0 : enterSpeed * Time.deltaTime;
                    curDistance += deltaDis;
                    if (curDistance >= Mathf.Abs(totalDistance))
                    {
                        // Trims the overshoot so the total entry move equals |totalDistance|.
                        deltaDis -= (curDistance - Mathf.Abs(totalDistance));
                        curDistance = Mathf.Abs(totalDistance);
                        type = EnemyMoveType.Type_Run;
                    }
                    float curDelta = Mathf.Abs(totalDistance) > 0 ? 1 - curDistance / Mathf.Abs(totalDistance) : 0f;
                    float lastRunDis = isGround ? PlayerControl.Instance.running.GetDeltaDistance() : 0;
                    MoveForward(enemyTrackIn, lastRunDis);
                    trans.position += MoveForward(enemyTrackOut, lastRunDis);
                    trans.position += totalDistance > 0f ? -MoveBack(enemyTrackOut, deltaDis) : MoveForward(enemyTrackOut, deltaDis);

                    // The sideways share equals the drop in the remaining fraction. Example: shift
                    // 2 with the remaining fraction going from 0.75 to 0.5 moves 0.5 units, and
                    // over the whole entry the moves total shift.
                    trans.position += Quaternion.LookRotation(-GetDirectionLerp(enemyTrackOut)) * Vector3.right * shift * (preDelta - curDelta);
                    // A stationary enemy with a sideways entry keeps turning toward the player.
                    if (enterSpeed == 0 && shift != 0)
                        trans.LookAt(PlayerControl.Instance.trans);
                    else
                    {
                        if (lookPlayer)//主角方向
                        {
                            trans.forward = GetDirectionLerp(enemyTrackOut) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                        }
                        else //目标方向
                        {
                            Vector3 targetPos = enemyTrackIn.start + enemyTrackIn.moveDir * enemyTrackIn.trackPoint.deltaDistance
                                + Quaternion.LookRotation(GetDirectionLerp(enemyTrackIn)) * Vector3.right * enemyTrackIn.curGround.roadWidth * trackId;
                            // While the lane point is still ahead in the direction of travel the
                            // enemy faces along the track; once past it, the enemy turns toward
                            // the point.
                            if (Vector3.Dot(GetDirectionLerp(enemyTrackIn) * (totalDistance < 0f ? -1 : 1), targetPos - trans.position) > 0)
                                trans.forward = GetDirectionLerp(enemyTrackIn) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                            else
                            {
                                trans.forward = (targetPos - trans.position).normalized;
                            }
                        }
                    }
                    //如果需要停滞
                    if (isStillState && type == EnemyMoveType.Type_Run)
                    {
                        // Computed once, on the frame Enter turns into Run. Example: a track
                        // difference of 30 and stillDis 20 leave 10 units with isStillFront true,
                        // so the enemy moves back 10 at stillSpeed.
                        stillMoveDis = enemyTrackIn - GetPlayerTrackInfo() - stillDis;
                        isStillFront = stillMoveDis > 0f;
                        if (stillMoveDis < 0f)
                            stillMoveDis = -stillMoveDis;
                        curStillTime = 0f;
                    }
                }
                else if (type == EnemyMoveType.Type_Run)
                {
                    // The still approach and wait also carry the enemy at the player's pace, so it
                    // holds its place relative to the player.
                    if (isStillState)
                    {
                        if (stillMoveDis > 0f)
                        {
                            // The last approach step is cut to the remaining distance; afterwards
                            // stillMoveDis goes to zero or below and the wait begins.
                            float deltaDis = (stillMoveDis - stillSpeed * Time.deltaTime) >= 0f ? stillSpeed * Time.deltaTime : stillMoveDis;
                            stillMoveDis -= stillSpeed * Time.deltaTime;
                            if (isStillFront)
                                trans.position -= MoveBack(enemyTrackIn, deltaDis);
                            else
                                trans.position += MoveForward(enemyTrackIn, deltaDis);
                        }
                        else
                        {
                            if (!isAngry)
                            {
                                if (curStillTime < stillTime)
                                    curStillTime += Time.deltaTime;
                                else
                                {
                                    // isAngry is set even when no Angry clip exists; the next
                                    // frame then ends the still state because Angry is not
                                    // playing.
                                    if (CheckAngry())
                                    {
                                        AnimationExpend.PlayAnimation(enemyAni, Ani_State_Angry, false);
                                    }
                                    isAngry = true;
                                }
                            }
                            else
                            {
                                if (!enemyAni.isPlaying || !enemyAni.IsPlaying(Ani_State_Angry))
                                {
                                    isStillState = false;
                                }
                            }
                        }
                        trans.position += MoveForward(enemyTrackIn, PlayerControl.Instance.running.GetDeltaDistance());
                        trans.forward = GetDirectionLerp(enemyTrackIn) * (dirType == EnemyControl.EnemyDirType.与主角反向 ? -1 : 1);
                    }
                    else
                    {
                        // dirType decides which way the enemy faces, and a negative runSpeed
                        // reverses its direction of travel.
                        if (dirType == EnemyControl.EnemyDirType.与主角反向)
                        {
                            if (runSpeed < 0f)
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
                            if (runSpeed < 0f)
                            {
                                trans.position -= MoveBack(enemyTrackIn, -runSpeed * Time.deltaTime);
                            }
                            else
                            {
                                trans.position += MoveForward(enemyTrackIn, runSpeed * Time.deltaTime);
                            }
                            trans.forward = GetDirectionLerp(enemyTrackIn);
                        }
                        // The gap is measured along the player's forward, so an enemy level with
                        // or behind the player also qualifies.
                        if (isChangeRoad && Vector3.Dot(PlayerControl.Instance.trans.forward, trans.position - PlayerControl.Instance.trans.position) <= distance)
                        {
                            isChangeRoad = false;
                            trackId = PlayerControl.Instance.character.trackId;
                        }
                        if (enterSpeed == 0 && shift != 0)
                            trans.LookAt(PlayerControl.Instance.trans);
                        //攻击动画
                        if (!isAttack && Vector3.Dot(PlayerControl.Instance.trans.forward, trans.position - PlayerControl.Instance.trans.position) < attackDistance)
                        {
                            isAttack = true;
                            if (trackId == -1 && enemyAni.GetClip(Ani_State_AttackLeft) != null)
                            {
                                AnimationExpend.PlayAnimation(enemyAni, Ani_State_AttackLeft, false);
                            }
                            else if (trackId == 1 && enemyAni.GetClip(Ani_State_AttackRight) != null)
                            {
                                AnimationExpend.PlayAnimation(enemyAni, Ani_State_AttackRight, false);
                            }
                        }
                    }
                    // Steers sideways toward the lane of trackId, which matters after a lane
                    // change.
                    if (runSpeed != 0)
                        CheckTrack(enemyTrackIn);
                }
                else if (type == EnemyMoveType.Type_Dead)
                {
                    trans.position += deadDir * Time.deltaTime * deadForwardSpeed
                        + Vector3.up * Time.deltaTime * deadHeightSpeed;
                }
                else if (type == EnemyMoveType.Type_Escape)
                {
                    trans.position += trans.forward * Time.deltaTime * escapeSpeed;
                }
            }
            // Restarts the looping clip once a one-shot clip such as an attack or hurt has
            // finished.
            CheckAnimationState();
        }
    }

    bool CheckAngry()
    {
        // Looks through the clips on enemyAni for one named Angry.
        foreach (AnimationState item in enemyAni)
        {
            if (item.name.Equals(Ani_State_Angry))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Ignored for a dead enemy, a Line enemy or one already escaping. The enemy turns sideways off
    /// the track, to its lane's side or at random from the middle, and Escape then moves it
    /// forward.
    /// </summary>
    public override void SetEscapeState()
    {
        if (!CheckDead() && type != EnemyMoveType.Type_Line && type != EnemyMoveType.Type_Escape)
        {
            // A running enemy measures against the track it follows; any other state measures
            // against enemyTrackOut.
            EnemyTrackInfo trackInfo = type == EnemyMoveType.Type_Run ? enemyTrackIn : enemyTrackOut;
            Vector3 rightDir = Quaternion.LookRotation(GetDirectionLerp(trackInfo)) * Vector3.right;
            if (trackId == -1)
            {
                trans.forward = -rightDir;
            }
            else if (trackId == 1)
            {
                trans.forward = rightDir;
            }
            else
            {
                trans.forward = rightDir * (UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1);
            }
            type = EnemyMoveType.Type_Escape;
        }
    }

    /// <summary>
    /// Returns the object to the pool and disables hits. Each callback fires at most once because
    /// it is cleared after use, so a second Recycle call does not repeat them.
    /// </summary>
    void Recycle()
    {
        SpawnManager.Instance.PutbackSpawnObject(gameObject);
        GetComponent<BulletReceiver>().ReceiverActiveState = false;

        if (_callback != null)
        {
            _callback(this);
            _callback = null;
        }
        if (removeEnemyEvt != null)
        {
            removeEnemyEvt(this, isSquare);
            removeEnemyEvt = null;
        }
    }

    bool CheckRecycle()
    {
        // Recycle when the Dead clip has finished, when a cursor has run off its ground (a missing
        // enemyTrackOut is allowed), or when the enemy is 20 units or more behind the player.
        return (CheckDead() && !enemyAni.isPlaying)
            || (enemyTrackOut != null && enemyTrackOut.curGround == null)
            || enemyTrackIn.curGround == null
            || Vector3.Dot(PlayerControl.Instance.trans.forward, trans.position - PlayerControl.Instance.trans.position) <= -20f;
    }

    /// <summary>
    /// Pulls the enemy horizontally toward its lane point on trackInfo and never moves past it.
    /// </summary>
    void CheckTrack(EnemyTrackInfo trackInfo)
    {
        if (trackInfo.curGround == null) return;

        Vector3 curPos = trackInfo.curGroundNodes[trackInfo.trackPoint.curIndex].position + trackInfo.moveDir * trackInfo.trackPoint.deltaDistance;
        // Cross(up, moveDir) points to the track's right, so positive trackId offsets to the right
        // by whole road widths.
        Vector3 targetPos = curPos + Vector3.Cross(Vector3.up, trackInfo.moveDir).normalized * trackId * trackInfo.curGround.roadWidth;
        Vector3 delta = new Vector3(targetPos.x - trans.position.x, 0, targetPos.z - trans.position.z);
        float baseSpeed = PlayerControl.Instance.running.shiftSpeed;
        AnimationCurve shiftCurve = PlayerControl.Instance.running.shiftCurve;
        // Speed is scaled by shiftCurve at the squared gap over the squared road width. Example:
        // roadWidth 3 and a gap of 1.5 evaluate the curve at 2.25 / 9 = 0.25.
        Vector3 deltaPos = delta.normalized * baseSpeed * Time.deltaTime * shiftCurve.Evaluate(delta.sqrMagnitude / (trackInfo.curGround.roadWidth * trackInfo.curGround.roadWidth));
        if (deltaPos.sqrMagnitude > delta.sqrMagnitude)
        {
            deltaPos = delta;
        }

        trans.position += deltaPos;
    }

    public override void OnHurt()
    {

    }


    /// <summary>
    /// Runs once per life. It switches to Dead, plays the Dead clip, turns the enemy around, and
    /// drifts it along deadDir. The callback fires here and is cleared, so Recycle later skips it.
    /// It also drops a random number of coins.
    /// </summary>
    public void OnDead()
    {
        if (!CheckDead())
        {//死亡效果
            curHP = 0;
            type = EnemyMoveType.Type_Dead;
            umbrellaAni.gameObject.SetActive(false);
            AnimationExpend.PlayAnimation(enemyAni, Ani_State_Dead, false);
            if (type == EnemyMoveType.Type_Run)
            {
                trans.forward = -GetDirectionLerp(enemyTrackIn);
            }
            else
            {
                trans.forward = -GetDirectionLerp(enemyTrackOut == null ? enemyTrackIn : enemyTrackOut);
            }
            deadDir = -trans.forward;
            if (_callback != null)
            {
                _callback(this);
                _callback = null;
            }

            // Random.Range with ints excludes the upper bound, hence the +1 so that maxCount can
            // be dropped. No coins drop when no lostCoin entry has the level given to Init.
            int lostCoinCount = curLostCoin == null ? 0 : UnityEngine.Random.Range(curLostCoin.minCount, curLostCoin.maxCount + 1);
            for (int i = 0; i < lostCoinCount; i++)
            {
                // Each coin comes from the pool one unit above the enemy and starts its fly effect
                // from that point.
                GameObject go = SpawnManager.Instance.GetSpawnObject(SpawnType.收集物, 1);
                go.transform.rotation = Quaternion.identity;
                go.transform.position = trans.position + Vector3.up;
                go.SetActive(true);
                PickupSpawn pickupSpawn = go.GetComponent<PickupSpawn>();
                pickupSpawn.Init(true);
                pickupSpawn.coinFlyEffect.ShowCoinEffect(trans.position + Vector3.up);
            }
        }
    }
    /// <summary>
    /// Only the looping states are restarted; Dead, Throw and Escape are left as they are.
    /// </summary>
    void CheckAnimationState()
    {
        if (!enemyAni.isPlaying)
        {
            if (type == EnemyMoveType.Type_CurveMove)
            {
                AnimationExpend.PlayAnimation(umbrellaAni, Ani_State_Fly, true);
                AnimationExpend.PlayAnimation(enemyAni, Ani_State_Fly, true);
            }
            else if (type == EnemyMoveType.Type_Fall)
            {
                AnimationExpend.PlayAnimation(enemyAni, Ani_State_Fall, true);
            }
            else if (type == EnemyMoveType.Type_Enter || type == EnemyMoveType.Type_Run || type == EnemyMoveType.Type_Line)
            {
                AnimationExpend.PlayAnimation(enemyAni, Ani_State_Run, true);
            }
        }
    }

    public override bool CheckDead()
    {
        return type == EnemyMoveType.Type_Dead;
    }

    /// <summary>
    /// Shootable only after the spawn delay and once the visibility latch has set.
    /// </summary>
    public override bool CanShoot()
    {
        return !showDelay && Visible();
    }

    void OnTriggerEnter(Collider collider)
    {
        // Both the name and the Player tag must match. A dead enemy is ignored, and a live one
        // reports a hit on its lane and is recycled.
        if ((collider.name.Equals("Player") || collider.name.Equals("Cat")) && collider.CompareTag("Player"))
        {
            if (!CheckDead())
            {
                GameEventDispatcher.dispatcherEvent(this, new CharacterGetObstacleEvent(this, PlayerControl.Instance, 0, trackId));
                Recycle();
            }
        }
    }

    public SwipeDir GetNpcPassDir()
    {
        if (npcPassType == NPCPassType.Up)
        {
            return SwipeDir.Up;
        }
        else if (npcPassType == NPCPassType.Left)
        {
            return SwipeDir.Left;
        }
        else if (npcPassType == NPCPassType.Right)
        {
            return SwipeDir.Right;
        }
        else
            return SwipeDir.None;
    }
}

/// <summary>
/// One coin range per level; OnDead draws a count from minCount to maxCount inclusive.
/// </summary>
[Serializable]
public class EnemyLostCoin
{
    [UniName("怪物等级")]
    public int level;
    [UniName("最小金币数")]
    public int minCount;
    [UniName("最大金币数")]
    public int maxCount;
}
