/*
 * Moves one pooled fish along its own randomised copy of a shared path, can switch it into a
 * turn-and-dash flee away from the player, and handles hits on it. Show() resets the fish and arms
 * Init. While the game is running, Update calls each phase method once per frame in a fixed order,
 * and each method runs only while its flag is set. Control passes along the flags: isInit, then
 * isCheckDistance, then isUpdateSpline together with isCheckLeave, then isFishRot, then
 * isUpdateLeave, then isUpdateSplineEnd, which returns the fish to the pool. The Catch methods
 * either award gold and remove the fish, or start a short hurt-material flash.
 */
using System.Collections.Generic;
using Howin;
using UnityEngine;

public class FishSplineControl : MonoBehaviour
{
    [HowinInspectorLabel("金币数量")]
    [HowinInspectorTag("金币")]
    public int goldNum = 0;

    /// <summary>
    /// Per-axis half-range of a random offset that Init adds to every kept path point after the
    /// first; an axis left at 0 is not jittered.
    /// </summary>
    [HowinInspectorLabel("路径点偏移")]
    public Vector3 posGap;

    /// <summary>
    /// Half-range of a random shift that Init adds to the time of every kept path point after the
    /// first.
    /// </summary>
    [HowinInspectorLabel("路径点时间偏移")]
    public float timeGap;

    /// <summary>
    /// Index passed to FishSplineManager.GetSplinePointList; an invalid index makes Init return and
    /// leaves the fish idle.
    /// </summary>
    [HowinInspectorLabel("路径控制器序号")]
    [HowinInspectorTag("进入")]
    public int splineInd = 0;

    /// <summary>
    /// Player distance at or below which UpdateDistance starts the path and the flee check.
    /// </summary>
    [HowinInspectorLabel("开始运动距离")]
    public float runDistanc = 100;

    /// <summary>
    /// Together with delayTimeMax, bounds the random delay that starts timeCurr below zero.
    /// </summary>
    [HowinInspectorLabel("延迟时间最小")]
    public float delayTimeMin;

    [HowinInspectorLabel("延迟时间最大")]
    public float delayTimeMax;

    /// <summary>
    /// Player distance at or below which CheckLeave calls StartLeave.
    /// </summary>
    [HowinInspectorTag("逃离")]
    [HowinInspectorLabel("开始逃离距离")]
    public float leaveDistanc = 20;

    /// <summary>
    /// Units per second of drift along the player's forward axis, added on top of the path
    /// position.
    /// </summary>
    [HowinInspectorLabel("曲线移动速度")]
    public float curveSpeed;

    /// <summary>
    /// Together with leaveMax, gives per-axis bounds of the flee target; x may be mirrored and z is
    /// added to the fish's current z.
    /// </summary>
    [HowinInspectorLabel("逃离的最近点点")]
    public Vector3 leaveMin;

    [HowinInspectorLabel("逃离的最远点点")]
    public Vector3 leaveMax;

    /// <summary>
    /// Bounds of the turn phase's duration.
    /// </summary>
    [HowinInspectorLabel("逃离掉头最小时间")]
    public float leaveRotTimeMin = 0.2f;

    [HowinInspectorLabel("逃离掉头最大时间")]
    public float leaveRotTimeMax = 0.6f;

    /// <summary>
    /// Bounds of the dash phase's duration.
    /// </summary>
    [HowinInspectorLabel("逃离行走最小时间")]
    public float leaveDisTimeMin = 0.4f;

    [HowinInspectorLabel("逃离行走最大时间")]
    public float leaveDisTimeMax = 0.8f;

    /// <summary>
    /// When true, the flee side is a coin flip; when false, it follows the sign of the fish's x
    /// position.
    /// </summary>
    [HowinInspectorLabel("逃离方向随机")]
    public bool leaveDir = true;

    /// <summary>
    /// Only consumed by catches in 奖励关 mode while IsRewardProb2 holds; otherwise one successful
    /// catch removes the fish.
    /// </summary>
    [HowinInspectorLabel("血量")]
    public int HP = 1;

    [HowinInspectorLabel("受伤时间")]
    public float hurtTime = 0.2f;

    /// <summary>
    /// leaveCurrTime and leaveTime serve the turn phase first, then the dash phase, and both are
    /// reset at the handoff.
    /// </summary>
    private float leaveCurrTime = 0;

    Vector3 leaveEndPos;
    Quaternion leaveEndQuat;
    Quaternion leaveStartQuat;
    float leaveTime;
    Vector3 leaveStartVec;

    /// <summary>
    /// Path clock; negative while the start delay runs, during which the path is not sampled.
    /// </summary>
    private float timeCurr;

    /// <summary>
    /// Owned by this fish and rebuilt in Init from copied points, so jitter never alters the shared
    /// spline's point list.
    /// </summary>
    private HowinSplineLogic logic = new HowinSplineLogic();
    private Transform trans;

    [HowinInspectorHide]
    public int fishId;

    [HowinInspectorHide]
    public FishCreatType creatType = FishCreatType.道路;

    private int curHP;

    private Material initMaterial;
    private SkinnedMeshRenderer renderer;

    private bool isHurt = false;
    private Material hurtMaterial;
    private float curHurtTime;
    private float curDelayTime;

    /// <summary>
    /// Needs a parent and a SkinnedMeshRenderer child. The hurt material is looked up by the
    /// parent's name with "(Clone)" stripped, so instantiated copies resolve the same way as their
    /// prefab.
    /// </summary>
    private void Awake()
    {
        trans = transform;

        renderer = trans.GetComponentInChildren<SkinnedMeshRenderer>();
        initMaterial = renderer.material;

        string name = trans.parent.name.Replace("(Clone)", "");
        hurtMaterial = FishHurtMaterialManager.Instance.GetHurtMaterial(name);
    }

    private bool isInit = false;
    private bool isCheckDistance = false;
    private bool isCheckLeave = false;

    private bool isFishRot = false;
    private bool isUpdateLeave = false;
    private bool isUpdateSpline = false;
    private bool isUpdateSplineEnd = false;

    /// <summary>
    /// Clears every phase flag and sets isInit, so the next running Update rebuilds the path from
    /// the fish's new spot. It also restores HP and the normal material, which lets a pooled fish
    /// be reused.
    /// </summary>
    public void Show()
    {
        isInit = true;
        isCheckDistance = false;
        isCheckLeave = false;

        isUpdateSpline = false;
        isFishRot = false;
        isUpdateLeave = false;
        isUpdateSplineEnd = false;

        distance = 0;

        // The local reset places the fish at its parent's origin; Init then treats the resulting
        // world position as the path's start.
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.Euler(0, 180f, 0);
        trans.localScale = Vector3.one;

        curHP = HP;

        isHurt = false;
        if (renderer.material == hurtMaterial)
            renderer.material = initMaterial;
    }

    /// <summary>
    /// Init runs first so a newly shown fish builds its path on that frame. CheckLeave runs before
    /// UpdateSpline, so a flee that starts this frame stops path motion at once. Each handoff (turn
    /// to dash, dash to end) takes effect within the same frame because the next phase's method
    /// runs later in the list.
    /// </summary>
    private void Update()
    {
        if (Master.GameState != GameState.Running)
            return;

        Init();
        UpdateDistance();
        CheckLeave();
        UpdateSpline();
        UpdateFishRot();
        UpdateLeave();
        UpdateSplineEnd();

        // After hurtTime seconds of flash, swaps back to the material cached in Awake.
        if (isHurt)
        {
            if (curHurtTime < hurtTime)
            {
                curHurtTime += Time.deltaTime;
            }
            else
            {
                isHurt = false;
                if(hurtMaterial)
                    renderer.material = initMaterial;
            }
        }
    }

    /// <summary>
    /// Copies only the non-control points of the shared spline and shifts them so the first point
    /// lands on the fish's current position. Every later point gets time and position jitter, with
    /// x kept inside the river. Example with riverHalfWidth 5: a jittered x of 6.2 is replaced by a
    /// random value in [0.8, 5], and -7 by one in [-5, -0.8].
    /// </summary>
    private void Init()
    {
        if (!isInit)
            return;

        isInit = false;

        float riverHalfWidth = FishSplineManager.instance.riverHalfWidth;

        HowinSpline spline = FishSplineManager.instance.GetSplinePointList(splineInd);
        // With no spline, isCheckDistance stays false, so the fish waits until the next Show.
        if (spline == null)
            return;
        List<HowinSplinePointVO> voList = spline.logic.pointList;

        List<HowinSplinePointVO> newVoList = new List<HowinSplinePointVO>();
        Vector3 randVec= Vector3.zero;

        Vector3 posDistance = trans.position - voList[0].pos;

        float[] timeList = new float[voList.Count];
        for (int i = 0; i < voList.Count; i++)
        {
            timeList[i] = voList[i].time;

            if (!voList[i].isControl)
            {
                HowinSplinePointVO vo = new HowinSplinePointVO(voList[i]);
                vo.pos += posDistance;

                // The first kept point is not jittered, so the path starts exactly at the fish.
                if (newVoList.Count != 0)
                {
                    if (timeGap != 0)
                    {
                        vo.time += Random.Range(-timeGap, timeGap);
                    }

                    if (posGap.x != 0 || posGap.y != 0 || posGap.z != 0)
                    {
                        randVec = Vector3.zero;
                        if (posGap.x != 0)
                        {
                            randVec.x = Random.Range(-posGap.x, posGap.x);
                        }

                        if (posGap.y != 0)
                        {
                            randVec.y = Random.Range(-posGap.y, posGap.y);
                        }

                        if (posGap.z != 0)
                        {
                            randVec.z = Random.Range(-posGap.z, posGap.z);
                        }

                        randVec = vo.pos + randVec;
                        if (randVec.x > riverHalfWidth)
                        {
                            randVec.x = Random.Range(riverHalfWidth * 0.16f, riverHalfWidth);
                        }
                        else if (randVec.x < -riverHalfWidth)
                        {
                            randVec.x = Random.Range(-riverHalfWidth, -riverHalfWidth * 0.16f);
                        }

                        vo.pos = randVec;
                    }
                }

                newVoList.Add(vo);
            }
        }


        // Duration is the time of the last kept point after jitter; the shared spline needs at
        // least one non-control point.
        logic.Init(spline.isClose, spline.isLoop, newVoList[newVoList.Count - 1].time, HowinSplineTimeType.空,
            newVoList.ToArray());

        
        timeCurr = 0;

        // Faces the point 0.08 time units ahead, with y flattened so the fish only yaws.
        trans.position = logic.GetPos(0);
        Vector3 lookAtVec = logic.GetPos(0.08f);
        lookAtVec.y = trans.position.y;
        trans.LookAt(lookAtVec);

        
        HowinSplineDraw iSplineDraw = GetComponent<HowinSplineDraw>();
        if (iSplineDraw != null)
        {
            iSplineDraw.logic = logic;
        }


        isCheckDistance = true;
    }

    /// <summary>
    /// Overwrites the path clock directly; a negative value puts the fish back into delay.
    /// </summary>
    public void RestoreTime(float restoreTime)
    {
        timeCurr = restoreTime;
    }

    /// <summary>
    /// One-shot trigger. A delay of 0.5 sets timeCurr to -0.5, so path sampling begins half a
    /// second later while the forward drift already runs.
    /// </summary>
    private void UpdateDistance()
    {
        if (!isCheckDistance)
            return;

        Vector3 vec = PlayerControl.Instance.trans.position;
        if (Vector3.Distance(vec, trans.position) <= runDistanc)
        {
            isCheckDistance = false;
            isUpdateSpline = true;

            curDelayTime = Random.Range(delayTimeMin, delayTimeMax);

            timeCurr = -curDelayTime;

            isCheckLeave = true;
        }
    }

    private void CheckLeave()
    {
        if (!isCheckLeave)
            return;

        Vector3 vec = PlayerControl.Instance.trans.position;
        if (Vector3.Distance(vec, trans.position) <= leaveDistanc)
        {
            StartLeave();
        }
    }
    /// <summary>
    /// Stops path motion, picks a target and arms the turn phase. Called either by the distance
    /// check or by StartAward.
    /// </summary>
    private void StartLeave()
    {
        isCheckLeave = false;

        isUpdateSpline = false;
        isFishRot = true;
       
        leaveEndPos.x = Random.Range(leaveMin.x, leaveMax.x);
        leaveEndPos.y = Random.Range(leaveMin.y, leaveMax.y);
        leaveEndPos.z = Random.Range(leaveMin.z, leaveMax.z);

        // && binds before ||, so x is negated when (leaveDir and a coin flip) or (not leaveDir and
        // the fish is left of zero). With bounds of 3..6 and leaveDir false, a fish at x -2 aims
        // for x in [-6, -3].
        if (leaveDir && Random.value < 0.5f || !leaveDir && trans.position.x < 0)
        {
            leaveEndPos.x = -leaveEndPos.x;
        }
        
        leaveEndPos.z += trans.position.z;

        Vector3 endVec = leaveEndPos;
        // y is flattened so the turn stays horizontal; the rotation maps world forward onto the
        // direction of the target.
        endVec.y = trans.position.y;
        leaveEndQuat = Quaternion.FromToRotation(Vector3.forward, (endVec - trans.position).normalized);

        leaveStartQuat = trans.rotation;
        leaveStartVec = trans.position;

        leaveTime = Random.Range(leaveRotTimeMin, leaveRotTimeMax);
        leaveCurrTime = 0;
    }

    /// <summary>
    /// Blends rotation over leaveTime, then snaps to the target heading and starts the dash with a
    /// freshly drawn duration.
    /// </summary>
    private void UpdateFishRot()
    {
        if (!isFishRot)
            return;

        leaveCurrTime += Time.deltaTime;
        if (leaveCurrTime >= leaveTime)
        {
            trans.rotation = leaveEndQuat;

            leaveTime = Random.Range(leaveDisTimeMin, leaveDisTimeMax);
            leaveCurrTime = 0;
            
            isFishRot = false;
            isUpdateLeave = true;
        }
        else
        {
            trans.rotation = Quaternion.Lerp(leaveStartQuat, leaveEndQuat, leaveCurrTime / leaveTime);

            Debug.DrawLine(trans.position, leaveEndPos, Color.blue);
        }
    }

    /// <summary>
    /// Blends from the position captured in StartLeave to the target; on arrival it sets
    /// isUpdateSplineEnd, which UpdateSplineEnd handles later in the same frame.
    /// </summary>
    private void UpdateLeave()
    {
        if (!isUpdateLeave)
            return;

        leaveCurrTime += Time.deltaTime;
        if (leaveCurrTime >= leaveTime)
        {
            trans.position = leaveEndPos;

            leaveCurrTime = 0;
            
            isUpdateLeave = false;
            isUpdateSplineEnd = true;
        }
        else
        {
            trans.position = Vector3.Lerp(leaveStartVec, leaveEndPos, leaveCurrTime / leaveTime);

            Debug.DrawLine(trans.position, leaveEndPos, Color.blue);
        }
    }

    /// <summary>
    /// Upper limit for timeCurr while IsRewardSharkRestore(false) is true, which freezes the path
    /// sample at that time.
    /// </summary>
    public void SetCatchTime(float catchTime)
    {
        this.catchTime = catchTime;
    }

    private float catchTime;
    /// <summary>
    /// Position is the path sample plus a drift along the player's forward axis. In normal mode the
    /// drift is (timeCurr + curDelayTime) * curveSpeed + distance, i.e. seconds since the trigger
    /// times curveSpeed: delay 0.5, curveSpeed 2 and timeCurr 1 give 3 units. During the delay,
    /// drift is added to the current position frame by frame instead. A non-looping path ends once
    /// timeCurr passes its duration.
    /// </summary>
    private void UpdateSpline()
    {
        if(!isUpdateSpline || isUpdateSplineEnd)
            return;

        timeCurr += Time.deltaTime;

        if (FishAwardLevelManager.instance.IsRewardSharkRestore(false) && timeCurr >= catchTime)
        {
            timeCurr = catchTime;
        }

        if (timeCurr >= 0)
        {
            trans.position = logic.GetPos(timeCurr);

            float time = timeCurr + 0.08f;
            Vector3 lookAtVec = logic.GetPos(time);
            lookAtVec.y = trans.position.y;
            trans.LookAt(lookAtVec);

            if (FishAwardLevelManager.instance.IsRewardSharkRestore(false))
            {
                // In this mode distance accumulates the player's speed, so the offset grows by
                // speed * deltaTime each frame.
                distance += Time.deltaTime * PlayerControl.Instance.speed;
                trans.position += PlayerControl.Instance.trans.forward * distance;
            }
            else
            {
                if (!logic.isLoop && timeCurr > logic.duration)
                {
                    isUpdateSplineEnd = true;
                }

                trans.position += PlayerControl.Instance.trans.forward * ((timeCurr + curDelayTime) * curveSpeed + distance);
            }
        }
        else
        {
            trans.position += PlayerControl.Instance.trans.forward * (Time.deltaTime * curveSpeed + distance);
        }
        
    }

    /// <summary>
    /// Calls AwardEnd once the fish's z is below the player's z plus loseDistance.
    /// </summary>
    private void UpdateAwardEnd()
    {
        if (trans.position.z < PlayerControl.Instance.trans.position.z + FishAwardLevelManager.instance.loseDistance)
        {
            FishAwardLevelManager.instance.AwardEnd();
        }
    }

    /// <summary>
    /// The flag is cleared before removal so SplineEnd runs once per end.
    /// </summary>
    private void UpdateSplineEnd()
    {
        if (!isUpdateSplineEnd)
            return;

        isUpdateSplineEnd = false;

        SplineEnd();
    }

    public void SplineEnd()
    {
        DestoryFish();
    }

    /// <summary>
    /// Deregisters the fish and returns its parent object, the pooled instance, to SpawnManager.
    /// </summary>
    private void DestoryFish()
    {
        if (!QualityManager.isLow)
        {
            GameObject fishGetParticle = null;
            if (AssetManager.instance != null)
                fishGetParticle = AssetManager.instance.getPickupParticle();
        }

        FishGameManager.instance.RemoveFish(this);
        SpawnManager.Instance.PutbackSpawnObject(trans.parent.gameObject);
    }

    private float distance = 0;
    /// <summary>
    /// Looks up the config with item id GameConstant.ID_1200 + fishId - 1, so fishId 1 maps to
    /// ID_1200. A catch succeeds if the fish UI accepts it or isRunFromGame is set. Returns true
    /// only when the fish is removed; a refused catch starts the hurt flash.
    /// </summary>
    public bool Catch()
    {
        FishConfig config = FishManager.instance.getFishConfigByItemID(GameConstant.ID_1200 + fishId - 1);

        if ((GameRunUI.instance && GameRunUI.instance.m_fishUI.game_catchFish(fishId, config.coinNumberShow)) || GameControl.instance.isRunFromGame)
        {
            AddGold(config.coinNumber, PlayerControl.Instance.trans.position);

            if (FishAwardLevelManager.instance != null && FishAwardLevelManager.instance.IsRewardProb2() && creatType == FishCreatType.奖励关)
            {
                // Each successful catch costs one HP, so with HP 3 the third catch removes the
                // fish.
                if (--curHP == 0)
                {
                    DestoryFish();
                    return true;
                }
            }
            else
            {
                DestoryFish();
                return true;
            }
        }
        else
        {
            isHurt = true;
            curHurtTime = 0;
            if (hurtMaterial) 
                renderer.material = hurtMaterial;
        }

        return false;
    }

    /// <summary>
    /// Same flow as Catch, except the fish UI receives the touch's screen position and the material
    /// is only swapped if it is not already the hurt one.
    /// </summary>
    public bool CatchTouch(Vector3 worldPosition)
    {
        FishConfig config = FishManager.instance.getFishConfigByItemID(GameConstant.ID_1200 + fishId - 1);
        if ((GameRunUI.instance && GameRunUI.instance.m_fishUI.game_catchFish(fishId, Camera.main.WorldToScreenPoint(worldPosition), config.coinNumberShow)) ||
            GameControl.instance.isRunFromGame)
        {
            AddGold(config.coinNumber, worldPosition);

            if (FishAwardLevelManager.instance != null && FishAwardLevelManager.instance.IsRewardProb2() && creatType == FishCreatType.奖励关)
            {
                if (--curHP == 0)
                {
                    DestoryFish();
                    return true;
                }
            }
            else
            {
                DestoryFish();
                return true;
            }
        }
        else
        {
            isHurt = true;
            curHurtTime = 0;

            if (hurtMaterial && renderer.material != hurtMaterial)
                renderer.material = hurtMaterial;
        }

        return false;
    }

    /// <summary>
    /// Uses fixed id 0 and one coin, and never removes the fish.
    /// </summary>
    public bool CatchBossTouch(Vector3 worldPosition)
    {
        if ((GameRunUI.instance && GameRunUI.instance.m_fishUI.game_catchFish(0, Camera.main.WorldToScreenPoint(worldPosition), 1)) || GameControl.instance.isRunFromGame)
        {
            AddGold(1, worldPosition);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Adds the parameter, which shadows the goldNum field, to the stored gold total.
    /// </summary>
    private void AddGold(int goldNum, Vector3 position)
    {
        GameDataManager.addVal(G_DataType.Gold, goldNum);
    }

    /// <summary>
    /// Forces a flee from waiting or path motion; a fish already turning, dashing or ending, or not
    /// yet initialised, is left alone.
    /// </summary>
    public void StartAward()
    {
        if (isFishRot || isUpdateLeave || isUpdateSplineEnd)
            return;

        if (isCheckDistance || isUpdateSpline)
        {
            isCheckDistance = false;
            isUpdateSpline = false;
            
            StartLeave();
        }
    }

    private void FishReset()
    {
        Show();
    }

    /// <summary>
    /// Adds a draw component sharing this fish's logic so its randomised path shows as gizmos.
    /// </summary>
    private void AddDraw()
    {
        if (GetComponent<HowinSplineDraw>() == null)
        {
            HowinSplineDraw iSplineDraw = this.gameObject.AddComponent<HowinSplineDraw>();
            iSplineDraw.logic = logic;
        }
    }

    /// <summary>
    /// DestroyImmediate lets this run from the inspector outside play mode.
    /// </summary>
    private void RemoveDraw()
    {
        HowinSplineDraw iSplineDraw = GetComponent<HowinSplineDraw>();
        if (iSplineDraw != null)
        {
            DestroyImmediate(iSplineDraw);
        }
    }

    [HowinInspectorButton("复位", "FishReset")]
    [HowinInspectorButton("添加绘制", "AddDraw")]
    [HowinInspectorButton("删除绘制", "RemoveDraw")]
    public bool btnBln;
}
