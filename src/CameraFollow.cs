/*
 * Keeps a third-person camera trailing a target transform in LateUpdate by easing distance,
 * height, side shift and a yaw offset toward goal values, and it also eases the camera's field of
 * view and far clip plane. The goals come from CameraParam sets. Init records the starting set in
 * initParam, replaceCameraParam applies a new set after saving the live one in tempParam, and
 * RestoreCameraParam goes back to initParam. A global event scales distance and height, and mount
 * offsets, jump and slope compensation and fly-mode multipliers are layered on top. The same
 * component plays camera clips on animTrans, tweens between fog and skybox, and spawns pooled
 * overlay prefabs at configured points.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using System.Collections.Generic;
/// <summary>
/// Entry used by ShowOver: when overPointList has elements, one of them is picked at random as the
/// spawn point, otherwise overPoint is used.
/// </summary>
[System.Serializable]
public class OverPoint
{
    [HowinInspectorLabel("预制体路径")]
	public string prefabPath;
  [HowinInspectorLabel("位置点")]
	public Transform overPoint;
  [Header("位置点随机列表")]
  public	Transform[] overPointList;
}
public class CameraFollow : MonoBehaviour
{
	public static CameraFollow Instance;
	public Transform target;
	[HideInInspector]
	public Transform tr;
	public Transform animTrans;
	Animation _animation;
	/// <summary>
	/// Init sets this to the same component that Awake stores in Instance.
	/// </summary>
	public static CameraFollow self;
	public CameraShakeEffects cameraShake;

	// 拿到相机
	public Camera cam;
	/// <summary>
	/// Used by TweenFog as both the camera background colour and the fog colour.
	/// </summary>
	public Color fogColor;

	public int MaxFOV = 70;

    /// <summary>
    /// Goal offsets along the target's own axes, before driver offsets and multipliers are applied
    /// in LateUpdate.
    /// </summary>
    public float distance = 10;
    public float height = 5;
	/// <summary>
	/// Yaw offset in degrees around the target's up axis, which currentRotationAngle eases toward.
	/// </summary>
	public float shiftAngle = 0;
	public float lookHeight = 0;

    /// <summary>
    /// Each damping is multiplied by Time.deltaTime to give a Lerp factor, so a larger value
    /// converges faster, and a factor of 1 or more in one frame snaps straight to the goal.
    /// </summary>
    public float heightDamping = 2;
	public float shiftDamping = 3;
    public float distanceDamping = 10;

    /// <summary>
    /// When false, LateUpdate leaves the camera position alone and may only turn it.
    /// </summary>
    public bool isFollowTarget = true;
    public float lerpDamping = 1;
    public bool isAutoRotate = true;
	public float cameraDamping = 10;
    CameraParam tempParam = null;
    /// <summary>
    /// Last set passed to replaceCameraParam; tempParam holds the live values it displaced.
    /// </summary>
    CameraParam targetparam = null;

    float followPercent = 0;
    Vector3 lookPosition = Vector3.zero;
	PlayerControl player;
	public Transform[] collidePoints;
    /// <summary>
    /// Gates both Update and LateUpdate; PlayAnimation and SetEnable can clear it, and
    /// OnCameraAttriChange sets it again.
    /// </summary>
    bool Enable = true;


	public float rotationSpeed = 10;

    CameraParam initParam;

	/// <summary>
	/// Local pose that the target transform is eased toward each frame unless closeTarget is set.
	/// </summary>
	public Vector3 targetPos = Vector3.zero;
	public Vector3 targetRot = Vector3.zero;
	public float targetPosDamping = 0;
	public float targetRotDamping = 0;
	public float fieldOfViewDamping = 0;
	public float farDamping = 0;
	/// <summary>
	/// Goals that the camera's own values are lerped toward; Init applies them to the camera at
	/// once.
	/// </summary>
	public float fieldOfView = 0;
	public float farClipPlane = 0;

    private Vector3 pre_pos;
	/// <summary>
	/// Smoothed values that LateUpdate actually uses to place the camera.
	/// </summary>
	private float currentShift = 0f;
	private float currentHeight = 0;
    private float currentDistance = 0;
    /// <summary>
    /// Live multipliers, eased toward targetDisMulti and targetHeightMulti at rate 3 per second.
    /// </summary>
    private float disMulti = 1;
    private float heightMulti = 1;
    private float targetHeightMulti = 1;
    public float targetLookHeight = 0;
    private float targetDisMulti = 1;

    private float currentRotationAngle = 0;
	/// <summary>
	/// Fly-mode clock for UpdateMultiper, capped at 0.5.
	/// </summary>
	private float uptime =  0;
    private float heightVelocity;

	private Vector3 shiftOffset = Vector3.zero;

	public bool closeTarget;

	public GameObject AccParticle;

	Quaternion templookRot;
	Vector3 temppos;

	Vector3 temptargetPos;
	Vector3 camAngle;

	[HowinInspectorBoxStart(false)]
	[HowinInspectorTag("Boss坐骑变化")]
	[HowinInspectorLabel("坐骑增高速度")]
	public float driverHeightSpeed;
	[HowinInspectorBar(isPre=false)]
	[HowinInspectorLabel("坐骑拉长速度")]
	[HowinInspectorBoxEnd]
	public float driverDistanceSpeed;
    /// <summary>
    /// Added to height and distance before the multipliers are applied.
    /// </summary>
    float driverHeightCurr;
    float driverDistanceCurr;
	[HowinInspectorHide]
	public float driverHeight;
	[HowinInspectorHide]
	public float driverDistance;

	// 相机位置重新初始化
	bool isResetPos = false;

	// 记录下斜坡起始高度
	float slope_start_height;
	/// <summary>
	/// Ground rise above slope_start_height, added to the jump anchor height.
	/// </summary>
	float slope_target_height;

    public CameraDollyZoomFx dollyZoomFx;
    public GameObject skyBox;


    public Animation GetCameraAnimation()
    {
        return _animation;
    }

    /// <summary>
    /// Stores param as targetparam; only when isReplace is true are the live values saved and the
    /// new goals applied. LateUpdate then eases toward those goals.
    /// </summary>
    public void replaceCameraParam(CameraParam param, bool isReplace = true, float keepTime = -1f)
    {

        targetparam = param;


        if (isReplace)
        {
            if (tempParam == null)
                tempParam = new CameraParam();
            // Skipped when param is tempParam itself, because saving into it would overwrite the
            // very values about to be applied.
            if (tempParam != param)
            {
                tempParam.distance = distance;
                tempParam.height = height;
                tempParam.shiftAngle = shiftAngle;

                tempParam.distanceDamping = distanceDamping;
                tempParam.shiftDamping = shiftDamping;
                tempParam.isFollowTarget = isFollowTarget;
                tempParam.heightDamping = heightDamping;

                tempParam.lerpDamping = lerpDamping;
                tempParam.isAutoRotate = isAutoRotate;
                // Saves the camera's current, possibly mid-lerp, field of view and far plane
                // rather than the goal fields.
                tempParam.fileOfView = cam.fieldOfView;
                tempParam.farClipPlane = cam.farClipPlane;

				// Saves the target's current local pose rather than the targetPos and targetRot
				// goals.
				tempParam.targetPos = target.localPosition;
				tempParam.targetRot = target.localEulerAngles;
				tempParam.targetPosDamping = targetPosDamping;
				tempParam.targetRotDamping = targetRotDamping;

				tempParam.fieldOfViewDamping = fieldOfViewDamping;
				tempParam.farDamping = farDamping;
            }

            // Switching from not following to following flags a reset, so the camera continues
            // from its present spot instead of jumping to the new offsets.
            if (!isFollowTarget && targetparam.isFollowTarget)
            {
                isResetPos = true;
                followPercent = 0;
            }

            distance = targetparam.distance;
            height = targetparam.height;
            shiftAngle = targetparam.shiftAngle;

            isFollowTarget = targetparam.isFollowTarget;
            lerpDamping = targetparam.lerpDamping;
            isAutoRotate = targetparam.isAutoRotate;
            fieldOfView = targetparam.fileOfView;
            farClipPlane = targetparam.farClipPlane;

			targetPos = targetparam.targetPos;
			targetRot = targetparam.targetRot;
			targetPosDamping = targetparam.targetPosDamping;
			targetRotDamping = targetparam.targetRotDamping;
			fieldOfViewDamping = targetparam.fieldOfViewDamping;
			farDamping = targetparam.farDamping;
            
            distanceDamping = targetparam.distanceDamping;
            shiftDamping = targetparam.shiftDamping;
            heightDamping = targetparam.heightDamping;
        }
    }

    /// <summary>
    /// Waits keepTime seconds, then restores initParam together with its own dampings.
    /// </summary>
    IEnumerator resetParamAfterTime(float keepTime)
    {
        yield return new WaitForSeconds(keepTime);
        RestoreCameraParam(null, false);

    }

    /// <summary>
    /// With restoreDemping true, the return goes to a copy of initParam that uses param's damping
    /// speeds, so param must be non-null in that branch; otherwise initParam is applied as it is.
    /// </summary>
    public void RestoreCameraParam(CameraParam param, bool restoreDemping)
    {
        if (restoreDemping)
        {
			CameraParam temp = new CameraParam();
			temp.Clone(initParam);

            temp.shiftDamping = param.shiftDamping;
            temp.heightDamping = param.heightDamping;
            temp.distanceDamping = param.distanceDamping;

            temp.targetPosDamping = param.targetPosDamping;
            temp.targetRotDamping = param.targetRotDamping;
            temp.fieldOfViewDamping = param.fieldOfViewDamping;
            temp.farDamping = param.farDamping;

			replaceCameraParam(temp, true, -1);
        }
        else
        {

            replaceCameraParam(initParam, true, -1);
        }
    }



	/// <summary>
	/// animTrans must be assigned. If it has no Animation, one is added to this GameObject, so
	/// _animation can sit on a different object than animTrans.
	/// </summary>
	void Awake()
	{
		Instance = this;
		// Replaces any camera assigned in the inspector with the main camera.
		cam = Camera.main;
		_animation = animTrans.GetComponent<Animation>();
		if(_animation == null)
			_animation = gameObject.AddComponent<Animation>();
		Init();
	}
    /// <summary>
    /// Seeds the smoothed values from the goals, places the camera behind the target, snapshots
    /// everything into initParam and subscribes to attribute-change events.
    /// </summary>
    public void Init() //目标角色赋值
    {
		tr = transform;
		self = this;
		if(target == null)
			target = GameObject.Find("Player/cameraTarget").transform;
        currentDistance = distance;
        currentHeight = height;
        currentRotationAngle = 0f;

		currentShift = 0;
		// The shift angle is forced to 0, so initParam always starts with no yaw offset.
		shiftAngle = 0;
			
        disMulti = 1;
        heightMulti = 1;
        targetHeightMulti = targetDisMulti = 1;
        isResetPos = false;

        // Applied before the snapshot below, so initParam.targetPos and targetRot match these
        // fields.
        target.localPosition = targetPos;
        target.localEulerAngles = targetRot;

        //目标的后方
        Vector3 curPos = target.position;
        // Uses world forward and world y, so the starting spot ignores the target's rotation; a
        // target at the origin with distance 10 and height 5 puts the camera at (0, 5, -10).
        curPos -= Vector3.forward * currentDistance;
        curPos = new Vector3(curPos.x, target.position.y + currentHeight, curPos.z);
        tr.position = curPos;

		pre_pos = target.position;

        initParam = new CameraParam();

        initParam.distance = distance;
        initParam.height = height;
        initParam.shiftAngle = shiftAngle;

		

        initParam.distanceDamping = distanceDamping;
        initParam.shiftDamping = shiftDamping;
		initParam.isFollowTarget = isFollowTarget;
        initParam.heightDamping = heightDamping;

        initParam.lerpDamping = lerpDamping;
        initParam.isAutoRotate = isAutoRotate;
        // Read from the camera before fieldOfView and farClipPlane are applied below, so restoring
        // initParam returns to the camera's original values.
        initParam.fileOfView = cam.fieldOfView;
		initParam.farClipPlane = cam.farClipPlane;

		initParam.targetPos = target.localPosition;
		initParam.targetRot = target.localEulerAngles;
		initParam.targetPosDamping = targetPosDamping;
		initParam.targetRotDamping = targetRotDamping;
		initParam.farDamping = farDamping;
		initParam.fieldOfViewDamping = fieldOfViewDamping;

        targetparam = new CameraParam();
        targetparam.Clone(initParam);

		cam.fieldOfView = fieldOfView;
		cam.farClipPlane = farClipPlane;

        // 监听相机参数变化
        GameEventDispatcher.addListener("CHANGE_CAMERA_ATTRI_EVT", OnCameraAttriChange);
    }

	/// <summary>
	/// Copies clear flags, culling mask, far plane and field of view from the main camera onto
	/// another camera.
	/// </summary>
	public void SetCameraParam(Camera camera)
	{
		camera.clearFlags = cam.clearFlags;
		camera.cullingMask = cam.cullingMask;
		camera.farClipPlane = cam.farClipPlane;
		camera.fieldOfView = cam.fieldOfView;
	}

	[ContextMenu("OnMissionComplete")]
	public void OnMissionComplete()
	{
		_animation.Play("MissionCompleteCameraAni1");
	}
	/// <summary>
	/// Returns the clip length in seconds so that a caller can wait for it to finish.
	/// </summary>
	public float PlayMissionCompleteTemp()
	{
		_animation.Play("MissionCompleteTempCameraAni");
		return _animation["MissionCompleteTempCameraAni"].length;
	}

	[ContextMenu("PlayOpenTreasure")]
	public void PlayOpenTreasure()
	{
		_animation.Play("OpenTreasure");
	}

	[ContextMenu("PlayPropMatchShow")]
	public float PlayPropMatchShow()
	{
		_animation.Play("propMatchShow");
		return _animation["propMatchShow"].length;
	}

	/// <summary>
	/// Stops every clip and zeroes the local pose of the object that holds the Animation, so a clip
	/// cut off midway leaves no offset.
	/// </summary>
	public void StopPropMatchShow()
	{
		_animation.Stop();
		_animation.transform.localPosition = Vector3.zero;
		_animation.transform.localEulerAngles = Vector3.zero;
	}

    /// <summary>
    /// evt must be a ChangeCameraAttriEvent. The multipliers then ease in at rate 3 and the shift
    /// angle at shiftDamping.
    /// </summary>
    public void OnCameraAttriChange(object obj, GameEvent evt)
    {
        ChangeCameraAttriEvent ccae = evt as ChangeCameraAttriEvent;

        shiftAngle = ccae.shiftAngle;
        targetDisMulti = ccae.distanceMulti;
        targetHeightMulti = ccae.heightMulti;
        targetLookHeight = ccae.lookHeight;

        Enable = true;
    }

    /// <summary>
    /// Stopping first means a repeated call restarts the timer: calls at t=0 and t=0.5 with
    /// duration 1 switch the particle off at 1.5.
    /// </summary>
    public void StartSpeedEffect(float duration = 1f)
    {
		StopCoroutine("SpeedEffect");
        StartCoroutine("SpeedEffect", duration);

    }



    IEnumerator SpeedEffect(float duration)
    {
		AccParticle.SetActive(true);
		yield return new WaitForSeconds(duration);
		AccParticle.SetActive(false);
    }
	public void StopSpeedEffect()
	{
		StopCoroutine("SpeedEffect");
		AccParticle.SetActive(false);
	}

	/// <summary>
	/// During skill equip EquipSkill places and aims the camera, and LateUpdate returns early so
	/// that the two do not conflict.
	/// </summary>
	void Update()
	{
		if(!Enable)
			return;
		if(PlayerControl.Instance.character.isSkillEquip)
		{
			transform.position = EquipSkill.instance.GetCameraPosition();
			transform.LookAt(EquipSkill.instance.target);
		}
	}

	void LateUpdate()
	{
		if(!Enable)
			return;

		if(PlayerControl.Instance.character.isSkillEquip)
		{
			return;
		}

		if (Master.GameState == GameState.Die || target == null)
			return;

		if(player == null)
			player = PlayerControl.Instance;

        UpdataDriver();



        // At 60 fps the factor is 0.05 per frame, so about 5% of the remaining gap closes on each
        // frame.
        heightMulti = Mathf.Lerp(heightMulti, targetHeightMulti, Time.deltaTime * 3);
        disMulti = Mathf.Lerp(disMulti, targetDisMulti, Time.deltaTime * 3);


        if (!closeTarget)
        {
            target.localPosition = Vector3.Lerp(target.localPosition, targetPos, targetPosDamping * Time.deltaTime);
            target.localRotation = Quaternion.Lerp(target.localRotation, Quaternion.Euler(targetRot), targetRotDamping * Time.deltaTime);
        }
		// Read after the target pose is eased, so placement uses this frame's orientation.
		Vector3 target_up = target.up;
		Vector3 target_fowear = target.forward;
		Vector3 target_position = target.position;
		Vector3 target_right = target.right;

		// LerpAngle takes the short way across the 0/360 boundary.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, shiftAngle, shiftDamping * Time.deltaTime);

		Vector3 angleToTarget_Pos = target_position - tr.position;

        if (isResetPos)
        {
            isResetPos = false;
            //目标的后方
            currentDistance = Vector3.Dot(Quaternion.AngleAxis(currentRotationAngle, target_up) * target_fowear, angleToTarget_Pos);
            currentHeight = Vector3.Dot(-target_up, angleToTarget_Pos);
            currentShift = Vector3.Dot(-target_right, angleToTarget_Pos);
        }

        // With height 5, a driver offset of 1 and heightMulti 0.7, the goal is (5+1)*0.7 = 4.2.
        currentHeight = Mathf.Lerp(currentHeight, (height + driverHeightCurr) * heightMulti, heightDamping * Time.deltaTime);
        currentDistance = Mathf.Lerp(currentDistance, (distance + driverDistanceCurr) * disMulti, distanceDamping * Time.deltaTime);

		// The side shift always decays to 0, and it is non-zero only after a position reset.
		currentShift = Mathf.Lerp(currentShift, 0, heightDamping * Time.deltaTime);


		templookRot = Quaternion.identity;
		cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, fieldOfView, fieldOfViewDamping * Time.deltaTime);
		cam.farClipPlane = Mathf.Lerp(cam.farClipPlane, farClipPlane, farDamping * Time.deltaTime);
		temppos = target.position;


		// While a plain jump is under way, the anchor is held down so that the camera does not bob
		// with the jump.
		if (PlayerControl.Instance.character.isJump && !PlayerControl.Instance.character.isBounce && !HasAttackBoss() && !PlayerControl.Instance.character.isFlyFall)
		{
			if (player.IsSplineRun())
			{
				// On a spline the anchor is moved down along the player's up axis by the jump
				// height.
				temppos -= (PlayerControl.Instance.trans.up * PlayerControl.Instance.splineRun.jumpHeight);
	        }
	        else
	        {
                if (PlayerControl.Instance.trans.position.y >= PlayerControl.Instance.character.cur_y)
                {
                    RaycastHit hit;
                    // The ray starts 1 unit above the player and goes down 25 units, hitting only
                    // the Ground layer.
                    if (Physics.Raycast(PlayerControl.Instance.trans.position + Vector3.up, Vector3.down, out hit, 25f,
                        1 << LayerMask.NameToLayer("Ground")))
                    {
                        // Only ground above the slope start counts: a start of 2 and a hit at 3.5
                        // give 1.5. Lower hits keep the previous value until SetSlopeCamera resets
                        // it.
                        if (hit.point.y > slope_start_height)
                        {
                            slope_target_height = hit.point.y - slope_start_height;
                        }
                    }

                    temppos.y = PlayerControl.Instance.character.jump_y+ slope_target_height;
                }
            }
		}

        temptargetPos = temppos;
		// With the anchor at the origin, forward +z, up +y, angle 0, distance 10 and height 5, the
		// camera goal is (0, 5, -10).
		temptargetPos -= Quaternion.AngleAxis(currentRotationAngle, target_up) * target_fowear * currentDistance;
		temptargetPos += target_up * currentHeight;
		temptargetPos += target_right * currentShift;

        if (isFollowTarget)
        {
			tr.position = temptargetPos;
		}

        if(isAutoRotate)
        {
            // When following, it uses the target's up axis so that the camera rolls with the
            // target's tilt, and it turns at factor 10 per second.
            templookRot = Quaternion.LookRotation(temppos - tr.position, isFollowTarget ? target_up : Vector3.up);
            tr.rotation = Quaternion.Lerp(tr.rotation, templookRot, Time.deltaTime * 10);
        }
        else
        {
            if (isFollowTarget)
                tr.position = tr.TransformPoint(new Vector3(tr.InverseTransformPoint(temppos).x, tr.InverseTransformPoint(tr.position).y, tr.InverseTransformPoint(tr.position).z));
        }

        // Runs after placement, so in Fly or Acc mode its values replace the eased multipliers
        // from the next frame onward.
        UpdateMultiper();

        // Keeps animTrans's pitch and yaw, and eases its roll toward the target's local roll.
        camAngle = animTrans.localRotation.eulerAngles;
        camAngle.z = target.localRotation.eulerAngles.z;

        animTrans.localRotation = Quaternion.Lerp(animTrans.localRotation, Quaternion.Euler(camAngle), Time.deltaTime * 3);
	}

    bool HasAttackBoss()
    {
        return PlayerAttackBossControl.instance != null && PlayerAttackBossControl.instance.IsAttack();
    }

	// 重新设置斜坡的起始高度值
	public void SetSlopeCamera()
	{
		// Takes a base slightly below the player's current height and clears any rise already
		// recorded.
		slope_start_height = PlayerControl.Instance.trans.position.y - 0.08f;
		slope_target_height = 0;
	}


	float getAngle()
	{
		return 0f;
	}

	void UpdatelerpDamping()
	{
	}


	/// <summary>
	/// 加强视觉效果
	/// </summary>
	void UpdateMultiper()
	{
		// 飞行模式 拉伸、拉近镜头
        if (Master.gameMode == GameMode.Fly)
		{
			// uptime grows 0.1 per second and reaches its cap after 5 seconds; disMulti = 0.7 +
			// sin(uptime·π)·0.4 goes from 0.7 up to 1.1, for example 0.98 at uptime 0.25.
			uptime += Time.deltaTime*0.1f;
			uptime = Mathf.Min(uptime,0.5f);
			disMulti = 0.7f + Mathf.Sin(uptime * Mathf.PI) * 0.4f;
			heightMulti = 0.7f;
		}
        else if (Master.gameMode == GameMode.Acc)
        {
            disMulti = 1;
            heightMulti = 1;
        }
	}

	// 刷新相机朝向
	IEnumerator SmoothToPosition(Quaternion rot)
	{
		// Turns at most 1 degree per frame for 3 seconds.
		float nowTime = Time.time;

		while(Time.time < nowTime + 3)
		{
			tr.rotation = Quaternion.RotateTowards(tr.rotation, rot, 1);

			yield return null;
		}
	}

    /// <summary>
    /// Stops the follow logic until SetEnable(true) or an attribute-change event turns it on again.
    /// </summary>
    public void PlayAnimation(AnimationClip anim)
	{
		Enable = false;
	}

    public float WarpAcceleratorDollyZoomSmoothTime = 0.5f;
    public float WarpAcceleratorDollyZoomDistanceMultiplier = 0.35f;
    /// <summary>
    /// Its z value is the starting dolly distance for UpdateDollyZoom.
    /// </summary>
    Vector3 targetFollowDelta = new Vector3(0, 5, -2);

    public float accCameraHeight = 2;


    void UpdateDollyZoom()
    {
        if (!dollyZoomFx.FxActive)
        {
            if (PlayerControl.Instance.character.acceleratorTime > 0 || PlayerControl.Instance.character.warpTime > WarpAcceleratorDollyZoomSmoothTime)
            {
                // Zooms from -2 to -2*0.35 = -0.7 over WarpAcceleratorDollyZoomSmoothTime seconds.
                dollyZoomFx.StartFx(targetFollowDelta.z, targetFollowDelta.z*WarpAcceleratorDollyZoomDistanceMultiplier, WarpAcceleratorDollyZoomSmoothTime);
            }
        }

        if (dollyZoomFx.FxActive)
        {
            // Stops only when the accelerator time is exactly 0 and no warp has lasted over the
            // smooth time.
            if (PlayerControl.Instance.character.acceleratorTime == 0 && PlayerControl.Instance.character.warpTime <= WarpAcceleratorDollyZoomSmoothTime)
            {
                dollyZoomFx.StopFx();
            }
        }
    }


    public void SetCameraState(int sceneID, float delay = 0)
    {

        // Logs the delay as a warning.
        HowinLog.Warning("SetCameraState:" + delay);
    }

    public void ShowFog(float delay = 0)
    {
        // Stops the opposite tween so that the two do not fight over fogStartDistance.
        StopCoroutine("TweenSkyBox");
        StartCoroutine("TweenFog", delay);

    }

    /// <summary>
    /// After the delay, fog starts at 120 and closes in by 20 per second down to 50, which takes
    /// 3.5 seconds; the skybox is hidden once the distance drops below 80, about 2 seconds in.
    /// </summary>
    IEnumerator TweenFog(float delay)
    {
        yield return new WaitForSeconds(delay);

        cam.backgroundColor = fogColor;

        RenderSettings.fog = true;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogStartDistance = 120;

        while (RenderSettings.fogStartDistance > 50)
        {
            RenderSettings.fogStartDistance -= Time.deltaTime * 20;

            if (RenderSettings.fogStartDistance < 80)
            {
                if (skyBox != null && skyBox.activeSelf)
                {
                    skyBox.SetActive(false);
                }
            }
            // Yields for one frame.
            yield return 0;
        }
    }


    public void ShowSkyBox()
    {
        StopCoroutine("TweenFog");
        StartCoroutine("TweenSkyBox");
    }

    /// <summary>
    /// Pushes fog out by 20 per second from wherever it stands up to 120, shows the skybox once
    /// past 80 and then turns fog off.
    /// </summary>
    IEnumerator TweenSkyBox()
    {
        while (RenderSettings.fogStartDistance < 120)
        {
            RenderSettings.fogStartDistance += Time.deltaTime * 20;

            if (RenderSettings.fogStartDistance > 80)
            {
                if (skyBox != null && !skyBox.activeSelf)
                {
                    skyBox.SetActive(true);
                }
            }
            yield return 0;
        }

        RenderSettings.fog = false;
    }

	public void SetEnable(bool enableVal)
	{
		Enable = enableVal;
	}
    [ContextMenu("ChangeEnable")]
    void ChangeEnable()
    {
        Enable = !Enable;
    }


	[ContextMenu ("ShakeCamera")]
	public void ShakeCamera()
	{
		if (cameraShake != null)
		{
			// Plays a light shake with a fixed value of 0.8.
			cameraShake.LightCameraShake (0.8f);
		}
	}

	public void ShakeCamera(float intensity, float length)
	{
		if (cameraShake != null)
		{
			cameraShake.ShakeCamera (intensity, length,true);
		}
	}

	[HowinInspectorBoxStart(true)]
	[HowinInspectorBoxEnd]
	[HowinInspectorLabel("结束相机参数")]
	[HowinInspectorTag("结束相机")]
    public CameraParameterRecorder completeCamera;

    /// <summary>
    /// Applies the recorded end-of-level camera parameters when a recorder is assigned.
    /// </summary>
    public void SetCompleteCamera()
    {
		if (completeCamera != null)
		{
			completeCamera.SetParam();
		}
    }

	/// 给Boss关卡玩家坐骑提供默认值
	public void SetDriverData(float driverHeightVal, float driverDistanceVal)
	{
		driverHeight = driverHeightVal;
		driverDistance = driverDistanceVal;
	}
	/// <summary>
	/// The mount offsets ease toward driverHeight and driverDistance while a mount is present and
	/// no boss attack is running, and toward 0 otherwise.
	/// </summary>
	private void UpdataDriver()
	{
		if (player == null)
			return;
		if (player.shipsContrl.isHaveDriver && !HasAttackBoss())
        {
            UpdateDriverData(driverHeight, driverDistance);
        }
        else
        {
            UpdateDriverData(0f, 0f);
        }
	}

    void UpdateDriverData(float driverHeightTarget, float driverDistanceTarget)
    {
        // Moves at a constant speed, so with speed 2 a goal of 3 is reached in 1.5 seconds.
        driverHeightCurr = Mathf.MoveTowards(driverHeightCurr, driverHeightTarget, driverHeightSpeed * Time.deltaTime);
        driverDistanceCurr = Mathf.MoveTowards(driverDistanceCurr, driverDistanceTarget, driverDistanceSpeed * Time.deltaTime);
    }

    [Header("扑屏数据")]
    public OverPoint[] overPointList;
    /// <summary>
    /// 开始播放扑屏动画
    /// </summary>
    /// <param name="str"></param>
    public void ShowOver(string str)
    {
		if (overPointList == null || overPointList.Length == 0)
			return;

		// Matches prefabPath exactly and uses only the first match; when nothing matches, nothing
		// is spawned.
		for (int i = 0; i < overPointList.Length; i++)
		{
			if (overPointList[i].prefabPath.Equals(str))
			{
				Transform[] tfms = overPointList[i].overPointList;
				if (tfms != null && tfms.Length > 0)
				{
					// The integer Random.Range excludes its upper bound, so every index is valid.
					CreatOver(overPointList[i].prefabPath, tfms[Random.Range(0, tfms.Length)]);
				}
				else
				{
					CreatOver(overPointList[i].prefabPath, overPointList[i].overPoint);
				}
				break;
			}
		}
    }


    /// <summary>
    /// Builds one pool per prefab path the first time it is needed and reuses it afterwards, then
    /// places the shown instance at the given point.
    /// </summary>
    void CreatOver(string pathVal,Transform trVal)
    {
        HowinMonoPool<OverPointControl> pool;
        if(!overControlDic.TryGetValue(pathVal,out pool))
        {
            pool = new HowinMonoPool<OverPointControl>();
            pool.LoadResources(pathVal);
            overControlDic.Add(pathVal, pool);
        }
		OverPointControl opc = pool.Show();
		opc.Init(trVal);
    }

    /// <summary>
    /// Pools keyed by prefab path.
    /// </summary>
    Dictionary<string, HowinMonoPool<OverPointControl>> overControlDic = new Dictionary<string, HowinMonoPool<OverPointControl>>();
}


/// <summary>
/// Plain set of goal values and damping speeds that CameraFollow swaps in and out.
/// </summary>
public class CameraParam
{
    public float distance;
    public float height;
	public float shiftAngle;

    public float distanceDamping;
    public float shiftDamping;
    public float heightDamping;

	public bool isFollowTarget = true;
	public float lerpDamping;
	public bool isAutoRotate = true;
	public float fileOfView;
	public float farClipPlane;

	public Vector3 targetPos;
	public Vector3 targetRot;
	public float targetPosDamping;
	public float targetRotDamping;
	public float fieldOfViewDamping;
	public float farDamping;

	/// <summary>
	/// Copies every field of param, which must not be null; the Vector3 fields are structs, so the
	/// copies are independent.
	/// </summary>
	public void Clone(CameraParam param)
	{
		distance = param.distance;
		height = param.height;
		shiftAngle = param.shiftAngle;

		distanceDamping = param.distanceDamping;
		shiftDamping = param.shiftDamping;
		heightDamping = param.heightDamping;

		isFollowTarget = param.isFollowTarget;

		lerpDamping = param.lerpDamping;
		isAutoRotate = param.isAutoRotate;
		fileOfView = param.fileOfView;
		farClipPlane = param.farClipPlane;

		targetPos = param.targetPos;
		targetRot = param.targetRot;
		targetPosDamping = param.targetPosDamping;
		targetRotDamping = param.targetRotDamping;
		fieldOfViewDamping = param.fieldOfViewDamping;
		farDamping = param.farDamping;
	}
}
