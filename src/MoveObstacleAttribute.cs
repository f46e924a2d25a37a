/*
 * Moves an obstacle's child back and forth between its start and the offset PointB, in world or
 * local space, and supplies timing to KeyframeAnimAttribute. After Init and Reset, the first
 * Update captures pointA and pointB from Self, and later calls move the child each frame. A
 * non-looping move stops at B and notifies the owning obstacle. Under keyframe activation, Update
 * waits for the set time, plays the keyframe clip with the run clip queued, and holds the child
 * still while that clip plays. A separate Init and UpdateLocalPos path computes time-based offsets
 * without moving any transform.
 */
using UnityEngine;

[System.Serializable]
public class MoveObstacleAttribute
{
    public Transform Self;                      //障碍物自身的Transform，通常和初始化障碍物脚本挂一起
    public Transform child = null;              //障碍物要移动的子对象的Transform
    public MoveSpaceType spaceType;             //相对世界位置移动、相对局部位置移动
    /// <summary>
    /// World-space endpoints taken from Self and PointB. PointB itself is an offset in Self's
    /// frame, rotated by Self.rotation.
    /// </summary>
    public Vector3 pointA;
    public Vector3 pointB;
    public Vector3 PointA = new Vector3(0, 0, 2);  //移动的起始位置点
    public Vector3 PointB = new Vector3(0, 0, -2); //移动的目标位置点
    public float Speed = 3;                     //移动速度
    public float MinDis = 0.2f;                 //移动点间最小的判定距离
    public bool isLoop = true;                  //是否循环
    public float RoationSmooth = 5;             //是否设置随着路线变化方向
    private bool A_B = false;                   //是否切换AB点 
    private float dis;
    /// <summary>
    /// Last facing direction; QTemp holds the rotation built from it.
    /// </summary>
    private Vector3 TempPos;
    private Quaternion QTemp;

    public ActiveType activeType = ActiveType.距离激活;
    public float ActiveDistance = 50;             //激活区域， 距离激活类型时生效
    public bool openDistanceMode = false;

    private bool enableMove = true;               //当isLoop为false时，完成一次移动后设为false，使障碍物停止
    public Transform triggerTarget = null;
    public KeyframeAnimAttribute keyframeAttribute = null;

    private ObstacleComponent targetObs;
    private ObstacleContainer container;
    /// <summary>
    /// Seconds since Reset, used to delay the keyframe clip.
    /// </summary>
    private float time;
    private bool keyframeAnimPlayed = false;

    /// <summary>
    /// Set only by Reset; until then Update does not capture the endpoints or place the child.
    /// </summary>
    bool start;
    
    //画最大包围盒
    public void DrawGizmos()
    {
        if (child)
        {
            Gizmos.color = Color.yellow;
            // In local mode the endpoints are recomputed from the current transform; in world mode
            // the last stored pair is drawn.
            if (spaceType == MoveSpaceType.相对局部位置移动)
            {
                pointA = Self.position;
                pointB = Self.rotation * PointB + Self.position;
            }
            Gizmos.DrawLine(pointA, pointB);
        }
    }

    //初始化算法
    public void Init(ObstacleComponent obs, Transform child)
    {
        targetObs = obs;
        Self = obs.transform;
        this.child = child;
    }

    /// <summary>
    /// 初始化container
    /// </summary>
    /// <param name="container"></param>
    public void Init(ObstacleContainer container)
    {
        // A container moves itself, so child and Self are the same transform.
        this.container = container;
        Self = container.transform;
        child = Self;
    }
    
    //状态重置
    public void Reset()
    {
        A_B = false;
        enableMove = true;
        start = true;
        time = 0f;
        keyframeAnimPlayed = false;
    }

    //关键帧动画算法
    public void KeyFrameAnimLogic(Transform trans, Animation anim)
    {
        // a is the travel time from A to B; a distance of 4 at Speed 2 gives 2 s, and Speed 0
        // gives 0.
        float a = Speed != 0 ? Vector3.Distance(pointA, pointB) / Speed : 0f;
        // Clamps the start time into 0..a and stops playerSpeed from going negative.
        if (keyframeAttribute.time < 0) keyframeAttribute.time = 0;
        else if (keyframeAttribute.time > a) keyframeAttribute.time = a;
        if (keyframeAttribute.playerSpeed < 0) keyframeAttribute.playerSpeed = 0;

        float endTime;
        float keyframeAnimLength = 0f;
        if (keyframeAttribute.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
        {
            if (!string.IsNullOrEmpty(keyframeAttribute.keyframeAnimName))
            {
                // Reaction time minus the clip share before the key frame, floored at 0. A 0.5 s
                // reaction, a 1.2 s clip and keyframe 10 of 30 give 0.5 - 0.4 = 0.1.
                keyframeAnimLength = PlayerControl.Instance.respondTime - anim[keyframeAttribute.keyframeAnimName].length * keyframeAttribute.keyframe / keyframeAttribute.totalFrame;
            }
            else keyframeAnimLength = PlayerControl.Instance.respondTime;

            if (keyframeAnimLength < 0f) keyframeAnimLength = 0f;
        }
        else keyframeAnimLength = PlayerControl.Instance.respondTime;

        //障碍物移动动画有可能小于人物相应的时间
        if (keyframeAttribute.time + keyframeAnimLength > a)
        {
            endTime = a;
        }
        else endTime = keyframeAttribute.time + keyframeAnimLength;

        // The obstacle's offset at endTime along PointB's direction; Speed 3 and endTime 1 give 3
        // units. keyframeAttribute then projects this point onto the track, so it must not be
        // null.
        keyframeAttribute.position = PointB.normalized * Speed * endTime;
        keyframeAttribute.KeyFrameAnimLogic(trans, anim);
    }


    //移动逻辑
    public void Update()
    {
        if (start)
        {
            start = false;
            pointA = Self.position;
            pointB = Self.rotation * PointB + Self.position;
            if (child)
            {
                child.position = Self.position;
            }
        }

        if (!enableMove) return;

        if (child)
        {
            // For keyframe activation, the child keeps moving until time reaches
            // keyframeAttribute.time, then returns early every frame while the keyframe clip
            // plays.
            if (activeType == ActiveType.关键帧激活 && keyframeAttribute.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
            {
                if (!keyframeAnimPlayed)
                {
                    time += Time.deltaTime;
                    if (time >= keyframeAttribute.time)
                    {
                        targetObs.anim.Play(keyframeAttribute.keyframeAnimName);
                        targetObs.anim.PlayQueued(keyframeAttribute.runAnimName);
                        keyframeAnimPlayed = true;
                    }
                }
                if (!string.IsNullOrEmpty(keyframeAttribute.keyframeAnimName) && targetObs.anim.IsPlaying(keyframeAttribute.keyframeAnimName)) return;
            }
            if (spaceType == MoveSpaceType.相对世界位置移动)
            {
                UpdateMoveSpaceWorld();
            }
            else
            {
                UpdateMoveSpaceSelf();
            }
        }
    }

    //相对世界位置移动的更新逻辑
    private void UpdateMoveSpaceWorld()
    {
        if (!A_B)//是否切换AB
        {
            // Moves Speed * deltaTime along A to B in world axes.
            child.Translate((pointB - pointA).normalized * Speed * Time.deltaTime, Space.World);

            // A dot product of zero or less means the child has reached or overshot B, so it is
            // snapped onto B.
            if (Vector3.Dot((pointB - pointA), (pointB - child.position)) <= 0)
            {
                child.position = pointB;
                if (isLoop)
                {
                    A_B = true; //切换到由B点出发
                }
                else
                {
                    enableMove = false;
                    // A non-looping move ends here: movement stops until Reset, and the owning
                    // obstacle is told it arrived.
                    if (targetObs != null) targetObs.onGetTargetPos();
                    return;
                }
            }
        }
        else
        {
            child.Translate((pointA - pointB).normalized * Speed * Time.deltaTime, Space.World);

            if (Vector3.Dot((pointA - pointB), (pointA - child.position)) <= 0)
            {
                child.position = pointA;
                A_B = false;//切换到由A点出发
            }
        }
        TempPos = A_B ? (pointA - pointB) : (pointB - pointA);
        // A zero direction keeps the previous QTemp, since LookRotation needs a non-zero vector.
        if (TempPos != Vector3.zero) QTemp = Quaternion.LookRotation(TempPos.normalized); //根据移动方向设置旋转方向
        // A RoationSmooth of 0 or less turns facing off.
        if (RoationSmooth > 0)
            child.rotation = Quaternion.Lerp(child.rotation, QTemp, Time.deltaTime * RoationSmooth); //是否平滑旋转
    }

    //相对局部位置移动的更新逻辑
    private void UpdateMoveSpaceSelf()
    {
        if (!A_B)
        {
            // Moves along the child's own axes, and the end is detected from localPosition against
            // PointB.
            child.Translate(PointB.normalized * Speed * Time.deltaTime, Space.Self);
            if (Vector3.Dot((PointB), (PointB - child.localPosition)) <= 0)
            {
                child.localPosition = PointB;
                if (isLoop)
                {
                    A_B = true;
                }
                else
                {
                    enableMove = false;

                    if (targetObs != null) targetObs.onGetTargetPos();
                    return;
                }
            }
        }
        else
        {
            child.Translate(-PointB.normalized * Speed * Time.deltaTime, Space.Self);
            // The return leg ends once localPosition no longer lies ahead along PointB; the child
            // is then snapped to the local origin, which serves as A here.
            if (Vector3.Dot((PointB), (child.localPosition)) <= 0)
            {
                child.localPosition = Vector3.zero;
                A_B = false;
            }
        }

        TempPos = A_B ? -PointB : PointB;
        if (TempPos != Vector3.zero) QTemp = Quaternion.LookRotation(TempPos.normalized);
        if (RoationSmooth > 0)
            child.localRotation = Quaternion.Lerp(child.localRotation, QTemp, Time.deltaTime * RoationSmooth);
    }



    public void OnBecameVisible()
    {
        // Sends the child back to Self's position without changing direction or timers.
        child.position = Self.position;
    }

    //反序列化
    public void Deserialize(ObstacleComponentFieldInfoData obsInfo, Transform parent)
    {
        spaceType = (MoveSpaceType)obsInfo.spaceType;
        pointA = obsInfo.moveStart;
        pointB = obsInfo.moveEnd;
        PointB = obsInfo.PointB;
        Speed = obsInfo.moveSpeed;
        RoationSmooth = obsInfo.rotationSmooth;
        spaceType = (MoveSpaceType)obsInfo.spaceType;
        ActiveDistance = obsInfo.activeDistance;
        openDistanceMode = obsInfo.openDistanceMode;
        isLoop = obsInfo.isLoop;
        keyframeAttribute = obsInfo.keyframeAttribute;
        activeType = (ActiveType)obsInfo.activeType;
        // Trigger activation builds or reuses a trigger box under parent, placed and sized from
        // the saved data, put on the Obstacle layer, and given an ActiveTrigger.
        if (activeType == ActiveType.触发器激活)
        {
            if (triggerTarget == null)
            {
                triggerTarget = new GameObject("Trigger_Box").transform;
            }
            triggerTarget.parent = parent;
            triggerTarget.localPosition = obsInfo.triggerTargetInfo.localPosition;
            triggerTarget.localRotation = obsInfo.triggerTargetInfo.localRotation;
            triggerTarget.localScale = obsInfo.triggerTargetInfo.localScale;
            BoxCollider triggerBox = triggerTarget.gameObject.AddComponent<BoxCollider>();
            triggerBox.center = obsInfo.triggerTargetInfo.center;
            triggerBox.size = obsInfo.triggerTargetInfo.size;
            triggerBox.isTrigger = true;
            triggerBox.gameObject.layer = LayerMask.NameToLayer("Obstacle");

            triggerBox.gameObject.AddComponent<ActiveTrigger>();
        }
    }
    /// <summary>
    /// 反序列化
    /// </summary>
    /// <param name="obsInfo"></param>
    public void Deserialize(ObstacleContainerFieldInfoData obsInfo)
    {
        // Containers load no spaceType, keyframeAttribute or trigger, so those keep their current
        // values.
        pointA = obsInfo.moveStart;
        pointB = obsInfo.moveEnd;
        PointB = obsInfo.PointB;
        Speed = obsInfo.moveSpeed;
        RoationSmooth = obsInfo.rotationSmooth;
        ActiveDistance = obsInfo.activeDistance;
        openDistanceMode = obsInfo.openDistanceMode;
        isLoop = obsInfo.isLoop;
        activeType = (ActiveType)obsInfo.activeType;
    }


    //----------------------------------条件触发之外的方法----------------------------
    private float moveTimer; //从开始到现在移动的时间
    private float Duration;  //移动的最大时间
    public void Init(Transform tr, Transform child)
    {
        // Time-based path: A_B true means the outbound leg here. Duration is the distance over
        // Speed, so 6 units at Speed 3 gives 2 s, and Speed 0 gives 0.
        Self = tr;
        this.child = child;
        pointA = Self.position;
        pointB = Self.rotation * PointB + Self.position;
        if (child)
        {
            child.position = Self.position;
        }
        moveTimer = 0;
        if (Speed != 0)
            Duration = Vector3.Distance(pointB, pointA) / Speed;
        else 
            Duration = 0f;
        A_B = true;
    }

    /// <summary>
    /// moveTimer counts up to Duration and, when looping, back down to 0. Returns true only when a
    /// non-looping move has reached the end.
    /// </summary>
    public bool UpdateLocalPos(ref Vector3 localOffsetPos)
    {
        if (A_B)
        {
            moveTimer += Time.deltaTime;
            localOffsetPos = GetLocalPos(moveTimer);
            if (moveTimer >= Duration)
            {
                localOffsetPos = GetLocalPos(Duration);
                if (isLoop)
                {
                    A_B = false;
                    moveTimer = Duration;
                }
                else
                {
                    return true;
                }
            }
        }
        else
        {
            moveTimer -= Time.deltaTime;
            localOffsetPos = GetLocalPos(moveTimer);
            if (moveTimer <= 0f)
            {
                moveTimer = 0f;
                localOffsetPos = Vector3.zero;
                A_B = true;
            }
        }
        return false;
    }

    /// <summary>
    /// Linear share of PointB, rotated by the child's rotation; moveTimer 1 of Duration 2 gives
    /// half of PointB, and Duration 0 gives a zero offset.
    /// </summary>
    private Vector3 GetLocalPos(float moveTimer)
    {
        if (Duration == 0f) return Vector3.zero;
        return child.rotation * PointB * moveTimer / Duration;
    }
}
