/*
 * Runs a character's running state each frame: it moves a CharacterController along a track of
 * node transforms, turns swipes into jump, roll and lane changes, and plays bounce arcs, speed
 * boosts and flight height. Move is the per-frame entry point. It updates speed and fly height,
 * calls MoveForward, records last and current track progress for player characters, and then calls
 * CheckTrack, whose shiftDir is applied on the next frame. Track position comes from
 * character.GetMoveDirection, or from a downward raycast and a nearest-node search when
 * isSelfGround is set. UpdateLate applies gravity to speedY, detects leaving and landing, and ends
 * bounces on landing.
 */
using UnityEngine;

public class Running : CharacterState
{
	[HideInInspector]
	public CharacterControl playerCtrl;

	[HowinInspectorHide]
	public TrackInfo groundTrackInfo=new TrackInfo();
	/// <summary>
	/// Only id and percent are used here. preTrackInfo holds last frame's copy and stays null until
	/// the first Move of a PlayerControl, so GetDeltaDistance returns 0 until then.
	/// </summary>
	public TrackInfo curTrackInfo = new TrackInfo();
	private TrackInfo preTrackInfo = null;
	private TrackInfo tempinfo;
	/// <summary>
	/// True once the end of MoveForward has refreshed groundTrackInfo for the new position, so Move
	/// and the next MoveForward reuse that result; Reset and bounce frames clear it.
	/// </summary>
	public bool hadCalculateGroundTrackInfo;

	public Vector3 groundMoveDirection;

	public float rotSpeed = 10;

	private float shiftTime = 0;
	/// <summary>
	/// Look-ahead time: CanTurnLeft and CanTurnRight cast from where moveDir would carry the
	/// character in this many seconds.
	/// </summary>
	private float changeTrackTime=0.1f;
	private float balanceX = 0f;

	/// <summary>
	/// When true, the track comes from this class's own raycast; if the ray misses, isFindGround
	/// goes false and MoveForward skips movement for that frame.
	/// </summary>
	[HowinInspectorLabel("是否自己检测道路")]
	public bool isSelfGround = false;
	private bool isFindGround = true;
	public bool isDrawNPCFindRoad = false;
	/// <summary>
	/// Indices of the two nodes that bracket the character, kept between searches; -1 until the
	/// first search.
	/// </summary>
	private int groundPoint1Ind = -1;
	private int groundPoint2Ind = -1;
	private PlebRunState runState = PlebRunState.Normal;

	public bool isGrounded = true;
	/// <summary>
	/// Seconds spent airborne; isGrounded only turns false after a full second, so short hops do
	/// not flip it.
	/// </summary>
	private float leaveGroundT = 0f;
	private float curBalanceX = 0f;//当前帧水平位置
	private float lastBalanX = 0f;//上一帧水平位置
	private float targetBalanceX = 0f;//本帧水平位置
	/// <summary>
	/// Clamp on tilt input in balance mode, as a fraction of roadWidth.
	/// </summary>
	private float maxBalanceX = 0.8f;
	private float limitBalanceX = 0f;
	private Vector3 moveDir;
	private Vector3 shiftDir;
	private Vector3 verticleDir;
	private Vector3 moveDiff;
	private Quaternion targetRot;

	private float speedY;
	private bool showSpeedEffect = false;
	private float bounceSpeed;
	private float bounceGravity;
	private int groundLayer;
    private float sqrRoadWidth;
	private CameraParameterRecorder recorder;
	[HowinInspectorLabel("大跳远距离判断距离")]
	public float PlayLongBounceSoundDis = 200;
	public override void Init()
	{
		base.Init();
		playerCtrl=GetComponent<CharacterControl>();
		Self = transform;
		groundLayer = LayerMask.NameToLayer("Ground");
        // Cached once, so CheckTrack can compare a squared distance against one lane width without
        // a square root.
        sqrRoadWidth = playerCtrl.roadWidth * playerCtrl.roadWidth;
	}

	/// <summary>
	/// Zeroes vertical speed and seeds the track position from the current spot, so the next
	/// GetDeltaDistance counts from here; clearing the flag forces a fresh lookup.
	/// </summary>
	public void Reset()
	{
		speedY = 0;
        if (isSelfGround)
        {
            GetMoveDirection();
        }
        else
        {
            groundTrackInfo = character.GetMoveDirection(transform.position);
        }
        curTrackInfo.id = groundTrackInfo.id;
        curTrackInfo.percent = groundTrackInfo.percent;
		hadCalculateGroundTrackInfo=false;
	}

	public override void Move()
	{
		// Order matters: speed and verticleDir must be set before MoveForward uses them.
		UpdateSpeed();
		UpdateSpeedMultiper(1);
		UpdateFlyHeight();
		MoveForward();
		// Players only: copy last frame's progress, then take the current one, so GetDeltaDistance
		// measures one frame.
		if(playerCtrl as PlayerControl != null)
		{
			if(curTrackInfo != null)
			{
				if(preTrackInfo == null)
				{
					preTrackInfo = new TrackInfo();
				}
				preTrackInfo.id = curTrackInfo.id;
				preTrackInfo.percent = curTrackInfo.percent;
			}
			if(hadCalculateGroundTrackInfo)
			{
				curTrackInfo.id = groundTrackInfo.id;
				curTrackInfo.percent = groundTrackInfo.percent;
			}
			else
			{
				tempinfo = character.GetMoveDirection(Self.position);
				curTrackInfo.id = tempinfo.id;
				curTrackInfo.percent = tempinfo.percent;
			}
		}
        if (character.isCanShift) CheckTrack();
	}

	/// <summary>
	/// Track distance between preTrackInfo and curTrackInfo: the partial segments at both ends plus
	/// every whole segment between them.
	/// </summary>
	public float GetDeltaDistance()
	{
		if(preTrackInfo == null)return 0;
		float dis = 0;
		Transform[] trackNode;
		int i;
		// A lower current id means the character crossed onto a new ground whose ids restart.
		// Example: pre id 8 at 0.5 on a ten-node previous ground, cur id 1 at 0.25 gives half of
		// segment 8, all of segment 0 and a quarter of segment 1.
		if(preTrackInfo.id > curTrackInfo.id)//当有道路切换时
		{
			trackNode = GroundManager.instance.curGround.preGround.trackNode;
			dis+=GetGroundDistance(trackNode,preTrackInfo.id)*(1-preTrackInfo.percent);
			// Segment i spans nodes i and i+1, so the last segment index is Length-2.
			for(i=preTrackInfo.id+1;i<trackNode.Length-1;i++)
			{
				dis+=GetGroundDistance(trackNode,i);
			}
			trackNode = GroundManager.instance.curGround.trackNode;
			dis+=GetGroundDistance(trackNode,curTrackInfo.id)*(curTrackInfo.percent);
			for(i=0;i<curTrackInfo.id;i++)
			{
				dis+=GetGroundDistance(trackNode,i);
			}
		}
		else if(preTrackInfo.id == curTrackInfo.id)//当前座标
		{
			trackNode = GroundManager.instance.curGround.trackNode;
			dis+=GetGroundDistance(trackNode,curTrackInfo.id)*(curTrackInfo.percent-preTrackInfo.percent);
		}
		else //当无道路切换时
		{
			// Example with 4-unit segments: pre id 2 at 0.75 and cur id 4 at 0.5 give 1 + 2 + 4
			// (segment 3) = 7.
			trackNode = GroundManager.instance.curGround.trackNode;
			dis+=GetGroundDistance(trackNode,preTrackInfo.id)*(1-preTrackInfo.percent);
			dis+=GetGroundDistance(trackNode,curTrackInfo.id)*(curTrackInfo.percent);
			for(i=preTrackInfo.id+1;i<curTrackInfo.id;i++)
			{
				dis+=GetGroundDistance(trackNode,i);
			}
		}
		return dis;
	}
	public float GetGroundDistance(Transform[] trackNode, int id)
	{
		// id must be at most Length-2, or node id+1 is out of range.
		return Vector3.Distance(trackNode[id + 1].position, trackNode[id].position);
	}

	/// <summary>
	/// Picks one speed target by priority: boost (not while bouncing), then bounce, then flight,
	/// then normal speed. Lerp by deltaTime times a damping value eases toward the target instead
	/// of jumping to it.
	/// </summary>
	void UpdateSpeed()
	{
		if(character.isAcc && !character.isBounce)
		{
			character.acceleratorTime += Time.deltaTime;
			// The boost ends here; camera settings and the boost particle are restored the same
			// way StopAcc does.
			if(character.acceleratorTime > character.MaxAccTime)
			{
				character.acceleratorTime = 0;
				character.isAcc = false;
				//摄像机参数还原
				if(recorder != null)
					recorder.RestoreCameraParam();
                if (CameraFollow.Instance.AccParticle && !PlayerControl.Instance.character.isRide) CameraFollow.Instance.AccParticle.SetActive (false);
			}
			if(character.isAccUp)
			{
				// isAccUp chooses MaxSpeed for a speed-up and MinSpeed for a slow-down.
				playerCtrl.speed = Mathf.Lerp(playerCtrl.speed, character.MaxSpeed, Time.deltaTime * character.AccSpeedDamp);
			}
			else
			{
				playerCtrl.speed = Mathf.Lerp(playerCtrl.speed, character.MinSpeed, Time.deltaTime * character.AccSpeedDamp);
			}
		}
		else if(character.isBounce)
		{
			playerCtrl.speed = bounceSpeed;
		}
		else if(character.isFly)
		{
			playerCtrl.speed = Mathf.Lerp(playerCtrl.speed, character.flySpeed, Time.deltaTime * 5);
		}
		else
		{
			// The speed effect flag clears once speed is within 1 of currentSpeed.
			if(showSpeedEffect && playerCtrl.speed-playerCtrl.currentSpeed < 1)
			{
				showSpeedEffect = false;
			}
			playerCtrl.speed = Mathf.Lerp(playerCtrl.speed, playerCtrl.currentSpeed, Time.deltaTime*character.DecSpeedDamp);
		}
	}

	public override void HandleSwipe (SwipeDir swipeDir)
	{
        // Balance mode steers by tilt in CheckTrack, so swipes are ignored there.
        if (playerCtrl.isBalanceShift) return;
        if (!canControl)
            return;
		if (!character.isCanControl)
			return;
        switch (swipeDir)
        {
            case SwipeDir.Up:
                Jump();
                break;
            case SwipeDir.Down:
                Roll();
                break;
            case SwipeDir.Left:
                // SetTurnInput is called even when the raycast in TurnLeft refuses the turn.
                TurnLeft();
                character.SetTurnInput(TurnDir.Left);
                break;
            case SwipeDir.Right:
                TurnRight();
                character.SetTurnInput(TurnDir.Right);
                break;
            default:
                break;
        }
	}

	public override Vector3 GetMoveDirect()
	{
		return groundTrackInfo.direct;
	}

	/// <summary>
	/// Three modes: a bounce arc, a straight shot toward bounceTarget at bounceSpeed, or running
	/// along the track. selfGround is cleared first and is set again only by a raycast hit in
	/// GetMoveDirection.
	/// </summary>
	public void MoveForward()
	{
		selfGround = null;
		if(character.isBounce)
		{
			Bounce();
		}
		else if(character.isShot)
		{
			moveDir = (bounceTarget-Self.position).normalized*bounceSpeed;
			characterController.Move(moveDir * Time.deltaTime);
		}
		else
		{
			if(isSelfGround)
			{
				GetMoveDirection();
				if(!isFindGround)
				{
					return;
				}
			}
			else
			{
				if(!hadCalculateGroundTrackInfo)groundTrackInfo = character.GetMoveDirection(Self.position);
			}
			// A zero direction keeps the previous groundMoveDirection.
			if(groundTrackInfo.direct!=Vector3.zero)
			{
				groundMoveDirection = groundTrackInfo.direct.normalized;
			}
			moveDir = groundMoveDirection*playerCtrl.speed*CharacterState.speedMultiplier;

			// Vector3.Angle returns 0 to 180, so this test holds only when moveDir is within 40
			// degrees of straight up; speedY is then left out.
			tempang = Vector3.Angle(Vector3.up,moveDir);
			if(tempang-90 < -50 && tempang-90 > -170)
			{
			}else{
				moveDir.y += speedY;
			}
			// A frame longer than 0.05 s uses a fixed 0.016 s step, so a hitch does not throw the
			// character forward. shiftDir and verticleDir are already per-frame offsets and are
			// added unscaled.
			characterController.Move(moveDir * (Time.deltaTime>0.05f?0.016f:Time.deltaTime)+shiftDir+verticleDir);
		}
		//方向控制
		if(character.isBounce)
		{
			// Clearing the flag makes the first frame after the bounce query the track again.
			targetRot = Quaternion.LookRotation(bounceDiretion);
			Self.rotation = Quaternion.Lerp(Self.rotation, targetRot, Time.deltaTime * 3);
			hadCalculateGroundTrackInfo = false;
		}
		else
		{
			if(groundTrackInfo.direct != Vector3.zero)
			{
				targetRot = Quaternion.LookRotation(groundTrackInfo.direct);
			}
			// Facing blends from this segment's direction toward the next by percent, so the turn
			// starts before the corner. Zeroing y keeps the body upright on slopes.
			tempdir = Vector3.Lerp(groundTrackInfo.direct, groundTrackInfo.nextDirect, groundTrackInfo.percent);
			tempdir.y = 0;
            if (!isStopRot)
            {
                Self.rotation = Quaternion.Lerp(Self.rotation, Quaternion.LookRotation(tempdir), Time.deltaTime * rotSpeed);
            }
			if(!isSelfGround)
			{
				// Querying after the move makes the result match the new position, and Move and
				// the next frame reuse it.
				groundTrackInfo = character.GetMoveDirection(Self.position);
				hadCalculateGroundTrackInfo=true;
			}
		}
	}

	
	/// <summary>
	/// Casts 16 units down from 2 above the character onto the Ground layer, then climbs at most 8
	/// transforms up the hierarchy to find a Ground component.
	/// </summary>
	private void GetMoveDirection()
	{
		isFindGround = true;
		Vector3 pos = Self.position;

		if(isDrawNPCFindRoad)
		{
			Debug.DrawLine(pos+Vector3.up*2,pos+Vector3.down*16,Color.blue);
		}
		RaycastHit info;
		if(Physics.Raycast(pos+Vector3.up*2, Vector3.down, out info,16,1<<groundLayer))
		{
			Ground ground=null;
			Transform trans = info.transform;
			if(isDrawNPCFindRoad)HowinLog.Log("NPC检测的对象",trans);
			for (int i = 0; i < 8; i++)
			{
				ground = trans.GetComponent<Ground>();
				if(ground != null)
				{
					break;
				}
				trans = trans.parent;
				if(trans == null)
				{
					break;
				}
			}
			if(ground == null)
			{
				isFindGround = false;
				HowinLog.Log(name,"出错，未找到地面！");
			}
			else
			{
				selfGround = ground;
				GetGroundPoint(ground);
			}
		}
		else
		{
			isFindGround = false;
			HowinLog.Log(name,"踏空了！");
		}
	}
	
	public void SetRunState(PlebRunState runStateVal)
	{
		runState = runStateVal;
	}

	/// <summary>
	/// Reverse searches nodes from the end, for a character running toward lower node indices.
	/// </summary>
	void GetGroundPoint(Ground ground)
	{
		switch (runState)
		{
			case PlebRunState.Normal:
				GetGroundPointNormal(ground);
				break;
			case PlebRunState.Reverse:
				GetGroundPointReverse(ground);
				break;
		}
	}

	float groundPoint1Dis;
	float groundPoint2Dis;
	/// <summary>
	/// The first two nodes are always taken. After that, a node replaces the pair only if it comes
	/// right after the current second node and is closer than either stored distance. Example:
	/// distances 9, 5, 2, 4, 8 slide the pair to (1,2), then (2,3), and stop at node 4.
	/// </summary>
	void GetGroundPointNormal(Ground ground)
	{
		Transform[] trackNode = ground.trackNode;
		Vector3 pos = Self.position;
			for (int i = 0; i < trackNode.Length; i++)
			{
				float dis= Vector3.Distance(pos ,trackNode[i].transform.position);
				if(i<2 || ((dis < groundPoint2Dis || dis < groundPoint1Dis) && i == groundPoint2Ind + 1))
				{
					groundPoint1Ind = groundPoint2Ind;
					groundPoint1Dis = groundPoint2Dis;
					groundPoint2Ind = i;
					groundPoint2Dis = dis;
				}
			}
			groundTrackInfo.id = groundPoint1Ind;
			groundTrackInfo.start = trackNode[groundPoint1Ind].position;
			groundTrackInfo.end = trackNode[groundPoint2Ind].position;
		// PointToLine's result, clamped to 0..1, is used as progress from start to end.
		groundTrackInfo.percent = Mathf.Clamp( HowinMathUtil.PointToLine(groundTrackInfo.start, groundTrackInfo.end, pos),0,1);
		groundTrackInfo.direct = (groundTrackInfo.end - groundTrackInfo.start).normalized;
		// At the last node, the next direction comes from nextGround's first segment; with no next
		// ground the road counts as lost.
		if(groundPoint2Ind < trackNode.Length - 1)
		{
			groundTrackInfo.nextDirect = (trackNode[groundPoint2Ind + 1].position - groundTrackInfo.end).normalized;
		}
		else
		{
			if(ground.nextGround != null)
			{
				groundTrackInfo.nextDirect = (ground.nextGround.trackNode[1].position - ground.nextGround.trackNode[0].position).normalized;
			}
			else
			{
				isFindGround = false;
			}
		}
	}
	/// <summary>
	/// Mirror of GetGroundPointNormal: the two highest nodes seed the pair (i &gt; Length-3), and
	/// the pair slides toward lower indices.
	/// </summary>
	void GetGroundPointReverse(Ground ground)
	{
		Transform[] trackNode = ground.trackNode;
		Vector3 pos = Self.position;
		for (int i = trackNode.Length - 1; i >= 0; i--)
		{
			float dis= Vector3.Distance(pos ,trackNode[i].transform.position);
			if(i > trackNode.Length - 3 ||((dis < groundPoint2Dis || dis < groundPoint1Dis) && i == groundPoint2Ind - 1))
			{
				groundPoint1Ind = groundPoint2Ind;
				groundPoint1Dis = groundPoint2Dis;
				groundPoint2Ind = i;
				groundPoint2Dis = dis;
			}
		}
		groundTrackInfo.id = groundPoint1Ind;
		groundTrackInfo.start = trackNode[groundPoint1Ind].position;
		groundTrackInfo.end = trackNode[groundPoint2Ind].position;
		
		groundTrackInfo.percent = Mathf.Clamp( HowinMathUtil.PointToLine(groundTrackInfo.start, groundTrackInfo.end, pos),0,1);
		groundTrackInfo.direct = (groundTrackInfo.end - groundTrackInfo.start).normalized;
		if(groundPoint2Ind > 0)
		{
			groundTrackInfo.nextDirect = (trackNode[groundPoint2Ind - 1].position - groundTrackInfo.end).normalized;
		}
		else
		{
			if(ground.preGround != null)
			{
				// At node 0 the next direction is taken from preGround's last segment.
				groundTrackInfo.nextDirect = (ground.preGround.trackNode[ground.preGround.trackNode.Length-1].position - ground.preGround.trackNode[ground.preGround.trackNode.Length-2].position).normalized;
			}
			else
			{
				isFindGround = false;
			}
		}
	}

	bool isForwardMove()
	{
		// Angle is 0 to 180, so the result is true when facing is within 45 degrees of +z or of
		// -z.
		float ang = Vector3.Angle(transform.forward,Vector3.forward);
		if( ang >= -45 && ang < 45 || ang >= 135 && ang < 225 ||ang >= -225 && ang < -135)
		{
			return true;
		}
		return false;
	}
	int jumpCount;
	public Ground selfGround;
	public override void UpdateLate()
	{
		// Skips one whole pass, base.UpdateLate included.
		if(skipLateUpdateOnce)
		{
			skipLateUpdateOnce=false;
		}
		else
		{
			// Frames since Jump. Landing logic waits for more than 6 frames, so ground contact at
			// take-off does not end the jump at once.
			if(character.isJump)jumpCount++;
			if(!characterController.isGrounded && !character.isFly)
			{
				leaveGroundT += Time.deltaTime;
				character.jumpTime += Time.deltaTime;
				if(leaveGroundT >= 1)
				{
					isGrounded = false;
				}
				//处理坠落
				if(!character.isBounce && !playerCtrl.characterModelCtrl.aniControl.animator.GetCurrentAnimatorStateInfo(0).IsName("Jump_Start"))
				{
					speedY -= playerCtrl.gravity*Time.deltaTime;
					if((!character.isJump ||character.isJump && playerCtrl.characterModelCtrl.aniControl.animator.GetCurrentAnimatorStateInfo(0).normalizedTime>=1f) && !playerCtrl.isRowing)
					{
						if(!character.isFall && canFall())
						{
							character.isFall = true;
							playerCtrl.OnFall();
						}
					}
				}
			}
			else
			{
				if(!isGrounded && !character.isFly && jumpCount > 6)
				{
					leaveGroundT = 0;
					isGrounded = true;
					playerCtrl.OnGround();
				}
				if(character.isJump && jumpCount > 6)
				{
					character.isJump = false;
					character.isFlyFall = false;
				}
				
				if(character.isBounce)
				{
					EndBounce();
					leaveGroundT = 0;
					isGrounded = true;
					playerCtrl.OnGround();
				}
				if(character.isFall)
				{
					character.isFall = false;
					playerCtrl.OnFall();
				}
				if(character.isShot)
				{
					character.isShot = false;
				}
				// speedY is kept while isJump is still set, so the jump's upward speed survives
				// the first grounded frames.
				if(!character.isJump)speedY = 0;
			}
			base.UpdateLate();
		}
	}

	/// <summary>
	/// Re-derives the lane after landing from the signed distance between the character and the
	/// line through the track start. For example, with roadWidth 2 a distance of 1.5 truncates to 1
	/// and a distance of -0.6 truncates to 0; the result is clamped to -1..1.
	/// </summary>
	void EndBounce()
	{
        if (CameraFollow.Instance.AccParticle && !PlayerControl.Instance.character.isRide) CameraFollow.Instance.AccParticle.SetActive(false);
		character.isBounce = false;
        character.isCanShift = true;
		groundTrackInfo = character.GetMoveDirection(Self.position);
		float dif = Self.position.x - Self.InverseTransformPoint(groundTrackInfo.start).x;
		Vector3 shift = Self.position - groundTrackInfo.start;
		Vector3 temp = new Vector3(groundTrackInfo.direct.x, 0, groundTrackInfo.direct.z);
		shift = new Vector3(shift.x, 0, shift.z);
        // The sign of the cross product's y picks the side: -1 or +1.
        int p = Vector3.Cross(shift, groundTrackInfo.direct).y > 0 ? -1 : 1;
        // |shift| times the sine of the angle to the flat track direction is the perpendicular
        // distance.
        dif = shift.magnitude * Mathf.Sin(Vector3.Angle(shift, temp) * Mathf.PI / 180)*p;
		int ind = (int)(dif / (PlayerControl.Instance.roadWidth * 0.5f));
		character.trackId = Mathf.Clamp(ind, -1, 1);
		//摄像机参数还原
		if(recorder != null)
			recorder.RestoreCameraParam();
	}

	[ContextMenu("Tset")]
	void Test()
	{
		HowinLog.Log(transform.InverseTransformPoint(new Vector3(0,0,235)));
	}
	private float tempang;
	private Vector3 tempdir;
	Vector3 tmoveDir,tO,tA,shiftPoint,tsp,middlePoint;
	public AnimationCurve shiftCurve;
	/// <summary>
	/// middlePoint projects the position onto the track line through start. Cross(up, dir) points
	/// to the right, so trackId -1, 0 and 1 mark left, centre and right lanes one roadWidth apart.
	/// </summary>
	void CheckTrack()
	{
		tmoveDir = groundMoveDirection;
		tO = Self.position;
		tA = groundTrackInfo.start;
		middlePoint = tA + tmoveDir * Vector3.Dot(tO - tA, tmoveDir);
		shiftPoint = middlePoint + Vector3.Cross(Vector3.up, tmoveDir).normalized*character.trackId*playerCtrl.roadWidth ;
		tsp = new Vector3(shiftPoint.x-Self.position.x, 0, shiftPoint.z-Self.position.z);
		// The step is scaled by shiftCurve at squared distance over squared road width, which is 1
		// when one full lane away. It is then capped at the remaining gap so it never overshoots.
		shiftDir = tsp.normalized* shiftSpeed * Time.deltaTime * shiftCurve.Evaluate(tsp.sqrMagnitude/sqrRoadWidth);
        if (shiftDir.sqrMagnitude > tsp.sqrMagnitude)
        {
            shiftDir = tsp;
        }
		// Balance mode replaces the lane shift. Accelerometer x doubled, or the Horizontal axis
		// when that is exactly 0, is clamped to ±0.8, smoothed, and scaled by roadWidth along the
		// right vector.
		if(playerCtrl.isBalanceShift)
		{
            targetBalanceX = Input.acceleration.x*2f;  
            if (targetBalanceX == 0) targetBalanceX = Input.GetAxis("Horizontal");
			targetBalanceX = Mathf.Min(targetBalanceX, maxBalanceX);
			targetBalanceX = Mathf.Max(targetBalanceX, -maxBalanceX);
			curBalanceX = Mathf.Lerp(curBalanceX, targetBalanceX, Time.deltaTime*10);
                
			shiftDir = transform.right * playerCtrl.roadWidth * curBalanceX;
		}
	}

	/// <summary>
	/// Blocked when any Ground-layer collider lies within 1 unit to the left, cast from 3 units up.
	/// </summary>
	bool canBalanceLeft()
	{
		RaycastHit info;
		if (Physics.Raycast (Self.position + transform.up * 3, -Self.right, out info, 1, 1 << groundLayer))
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	bool canBalanceRight()
	{
		RaycastHit info;
		if (Physics.Raycast (Self.position + transform.up * 3, Self.right, out info, 1, 1 << groundLayer))
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Returns false only when both rays hit ground within fallDis, one 1.5 units behind and one at
	/// the character; if either misses, a fall is allowed.
	/// </summary>
	bool canFall()
	{
		RaycastHit info;
		if (Physics.Raycast (Self.position - Self.forward*1.5f + Self.up, -transform.up, out info, playerCtrl.fallDis, 1 << groundLayer) && 
		    Physics.Raycast (Self.position + Self.up, -transform.up, out info, playerCtrl.fallDis, 1 << groundLayer))
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	float tempVerticleSpeed;
	void UpdateFlyHeight()
	{
		if(character.isFly)
		{
			if(FlyFixHelper.instance!=null)//调整纠结怪飞行高度
			{
				if(FlyFixHelper.instance.IsFlyUP()){
					tempVerticleSpeed = FlyFixHelper.instance.fixUpSpeed;	
				}
				else tempVerticleSpeed = 10;
			}
			else tempVerticleSpeed = 10;
			// Closes the gap to track start height plus fly height at gap × deltaTime × rate.
			// Example: gap 2, rate 10 and a 0.02 s frame give 0.4 units.
			verticleDir = transform.TransformDirection( new Vector3(0,(groundTrackInfo.start.y - transform.position.y+(transform.up * character.GetFlyHeight()).y)*Time.deltaTime*tempVerticleSpeed,	0));
		}
		else
		{
			verticleDir = Vector3.zero;
		}
	}
	public void Jump()
	{
		if(canJump())
		{
			// jumpCount is reset below, which restarts UpdateLate's 6-frame landing guard.
			moveDir.y += playerCtrl.verticalSpeed;
			speedY = playerCtrl.verticalSpeed;
			if(playerCtrl as PlayerControl != null)
			{
				
				// For players, heights at take-off are recorded for the slope camera.
				character.jump_y=CameraFollow.Instance.target.position.y;
				CameraFollow.Instance.SetSlopeCamera();
				character.cur_y=Self.position.y;
			}
			character.isJump = true;
			character.jumpTime = 0;
			character.isRoll = false;
			playerCtrl.OnJump();
			jumpCount = 0;
		}
	}
	public bool canJump()
	{
		// Any one of these state flags blocks the jump.
		return !character.isJump && !character.isFly && !character.isBounce && !playerCtrl.isRowing && !character.isRollLoop&& !character.isDriverTiger && !character.isClimp && !character.isFall && !character.isShipEat && !character.isShipFire && !character.isSpoutWater && !character.isDriverAttack&& !character.disableJump;
	}

	private bool canRoll()
	{
		return  !character.isRoll && !character.isFly && !character.isBounce && !playerCtrl.isRowing && !character.isRollLoop&& !character.isDriverTiger && !character.isClimp && !character.isFall;
	}

	public void Roll()
	{
		if(canRoll())
		{
			// A downward push of twice verticalSpeed makes a roll in mid-air drop fast. canRoll
			// does not check isJump, so rolling during a jump is allowed.
			moveDir.y -= playerCtrl.verticalSpeed*2;
			speedY -= playerCtrl.verticalSpeed*2;
			character.isRoll = true;
			character.rollTime = character.MaxRollTime;
			playerCtrl.OnRoll();
		}
	}

	public override void StartAcc(float accTime,CameraParameterRecorder recorder,bool speedUp)
	{
		// The particle lasts accTime for the player and 0.7 s for others; recorder is kept so the
		// camera can be restored when the boost ends.
		if(speedUp)playerCtrl.showSpeedupParticle(playerCtrl.IsPlayer()?accTime:0.7f);
		character.MaxAccTime = accTime;
		character.isRoll = false;
		character.isAcc = true;
		character.isAccUp = speedUp;
		showSpeedEffect = true;
		this.recorder = recorder;
		character.acceleratorTime = 0f;
	}

	public override void StopAcc ()
	{
		if(character.isAcc)
		{
			character.isAcc = false;
			character.acceleratorTime = 0f;
			//摄像机参数还原
			if (recorder != null)
				recorder.RestoreCameraParam();
            if (CameraFollow.Instance.AccParticle && !PlayerControl.Instance.character.isRide) CameraFollow.Instance.AccParticle.SetActive (false);
		}
	}

	public void TurnLeft()
	{
		if(CanTurnLeft())
		{
			shiftTime = 0;

			//左右摇摆
			bool isEndTrack=Mathf.FloorToInt(character.trackId) == -1;
			if(!isEndTrack)
			{
				playerCtrl.OnTurnLeft(isEndTrack);
			}
			else
			{
				if(!playerCtrl.isRowing && !character.isBounce && !character.isDriverTiger && !character.isRide && !character.isClimp && !character.isFly && !character.isRollLoop)playerCtrl.OnTurnLeft(isEndTrack);
			}
			character.ChangeTrack(-1);
		}
	}

	private bool CanTurnLeft()
	{
		RaycastHit info;
		// Any Ground-layer hit within roadWidth to the side, from the look-ahead point 1 unit up,
		// blocks the turn; the right-hand check casts from 0.5 up.
		if (Physics.Raycast (Self.position + moveDir * changeTrackTime + Self.up * 1, Self.TransformDirection(-Vector3.right), out info, playerCtrl.roadWidth, 1 << groundLayer))
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	public void TurnRight()
	{
		if(CanTurnRight())
		{
			shiftTime = 0;
			//左右摇摆
			bool isEndTrack=Mathf.FloorToInt(character.trackId) == 1;
			if(!isEndTrack)
			{
				playerCtrl.OnTurnRight(isEndTrack);
			}
			else
			{
				if(!playerCtrl.isRowing && !character.isBounce && !character.isDriverTiger && !character.isRide && !character.isClimp && !character.isFly && !character.isRollLoop)playerCtrl.OnTurnRight(isEndTrack);
			}
			character.ChangeTrack(1);
		}
	}

	private bool CanTurnRight()
	{
		RaycastHit info;
		if (Physics.Raycast (Self.position + moveDir * changeTrackTime+Self.up*0.5f, Self.TransformDirection(Vector3.right), out info, playerCtrl.roadWidth, 1 << groundLayer))
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	public override void HandleCriticalHit ()
	{

	}

	public override void HandleDoubleTap ()
	{
		
	}

	public float bounceSpeedY;

	public Vector3 bounceStart= Vector3.zero;
	public float bounceTime;
	public Vector3 bounceDiretion;

	
	public override void BounceToPosition(Vector3 start, Vector3 target, float speed, float gravity,CameraParameterRecorder recorder)
	{
		//如果此次跳到的位置与上一个位置很近，就无需重新起跳
		if((target-bounceTarget).magnitude <1)
		{
			return;
		}
		playerCtrl.trans.position = start;
		bounceSpeedY = GetBounceSpeedY(start, target, speed, gravity);
		bounceSpeed = speed;
		bounceGravity = gravity;
		bounceTime = 0;
		bounceStart = start;
		bounceTarget = target;
		bounceDiretion = target - start;
		// Flattened so the bounce only turns the character horizontally.
		bounceDiretion = new Vector3(bounceDiretion.x, 0, bounceDiretion.z).normalized;
		character.isBounce = true;
		this.recorder = recorder;
		if(playerCtrl as PlayerControl != null)
		{
			float bounceDistance = Vector3.Distance(start, target);
			// Only for the player, past the distance threshold and with role index 0. Invoke finds
			// the method by name, so PlayLongBounceSound must keep that name.
			if(bounceDistance>PlayLongBounceSoundDis && GameDataManager.getCurrentRoleIndex() == 0)
				Invoke("PlayLongBounceSound",0.5f);
		}
		playerCtrl.OnBounceJump();
	}

	public void PlayLongBounceSound()
	{
		DLLMgr.PlaySound(PlayerControl.Instance.bounceSound);
	}

	private Vector3 bounceTarget;
	/// <summary>
	/// Explicit per-frame integration: gravity lowers the vertical speed, then horizontal and
	/// vertical speeds are applied.
	/// </summary>
	public void Bounce()
	{
		bounceSpeedY -= bounceGravity * Time.deltaTime;
		moveDir = bounceDiretion * bounceSpeed;
		moveDir.y += bounceSpeedY;
		characterController.Move(moveDir * Time.deltaTime + (character.isCanShift?shiftDir : Vector3.zero));
	}

	float GetBounceSpeedY(Vector3 start, Vector3 target, float speed, float gravity)
	{
		//有时候计算会有极小误差 所以大于5的时候才有效
		if(speed > 5)
		{
			Vector3 pos = start;
			// The dot product with the flat unit direction gives the horizontal distance, so t is
			// the flight time at constant speed.
			float t = Vector3.Dot(target - pos, (new Vector3(target.x, 0, target.z) - new Vector3(pos.x, 0, pos.z)).normalized) / speed;
			float a = t;
			float t2 = a;
			float dis = target.y - pos.y;
			// Solves dy = vy·t − g·t²/2 for vy. Example: 20 units across at speed 10 gives t = 2,
			// and with dy 0 and g 10 this gives vy = 10.
			float speedY = gravity * t2 * 0.5f + dis / t2;
			return speedY;
		}
		else
		{
			return 0;
		}
	}
}
