/*
 * Drives one obstacle through a small state machine: it runs along a Bezier path from target to
 * stopPoint, waits there, then either flies out along the exit path or, if OnHurt arrives while
 * waiting, flies along the hit path. Init must run first to reset the state, cache self and pose
 * the animation. OnStart then builds the three curves and registers their finish callbacks, which
 * advance the state or deactivate the object. Update moves self only while the game is Running,
 * stepping the current curve by speed times frame time and turning the object to face its motion.
 */
using UnityEngine;

/// <summary>
/// 成群Duck使用的阻拦物
/// </summary>
public class DefendEnemyObstacle : MonoBehaviour
{
    /// <summary>
    /// State codes held in curState; None keeps Update from moving anything until OnStart picks Run
    /// or Wait.
    /// </summary>
    private const int State_None = 0;
    private const int State_Run = 1;
    private const int State_Wait = 2;
    private const int State_Exit = 3;
    private const int State_Hit = 4;

    public int obstacleID;

    public float appearTime;					//出现时间 
    public float waitTime;						//等待时间
    public Transform target;					//移动目标点

    public Transform stopPoint;					//停止的位置
    public Transform exitPoint;					//飞出的位置
    public Transform hitPoint;					//被击中后飞向的位置
    public Transform[] runBezierPoints;			//奔跑的轨迹点
    public Transform[] exitBezierPoints;		//退出的轨迹点
    public Transform[] hitBezierPoints;			//被击中后的飞出轨迹点

    public Animation ani;				//动画组件
    public AnimationClip runClip;		//跑动动画
    public AnimationClip standClip;		//站立动画
    public AnimationClip flyClip;		//飞出画
    public float runSpeed;				//跑动速度
    public float exitSpeed;				//飞出速度
    public float hitSpeed;				//被击中后的飞出速度

    private int curState;				//当前状态
    private float curTime;				//当前时间
    /// <summary>
    /// Previous position used by UpdateDirection to aim along the motion; Init seeds it with the
    /// current position.
    /// </summary>
    private Vector3 pre_pos;			//上一个位置
    public bool isChangeDir = true;		//需要朝向

    public BezierMoveType runMoveType;	//跑动的运动方式
    public BezierMoveType hitMoveType;	//击中后的运动方式
    public BezierMoveType exitMoveType;	//停止后的运动方式

    public bool dontExit;//不执行退出动画

    private BezierUtil runBeizer = new BezierUtil();	//跑动的贝尔曲线
    private BezierUtil hitBeizer = new BezierUtil();	//击中后的贝尔曲线
    private BezierUtil exitBeizer = new BezierUtil();	//退出的贝尔曲线

    [HideInInspector] public bool isCreated = false;	//是否已经生成

    public Transform rotCenter;

    public bool RotWhenHited = false;
    public float rotAngle = 50.0f;
    public float rotSpeed = 10.0f;
    public float rotAccSpeed = 5.0f;
    /// <summary>
    /// Per-hit spin state: the speed grows each frame and the summed angle is compared against
    /// rotAngle to decide when to stop turning.
    /// </summary>
    private float curRotSpeed;
    private float curRotAngle;
    private Vector3 rotAxis;

    public Transform self;

    /// <summary>
    /// Seconds to stand in Wait before waitSpecialAni plays once; the timer and flag are reset on
    /// every entry into Wait.
    /// </summary>
    public float waitForAniTime;
    public AnimationClip waitSpecialAni;
    private float waitForAniTimer;
    private bool playedWaitSpecialAni;

    public bool hideAfterHitFin = false;

    /// <summary>
    /// 画出曲线
    /// </summary>
    public void OnDrawGizmos()
    {
        if (stopPoint != null)
        {
            BezierUtil temp = new BezierUtil();

            // The run path is drawn with target reset to its local origin, the same pose Init
            // gives it, and the saved pose is restored afterwards so drawing leaves the scene
            // unchanged.
            Vector3 prePos = target.localPosition;
            Quaternion preRot = target.localRotation;
            target.localPosition = Vector3.zero;
            target.localRotation = Quaternion.identity;

            temp.moveType = runMoveType;
            temp.OnDrawGizmos(TransformBezierPoints(target, stopPoint, runBezierPoints), Color.red);

            target.localPosition = prePos;
            target.localRotation = preRot;
        }
        if (stopPoint != null && exitPoint != null)
        {
            BezierUtil temp = new BezierUtil();
            temp.moveType = exitMoveType;
            temp.OnDrawGizmos(TransformBezierPoints(stopPoint, exitPoint, exitBezierPoints), Color.yellow);
        }
        if (stopPoint != null && hitPoint != null)
        {
            BezierUtil temp = new BezierUtil();
            temp.moveType = hitMoveType;
            temp.OnDrawGizmos(TransformBezierPoints(stopPoint, hitPoint, hitBezierPoints), Color.blue);
        }
        if (rotCenter != null)
        {
            Gizmos.color = Color.black;
            Gizmos.DrawSphere(rotCenter.position, 0.3f);
            Gizmos.DrawLine(rotCenter.position, rotCenter.position + rotCenter.forward * 4);
        }
    }

    /// <summary>
    /// 转换为Bezier点
    /// </summary>
    private Transform[] TransformBezierPoints(Transform start, Transform end, Transform[] bezierPoints)
    {
        // Builds start, the intermediate points in order, then end; with a null or empty array the
        // result is just the two endpoints. For example, three intermediate points give a length
        // of five: start, points 0 to 2, end.
        int len = 2;
        if (bezierPoints != null)
            len += bezierPoints.Length;

        Transform[] points = new Transform[len];
        for (int i = 0; i < len; i++)
        {
            if (i == 0)
                points[i] = start;
            else if (i == len - 1)
                points[i] = end;
            else
                points[i] = bezierPoints[i-1];
        }
        return points;
    }


    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        curState = State_None;
        pre_pos = this.transform.position;
        // Resets target to the parent-relative origin, the pose the run curve and its gizmo are
        // built from.
        target.localPosition = Vector3.zero;
        target.localRotation = Quaternion.identity;
        isCreated = false;
        self = this.transform;

        if (ani != null)
        {
            // When the Animation does not play by itself, sampling the default clip at 0.1 seconds
            // and stopping leaves the model posed at that frame.
            if (!ani.playAutomatically)
            {
                ani.Play(ani.clip.name);
                ani[ani.clip.name].time = 0.1f;
                ani.Sample();
                ani.Stop();
            }
        }
    }

    public void OnStart()
    {
        //设置跑动方式和跑动轨迹
        runBeizer.Init(TransformBezierPoints(target, stopPoint, runBezierPoints), 0.5f);
        // The callback passed to OnFinished is what moves the obstacle on once the run path ends,
        // here into Wait.
        runBeizer.OnFinished(OnRunBezierFinished);

        // With dontExit the exit curve is never built; Update also returns early in Wait then, so
        // State_Exit is never entered.
        if (!dontExit)
        {
            //设置退出方式和退出轨迹
            exitBeizer.Init(TransformBezierPoints(stopPoint, exitPoint, exitBezierPoints), 0.5f);
            exitBeizer.OnFinished(OnExitBezierFinished);
        }

        //设置击中后的运动方式和飞行轨迹
        hitBeizer.Init(TransformBezierPoints(stopPoint, hitPoint, hitBezierPoints), 0.5f);
        hitBeizer.OnFinished(OnHitBezierFinished);

        //设置为开始状态
        if (runSpeed > 0)
            SetState(State_Run);
        else
            SetState(State_Wait);
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="newState"></param>
    public void SetState(int newState)
    {
        // Entering a state only sets up animation, timers and spin values; the per-frame movement
        // for each state lives in Update. Exit reuses runClip.
        curState = newState;
        switch (curState)
        {
            case State_Run:
                if (ani != null && runClip != null)
                    ani.Play(runClip.name);
                break;
            case State_Wait:
                // curTime restarts here, so waitTime counts from each arrival at the stop point.
                curTime = 0;
                if (ani != null && standClip != null)
                    ani.Play(standClip.name);

                waitForAniTimer = waitForAniTime;
                playedWaitSpecialAni = false;
                break;
            case State_Exit:
                if (ani != null && runClip != null)
                    ani.Play(runClip.name);
                break;
            case State_Hit:
                if (ani != null && flyClip != null)
                {
                    ani.Play(flyClip.name);
                }
                if (RotWhenHited)
                {
                    curRotAngle = 0;
                    curRotSpeed = rotSpeed;
                    // The spin axis is taken from rotCenter.forward at the moment of the hit, so
                    // RotWhenHited needs rotCenter assigned.
                    rotAxis = rotCenter.forward;
                }
                break;
        }
    }

    /// <summary>
    /// 运动曲线更新完成回调
    /// </summary>
    private void OnRunBezierFinished(float error_value)
    {
        SetState(State_Wait);
    }

    /// <summary>
    /// 运动曲线更新完成退出
    /// </summary>
    /// <param name="error_value"></param>
    private void OnExitBezierFinished(float error_value)
    {
        // Reaching the end of the exit path ends the obstacle by deactivating its GameObject.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 运动曲线更新完成退出
    /// </summary>
    /// <param name="error_value"></param>
    private void OnHitBezierFinished(float error_value)
    {
        // With hideAfterHitFin set, the obstacle stays active at the end of the hit path.
        if (!hideAfterHitFin)
            gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        // Movement, timers and spin all freeze while the game is not Running, since nothing
        // advances curTime or the curves then.
        if (Master.GameState == GameState.Running)
        {
            // Each curve is given the distance for this frame, speed times deltaTime; at runSpeed
            // 4 and 0.02 seconds that is 0.08 units along the path.
            if (curState == State_Run)
            {
                //更新运动轨迹
                self.position = runBeizer.GetPointAtDistance(runSpeed * Time.deltaTime);

                //更新朝向
                UpdateDirection();
            }
            else if (curState == State_Wait)
            {
                waitForAniTimer -= Time.deltaTime;
                // The special clip plays at most once per wait; ani must be assigned whenever
                // waitSpecialAni is set.
                if (!playedWaitSpecialAni && waitForAniTimer <= 0 && waitSpecialAni != null)
                {
                    ani.Play(waitSpecialAni.name);
                    playedWaitSpecialAni = true;
                }

                //不退场
                if (dontExit)
                    return;

                // With waitTime 2 at 60 frames per second, about 0.0167 is added each frame, so
                // after roughly 120 frames curTime reaches 2 and the next frame switches to Exit.
                if (curTime < waitTime)
                    curTime += Time.deltaTime;
                else
                {
                    //更新为退出状态
                    SetState(State_Exit);
                }
            }
            else if (curState == State_Exit)
            {
                //更新运动轨迹
                self.position = exitBeizer.GetPointAtDistance(exitSpeed * Time.deltaTime);

                //更新朝向
                UpdateDirection();
            }
            else if (curState == State_Hit)
            {
                //更新运动轨迹
                self.position = hitBeizer.GetPointAtDistance(hitSpeed * Time.deltaTime);

                //更新朝向
                UpdateDirection();
                if (RotWhenHited)
                {
                    // curRotSpeed is applied each frame as whole degrees, while only its growth is
                    // scaled by time. With rotSpeed 10, rotAccSpeed 5 and rotAngle 50, the frames
                    // add about 10.08, 20.2, 30.4, 40.6 and 50.8, so the turn stops after five
                    // frames.
                    if (rotAngle > 0 && curRotAngle < rotAngle)
                    {
                        curRotSpeed += rotAccSpeed * Time.deltaTime;
                        curRotAngle += curRotSpeed;
                        self.rotation *= Quaternion.AngleAxis(curRotSpeed, rotAxis);
                    }
                    // For a negative rotAngle this branch keeps turning for as long as curRotAngle
                    // stays above rotAngle.
                    if (rotAngle < 0 && curRotAngle > rotAngle)
                    {
                        curRotSpeed += rotAccSpeed * Time.deltaTime;
                        curRotAngle += curRotSpeed;
                        self.rotation *= Quaternion.AngleAxis(curRotSpeed, rotAxis);
                    }
                }
            }
        }    
    }

    /// <summary>
    /// 更新朝向
    /// </summary>
    private void UpdateDirection()
    {
        if (isChangeDir)
        {
            // Faces the object along the step from pre_pos to its new position, keeping world up;
            // pre_pos is then taken from target.
            self.rotation =  Quaternion.LookRotation((self.position - pre_pos).normalized, Vector3.up);
            pre_pos = target.position;
        }
    }

    /// <summary>
    /// 被击中
    /// </summary>
    public void OnHurt()
    {
        // Hits count only while waiting at the stop point; during Run, Exit or an earlier hit the
        // call does nothing.
        if (curState == State_Wait)
        {
            SetState(State_Hit);
        }
    }
}
