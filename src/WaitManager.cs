/*
 * Holds a container of preloading lists, a one-shot camera-shake trigger, a spline-driven obstacle
 * mover and a road-mode switch trigger. SplineObstacleAttribute turns its control transforms into
 * a SplineObstacleInterpolator through SetupSplineInterpolator. Update or UpdateLocalPos then
 * advance updateTime by deltaTime times speed and sample the position and rotation at that time.
 * Init or Reset must run before either of them, since those calls fetch the interpolator.
 * Deserialize rebuilds the control transforms from saved data, and SwitchRoadMode changes shared
 * PlayerControl, LevelModelManager and CatFollowManager state when the player enters it.
 */
using BoonieBearPot;
using ValbeVo;
using UnityEngine;

using System.Collections.Generic;
using DG.Tweening;
using System;

#region 预加载数据结构

/// <summary>
/// 预加载数据结构
/// </summary>
public class PreloadingData
{
    public List<PreloadingBuildData> buildDataList = new List<PreloadingBuildData>();
    public List<PreloadingObstacleData> obstacleDataList = new List<PreloadingObstacleData>();
}
#endregion

/// <summary>
/// 震动摄像机
/// </summary>
public class ShakeCameraTrigger : MonoBehaviour {
    /// <summary>
    /// 震动时间
    /// </summary>
    public float shakeTime;
    /// <summary>
    /// 震动强度
    /// </summary>
    public float shakeIntensity;
    /// <summary>
    /// 防守打怪中触发
    /// </summary>
    [DortanorInspectorLabel("防守打怪中使用")]
    public bool useForDefend = false;
    /// <summary>
    /// 防守打怪中震动摄像机触发
    /// </summary>
    [DortanorInspectorLabel("防守打怪中启动时间")]
    public float appearTime = 5.0f;
    [DortanorInspectorHide]
    public int containerId = 0;

    /// <summary>
    /// Set after the first player hit so the shake fires once; only Init clears it again.
    /// </summary>
    private bool isTriggered = false;
    private void OnTriggerEnter(Collider col)
    {
        if (isTriggered) return;        
        // Triggers marked for defence never shake on contact; they are driven through OnStart
        // instead.
        if (useForDefend) return;
        if (col.CompareTag("Player"))
        {
            CameraFollow.Instance.ShakeCamera(shakeIntensity, shakeTime);
            isTriggered = true;
        }
    }

    /// <summary>
    /// Shakes unconditionally, ignoring both isTriggered and useForDefend, and does not set the
    /// once-only flag.
    /// </summary>
    public void OnStart() 
    {
        CameraFollow.Instance.ShakeCamera(shakeIntensity, shakeTime);
    }

    public void Init()
    {
        isTriggered = false;
    }
}

/// <summary>
/// 障碍物数据
/// </summary>
[System.Serializable]
public class SplineObstacleAttribute
{
    #region 成员变量

    public float speed = 1;
    /// <summary>
    /// Total spline time; control points are spread across it, and updateTime wraps or stops when
    /// it reaches this value.
    /// </summary>
    public float Duration = 10;
    public ObstacleWrapMode WrapMode = ObstacleWrapMode.ONCE;
    public bool isLoop = false;
    public bool AutoClose = true;
    public bool isRot2 = false;

    [HideInInspector]
    public bool HideOnExecute = true;
    [HideInInspector]
    public bool drawGizmos = true;
    /// <summary>
    /// With 关键帧激活, Update also runs the timed keyframe animation before moving.
    /// </summary>
    public ActiveType activeType = ActiveType.距离激活;
    public float ActiveDistance = 50;
    private bool enableMove = true;
    /// <summary>
    /// When set, spline points use localPosition, and DrawGizmos offsets sampled points by the
    /// first control point's world position.
    /// </summary>
    public bool isLocal = false;

    #endregion

    #region 变量

    /// <summary>
    /// 自身
    /// </summary>
    public Transform Self;
    /// <summary>
    /// 孩子
    /// </summary>
    public Transform Child;
    /// <summary>
    /// 样条控制点
    /// </summary>
    private SplineObstacleInterpolator mSplineInterp;

    /// <summary>
    /// 变换的坐标
    /// </summary>
    public Transform[] mTransforms;
    /// <summary>
    /// 关键帧动画数据
    /// </summary>
    public KeyframeAnimAttribute keyframeAttribute;

    public bool openDistanceMode;
    public Transform triggerTarget;
    /// <summary>
    /// Seconds counted toward keyframeAttribute.time; only advanced until the keyframe animation
    /// has been started.
    /// </summary>
    private float time;
    private bool keyframeAnimPlayed;
    private ObstacleComponent targetObs;
    /// <summary>
    /// Position along the spline in the same units as Duration, advanced by deltaTime times speed
    /// rather than by raw seconds.
    /// </summary>
    public float updateTime;
    #endregion

    #region 方法

    /// <summary>
    /// The interpolator is found and filled only on the first call; later calls keep the old spline
    /// points even if mTransforms changed, while Reset rebuilds them. Self must carry a
    /// SplineObstacleInterpolator, because the as-cast yields null otherwise.
    /// </summary>
    public void Init(Transform tr, Transform child)
    {
        Self = tr;
        Child = child;
        if (mSplineInterp == null)
        {
            mSplineInterp = Self.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
            SetupSplineInterpolator(mSplineInterp, mTransforms);
            mSplineInterp.StartInterpolation(true, WrapMode);
        }
        enableMove = true;
        updateTime = 0;

        drawGizmos = true;
        targetObs = tr.GetComponent<ObstacleComponent>();
    }

    /// <summary>
    /// Rebuilds the spline whenever Self is set, rewinds both timers and re-arms the keyframe
    /// animation and movement.
    /// </summary>
    public void Reset()
    {
        if (Self != null)
        {
            updateTime = 0;
            if (mSplineInterp == null)
                mSplineInterp = Self.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator;
            SetupSplineInterpolator(mSplineInterp, mTransforms);
            mSplineInterp.StartInterpolation(true, WrapMode);
        }

        time = 0;
        keyframeAnimPlayed = false;
        enableMove = true;
    }

    public void Update()
    {
        // The keyframe branch needs keyframeAttribute and targetObs.anim to be set, since both are
        // read without checks.
        if (activeType == ActiveType.关键帧激活 && keyframeAttribute.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
        {
            if (!keyframeAnimPlayed)
            {
                time += Time.deltaTime;
                if (time >= keyframeAttribute.time)
                {
                    // The keyframe clip starts at once and the run clip is queued to follow when
                    // it ends.
                    targetObs.anim.Play(keyframeAttribute.keyframeAnimName);
                    targetObs.anim.PlayQueued(keyframeAttribute.runAnimName);
                    keyframeAnimPlayed = true;
                }
            }

            // While the keyframe clip plays, the method returns before moving, so updateTime is
            // frozen and the obstacle holds its place.
            if (!string.IsNullOrEmpty(keyframeAttribute.keyframeAnimName) && targetObs.anim.IsPlaying(keyframeAttribute.keyframeAnimName))
                return;
        }

        if (!enableMove) return;

        Child.position = getPointAtTime(updateTime);

        if (isRot2)
        {
            // Builds the rotation that turns the current position vector toward the point 0.02
            // ahead, with both taken as directions from the world origin.
            Child.localRotation = Quaternion.FromToRotation(Child.position, getPointAtTime(updateTime + 0.02f));
        }
        else
        {
            Child.rotation = GetQuaternionAtTime(updateTime);
        }

        // With speed 2 and a 0.02 s frame, updateTime grows by 0.04 per frame, so Duration 10 is
        // covered in 5 seconds.
        updateTime += Time.deltaTime * speed;
        if (updateTime >= Duration)
        {
            if (isLoop)
            {
                // Subtracting keeps the overshoot: at Duration 10, an updateTime of 10.03 becomes
                // 0.03 rather than 0.
                updateTime -= Duration;
            }
            else
            {

                // A one-way run reports arrival once, then stops moving until Init or Reset sets
                // enableMove again.
                if (targetObs != null)
                    targetObs.onGetTargetPos();
                enableMove = false;
            }
        }
    }

    public void SetupSplineController(Transform[] tans)
    {
        mTransforms = tans;
    }

    public void Clear()
    {
        mTransforms = null;
    }

    #region DrawGizmos 方法
    /// <summary>
    /// Rebuilds the spline on tr's interpolator on every call, then draws green segments sampled
    /// every 0.01 time units. For Duration 10 that is about 1000 segments starting from the first
    /// control point.
    /// </summary>
    public void DrawGizmos(Transform tr)
    {
        if (!drawGizmos || mTransforms == null || mTransforms.Length < 2) {            
            return;
        }

        // A single missing control point skips the whole drawing.
        for (int i=0;i<mTransforms.Length;i++)
        {
            if (mTransforms[i]==null)
            {
                return;
            }
        }

        SplineObstacleInterpolator inp = (tr.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator);
        SetupSplineInterpolator(inp,mTransforms);
        inp.StartInterpolation(false, WrapMode);


        Vector3 Last = mTransforms[0].position;
        float t=0;
        while (t < Duration)
        {
            t += 0.01f;
            Vector3 now = inp.GetHermiteAtTime(t);
            if (isLocal)
            {
                now += mTransforms[0].position;
            }
            Gizmos.color = Color.green;
            Gizmos.DrawLine(Last,now);
            Last = now;
        }
    }

    #endregion

    //设置插值节点
    private void SetupSplineInterpolator(SplineObstacleInterpolator interp, Transform[] trans)
    {
        interp.Reset();
        // With Duration 10 and 5 points, AutoClose gives sections of 2 (keys at 0,2,4,6,8, closing
        // at 10); otherwise it gives 2.5 (keys at 0 to 10). With one point and AutoClose off, the
        // divisor is zero.
        float sectionTime = AutoClose ? Duration / trans.Length : Duration / (trans.Length - 1);
        Quaternion q = Quaternion.identity;
        for (int i = 0; i < trans.Length; i++)
        {
            // Each key faces the next point using its own up vector. The last key faces the first
            // point when closing; otherwise it keeps the previous segment's facing, because q
            // carries over.
            if (i != trans.Length - 1) q = Quaternion.LookRotation(trans[i + 1].position - trans[i].position, trans[i].up);
            else if(AutoClose) q = Quaternion.LookRotation(trans[0].position - trans[i].position, trans[i].up);
            interp.AddPoint(isLocal ? trans[i].localPosition : trans[i].position, q, sectionTime * i,
                new Vector2(0, 1));
        }
        // The closing segment ends at sectionTime × count, which equals Duration.
        if (AutoClose) interp.SetAutoCloseMode(sectionTime * trans.Length); 
    }

    /// <summary>
    /// 根据时间比例获取位置
    /// </summary>
    /// <param name="percent"></param>
    /// <returns></returns>
    public Vector3 getPoint(float percent)
    {
        // Percent is a fraction of Duration: 0.5 with Duration 10 samples time 5.
        return mSplineInterp.GetHermiteAtTime(percent * Duration);
    }

    /// <summary>
    /// 根据时间获取位置
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public Vector3 getPointAtTime(float time)
    {
        return mSplineInterp.GetHermiteAtTime(time);
    }

    /// <summary>
    /// 根据时间比例获取四元数
    /// </summary>
    /// <param name="percent"></param>
    /// <returns></returns>
    public Quaternion getQuaternion(float percent)
    {
        return mSplineInterp.GetQuaternionAtTime(percent * Duration);
    }

    /// <summary>
    /// 根据时间获取四元数
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public Quaternion GetQuaternionAtTime(float time)
    {
        return mSplineInterp.GetQuaternionAtTime(time);
    }

    #region ContextMenu 方法
    [ContextMenu("rename children")]
    void RenameChildren()
    {
        for (int i = 0; i < mTransforms.Length; i++)
        {
            // D2 pads to two digits, giving pivot01, pivot02 and so on; a hundredth point gets
            // three digits.
            mTransforms[i].name = "pivot" + string.Format("{0:D2}", (i + 1));
        }
    }

    [ContextMenu("Sort children")]
    void Sort()
    {
        // Ranks each transform by how many names carry a smaller number. For ScenePoint__3, __1,
        // __2 the ranks are 2, 0, 1, so the order becomes 1, 2, 3. Two equal numbers get the same
        // rank, so one overwrites the other and leaves an empty slot.
        string[] vStr = new string[mTransforms.Length];
        int[] vNum = new int[mTransforms.Length];
        for (int i = 0; i < mTransforms.Length; i++)
        {
            string s = mTransforms[i].name;
            int id = 0;
            for (int j = 0; j < mTransforms.Length; j++)
            {
                if (CompareString(s, mTransforms[j].name) > 0)
                {
                    id++;
                }
            }
            vNum[i] = id;
            DortanorLog.Log("id:" + id);
        }

        Transform[] temp = new Transform[mTransforms.Length];
        for (int i = 0; i < mTransforms.Length; i++)
            temp[vNum[i]] = mTransforms[i];

        mTransforms = null;

        mTransforms = temp;
    }

    int CompareString(string strA, string strB)
    {

        // Parses everything after the prefix as an integer and never returns 0; equal numbers
        // compare as -1.
        if (int.Parse(strA.Substring("ScenePoint__".Length)) > int.Parse(strB.Substring("ScenePoint__".Length))) return 1;
        return -1;
    }


    [ContextMenu("Inverse")]
    void Inverse()
    {
        // Reversing the control order reverses the direction of travel once the spline is rebuilt.
        Transform[] temp = new Transform[mTransforms.Length];
        for (int i = 0; i < mTransforms.Length; i++)
        {
            temp[mTransforms.Length - i - 1] = mTransforms[i];
        }
        mTransforms = null;                    
        mTransforms = temp;
    }
    #endregion

    /// <summary>
    /// Needs mTransforms to be non-null, since the old control objects are destroyed first.
    /// splineNodeRot is read by the same index as splineNodePos, so it must be at least as long.
    /// </summary>
    public void Deserialize(ObstacleComponentFieldInfoData obsInfo, Transform trans)
    {
        isLoop = obsInfo.isLoop;
        AutoClose = obsInfo.AutoClose;
        isRot2 = obsInfo.isRot2;
        speed = obsInfo.moveSpeed;
        ActiveDistance = obsInfo.activeDistance;
        openDistanceMode = obsInfo.openDistanceMode;
        keyframeAttribute = obsInfo.keyframeAttribute;


        for (int i=0;i<mTransforms.Length;i++)
        {
            UnityEngine.Object.DestroyImmediate(mTransforms[i].gameObject);
        }
        mTransforms = new Transform[obsInfo.splineNodePos.Length];
        for (int i = 0; i < mTransforms.Length; i++)
        {
            GameObject temp = new GameObject();
            mTransforms[i] = temp.transform;
            mTransforms[i].parent = trans;
            mTransforms[i].localPosition = obsInfo.splineNodePos[i];
            mTransforms[i].localRotation = obsInfo.splineNodeRot[i];
            mTransforms[i].name = "pivot" + string.Format("{0:D2}", (i + 1));
        }

        activeType = (ActiveType)obsInfo.activeType;
        // Trigger_Box is created once and reused, but each call adds another BoxCollider and
        // ActiveTrigger to it.
        if (activeType == ActiveType.触发器激活)
        {
            if (triggerTarget == null)
            {
                GameObject temp = new GameObject("Trigger_Box");
                triggerTarget = temp.transform;
            }

            triggerTarget.parent = trans;
            triggerTarget.localPosition = obsInfo.triggerTargetInfo.localPosition;
            triggerTarget.localRotation = obsInfo.triggerTargetInfo.localRotation;
            triggerTarget.localScale = obsInfo.triggerTargetInfo.localScale;

            BoxCollider box = triggerTarget.gameObject.AddComponent<BoxCollider>();
            box.center = obsInfo.triggerTargetInfo.center;
            box.size = obsInfo.triggerTargetInfo.size;
            box.isTrigger = true;
            box.gameObject.layer = LayerMask.NameToLayer("Obstacle");
            box.gameObject.AddComponent<ActiveTrigger>();
        }
    }

    /// <summary>
    /// Unlike the component overload, this one copies no keyframe data, accepts a null mTransforms,
    /// adds the interpolator when it is missing and builds no trigger box.
    /// </summary>
    public void Deserialize(ObstacleContainerFieldInfoData obsInfo, Transform trans)
    {
        isLoop = obsInfo.isLoop;
        AutoClose = obsInfo.AutoClose;
        isRot2 = obsInfo.isRot2;
        speed = obsInfo.moveSpeed;
        ActiveDistance = obsInfo.activeDistance;
        openDistanceMode = obsInfo.openDistanceMode;
        if (mTransforms != null)
        {
            for (int i = 0; i < mTransforms.Length; i++)
            {
                UnityEngine.Object.DestroyImmediate(mTransforms[i].gameObject);
            }
        }
        if (!trans.GetComponent<SplineObstacleInterpolator>())
        {
            trans.gameObject.AddComponent<SplineObstacleInterpolator>();
        }

        mTransforms = new Transform[obsInfo.splineNodePos.Length];

        for (int i = 0; i < mTransforms.Length; i++)
        {
            GameObject temp = new GameObject();
            mTransforms[i] = temp.transform;
            mTransforms[i].parent = trans;
            mTransforms[i].localPosition = obsInfo.splineNodePos[i];
            mTransforms[i].localRotation = obsInfo.splineNodeRot[i];
            mTransforms[i].name = "pivot" + string.Format("{0:D2}", (i + 1));
        }

        activeType = (ActiveType)obsInfo.activeType;
    }

    /// <summary>
    /// Finds where the obstacle will be when the player must respond and stores it in trans's local
    /// space. With Duration 10 and speed 2 the run lasts 5 s. A keyframe at 3 s, a respondTime of
    /// 1, and a 2 s clip keyed at frame 15 of 30 give an interval of 0, so interTime is 3 and the
    /// spline is sampled at 6.
    /// </summary>
    public void KeyFrameAnimLogic(Transform trans, Animation anim)
    {
        SplineObstacleInterpolator SplineInterp = (trans.GetComponent(typeof(SplineObstacleInterpolator)) as SplineObstacleInterpolator);
        SetupSplineInterpolator(SplineInterp, mTransforms);
        SplineInterp.StartInterpolation(false, WrapMode);

        // Run length in real seconds; a speed of 0 gives 0, which clamps the keyframe time to 0.
        float time = speed != 0 ? Duration / speed : 0;
        // The clamps write back into keyframeAttribute itself, so the stored values change.
        if (keyframeAttribute.time < 0) keyframeAttribute.time = 0;
        else if (keyframeAttribute.time > time) keyframeAttribute.time = time;
        if (keyframeAttribute.playerSpeed < 0) keyframeAttribute.playerSpeed = 0;
        float interTime;

        float timeInterval = 0;
        if (keyframeAttribute.keyframeAnimType == KeyframeAnimType.行走循环加关键帧动画)
        {
            if (!string.IsNullOrEmpty(keyframeAttribute.keyframeAnimName))
            {
                timeInterval = PlayerControl.Instance.respondTime - anim[keyframeAttribute.keyframeAnimName].length * keyframeAttribute.keyframe / keyframeAttribute.totalFrame;
            }
            else
            {
                timeInterval = PlayerControl.Instance.respondTime;
            }
            // A keyframe later than the response window leaves no lead time rather than a negative
            // one.
            if (timeInterval < 0) timeInterval = 0;
        }
        else
            timeInterval = PlayerControl.Instance.respondTime;

        if (keyframeAttribute.time + timeInterval > time)
        {
            interTime = time;
        }
        else
            interTime = keyframeAttribute.time + timeInterval;
        
        keyframeAttribute.position = SplineInterp.GetHermiteAtTime(interTime * speed);
        // The inverse rotation of the offset gives a position relative to trans that ignores its
        // scale.
        keyframeAttribute.position = Quaternion.Inverse(trans.rotation) * (keyframeAttribute.position - trans.position);
        keyframeAttribute.KeyFrameAnimLogic(trans, anim);
    }

    /// <summary>
    /// Returns true once a one-way run reaches Duration. It does not stop: updateTime keeps
    /// growing, and every later call also returns true.
    /// </summary>
    public bool UpdateLocalPos(ref Vector3 localOffsetPos)
    {
        localOffsetPos = getPointAtTime(updateTime);
        // When the control points are not direct children of Self, the sample is turned by the
        // first point's rotation.
        if (Self != mTransforms[0].parent)
        {
            localOffsetPos = mTransforms[0].rotation * localOffsetPos;
        }
        updateTime += Time.deltaTime * speed;
        if (isLoop)
        {
            if (updateTime >= Duration)
                updateTime -= Duration;
        }
        else if (updateTime >= Duration)
        {
            return true;
        }

        return false;
    }

    #endregion
}

/// <summary>
/// 模式转换
/// </summary>
public class SwitchRoadMode : MonoBehaviour {

    public enum RoadType 
    {
        街道模式,
        河流模式,
        射击模式
    }

    public RoadType roadType;

    private void OnTriggerEnter(Collider collider)
    {
        // Both the object name and the tag must be "Player".
        if (collider.name == "Player" && collider.CompareTag("Player"))
        {
            PlayerControl.Instance.characterModelCtrl.Ride(roadType == RoadType.河流模式);
            if (roadType == RoadType.射击模式)
            {
                // Saves the current level type before switching to Enemy. A second 射击模式 trigger
                // while already Enemy stores Enemy as the saved type.
                LevelModelManager.Instance.preType = LevelModelManager.Instance.type;
                LevelModelManager.Instance.type = LevelType.Enemy;
                CatFollowManager.instance.cat1.SetActive(true);
                CatFollowManager.instance.cat2.SetActive(true);

                PlayerControl.Instance.characterModelCtrl.SetNormalController();
            }
            else
            {
                // Restoring happens only when leaving Enemy, so non-shooting triggers otherwise
                // leave the level type untouched.
                if (LevelModelManager.Instance.type == LevelType.Enemy)
                {
                    LevelModelManager.Instance.type = LevelModelManager.Instance.preType;
                    CatFollowManager.instance.cat1.SetActive(false);
                    CatFollowManager.instance.cat2.SetActive(false);

                    PlayerControl.Instance.characterModelCtrl.HideGun();

                }
            }

            if (roadType == RoadType.河流模式)
            {
                PlayerControl.Instance.shipsContrl.CreateCoat(false);
                PlayerControl.Instance.characterModelCtrl.SetRiverController();
            }
            else
                PlayerControl.Instance.shipsContrl.HideCoat();
            // Direction keys are enabled only in 街道模式; any other mode resets the track index to 0.
            PlayerControl.Instance.isDirKey = roadType == RoadType.街道模式;
            if (!PlayerControl.Instance.isDirKey)
            {
                PlayerControl.Instance.character.trackId = 0;
            }
        }
    }
}
