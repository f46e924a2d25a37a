/*
 * Keeps a camera behind the player once Initialize has cached the camera, the player, the
 * dolly-zoom component and the static instance. UpdateCameraPosition is the per-frame entry point.
 * It sets a speed multiplier from flying state, eases FollowDelta toward its target, and starts or
 * stops the dolly zoom from the accelerator and warp timers. Only on frames where the player has
 * moved does it build a pose: the flattened move direction, turned by an eased shift angle and
 * rate-limited against last frame, offset by FollowDelta and shake, then smoothed.
 * CHANGE_CAMERA_ATTRI_EVT events replace the shift angle and the target offset.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CameraDollyZoomFx))]
public class CameraFollowPlayer : MonoBehaviour
{
    // 背景裁剪距离
    private const float CLIPPING_FAR_DISTANCE = 140f;

    // 墙壁距离角色最近的距离
    private const float MIN_WALL_DISTANCE = 2f;
    // 角色死亡后相机离角色远的距离
    private const float DEATHCAM_MIN_VERTICAL_DISTANCE = 3f;
    private const float DEATHCAM_MAX_VERTICAL_DISTANCE = 15f;

    private const float MIN_WALL_SMOOTHING_END_DISTANCE = 4.3f;
    private const float MIN_WALL_SMOOTHING_START_DISTANCE = 9.3f;

    private const float MIN_CEILING_SMOOTHING_END_DISTANCE = 4.3f;
    private const float MIN_CEILING_SMOOTHING_START_DISTANCE = 9.3f;

    /// <summary>
    /// 最大相机倾斜角度
    /// </summary>
    private const float MAX_CAMERA_FLOOR_ROTATION_ANGLE = 30f;

    private const float VERSUS_START_CAMERA_PANNING_HORIZONTAL_OFFSET = 1f;

    /// <summary>
    /// Goal offset for FollowDelta. A camera attribute event with a zero delta resets it to
    /// defaultFollowDelta.
    /// </summary>
    public Vector3 targetFollowDelta;
    public Vector3 defaultFollowDelta;
    public AnimationCurve parabolicRespawnCurve;

    [HideInInspector]
    public Vector3 shakeOffset;

    public Material skyboxHighQuality;
    public Material skyboxLowQuality;

    private CharacterControl player;

    //摄像机
    private Camera cam;

    //摄像机transform
    public Transform camTransform;

    /// <summary>
    /// 镜头动态缩短拉长的实现
    /// </summary>
    private CameraDollyZoomFx dollyZoomFx;

    /// <summary>
    /// 最后一次角色所在步行环境的rotation，当角色在悬浮空间中仍然会使用这个rotation作为角度基准
    /// </summary>
    private Quaternion lastChunkBelowRotation;

    private Vector3 playerPosition;

    /// <summary>
    /// 主角位置
    /// </summary>
    private Vector3 lastPlayerPosition;

    private Vector3 smoothTargetPosition;

    private Vector3 smoothPositionVelocity;

    /// <summary>
    /// With the defaults, the camera's height is smoothed over 0.3 s but always kept within 2 units
    /// below and 1 unit above the target height.
    /// </summary>
    public float CAMERA_SMOOTH_VELOCITY_Y_TIME = 0.3f;

    public float CAMERA_SMOOTH_MIN_DELTA_Y = -2f;

    public float CAMERA_SMOOTH_MAX_DELTA_Y = 1f;

    /// <summary>
    /// Current offset, expressed in the frame of the target rotation. It moves toward the target
    /// offset by at most FollowDeltaChangeSpeed units per second.
    /// </summary>
    public Vector3 FollowDelta = new Vector3(0f, 3f, -8.4f);

    public Vector3 FollowDeltaSprinting = new Vector3(1.5f, 2.5f, -5f);

    public float FollowDeltaChangeSpeed = 3f;

    /// <summary>
    /// 相机的上一帧的刚体旋转，和用球星插值得到的刚体旋转无关
    /// </summary>
    /// 例如：当前帧相机的刚体旋转为 25f, 25f, 25f，计算得到的刚体旋转变为 30f, 30f, 30f，此时用 previousRotationNoTilting 赋值，得到的是刚体旋转为 25f, 25f, 25f
    private Quaternion previousRotationNoTilting;

    public float StompCameraRotation = 30f;

    // 主角加速状态时的 dollyzoom 后退的距离系数与持续时间
    public float WarpAcceleratorDollyZoomDistanceMultiplier = 0.35f;

    public float WarpAcceleratorDollyZoomSmoothTime = 0.5f;

    // 主角处于冲刺时的 dollyzoom 后退的距离系数与持续时间
    public float SprintDollyZoomDistanceMultiplier = 0.9f;

    public float SprintDollyZoomSmoothTime = 0.2f;

    /// <summary>
    /// Degrees and units per second. Both are multiplied by speedMultiplier, so flying gives 360°/s
    /// and 800 units/s.
    /// </summary>
    public float MaxCameraRotationSpeed = 90f;

    public float MaxCameraMovementSpeed = 200f;

    // 角色速度减缓时相机的减缓速度（角度）
    public float StrafeFloorCameraSmoothingDistance = 50f;

    public float speedMultiplier = 1f;

    private static CameraFollowPlayer instance;

    private Vector3 deathCamVerticalMovement = Vector3.zero;

    public bool Enable = true;

    /// <summary>
    /// Pitch kick target set by OnHitGround.
    /// </summary>
    public float MaxLocalRotX = -1;

    private float cameraSmoothVelocityY;

    private float tilting = 0f;

    private float tiltVel = 0f;

    private float newX;

    private float newZ;

    public float shiftSpeed;

    private float localPosX;

    private float localRotX;

    /// <summary>
    /// A nonzero value makes the local pitch lerp toward it at rate 10. Once within 0.1 it is reset
    /// to zero, and the pitch eases back at rate 5.
    /// </summary>
    public float targetLocalRotX;

    private float cameraTangentDistance;

    /// <summary>
    /// Cleared by Reset, so the first frame afterwards takes the raw rotation instead of turning
    /// from a stale one.
    /// </summary>
    private bool lastInterpolatedRotationFromForwardValid;

    private Quaternion lastInterpolatedRotationFromForward;

    /// <summary>
    /// Yaw offset in degrees set by events; curShiftAngle eases toward it.
    /// </summary>
    public float shiftAngle = 0f;

    private Vector3 moveFward;

    private Vector3 moveDirect;

    private Vector3 moveDirectRight;

    public float lookHeight;

    public float curShiftAngle;

    private bool followingFallingFred;

    private Quaternion lastFollowingFallingFredRotation;

    /// <summary>
    /// Must run before UpdateCameraPosition or Reset, since both rely on player and dollyZoomFx.
    /// Instance stays null until this call.
    /// </summary>
    public void Initialize()
    {
        cam = GetComponent<Camera>();
        player = PlayerControl.Instance;
        lastChunkBelowRotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
        dollyZoomFx = GetComponent<CameraDollyZoomFx>();
        previousRotationNoTilting = camTransform.rotation;
        instance = this;
        GameEventDispatcher.addListener("CHANGE_CAMERA_ATTRI_EVT", OnCameraAttriChange);
    }

    public void OnCameraAttriChange(object obj, GameEvent evt)
    {
        shiftAngle = (evt as ChangeCameraAttriEvent).shiftAngle;
        // A zero delta means "use the default offset"; any other delta becomes the new target.
        if ((evt as ChangeCameraAttriEvent).delta == Vector3.zero)
            targetFollowDelta = defaultFollowDelta;
        else
            targetFollowDelta = (evt as ChangeCameraAttriEvent).delta;
    }

    public static CameraFollowPlayer Instance
    {
        get
        {
            return instance;
        }
    }

    public Camera GetCamera()
    {
        return cam;
    }

    public void UpdateCameraPosition()
    {
        // Nothing updates unless the game state is Running and Enable is true.
        if (Master.GameState != GameState.Running || !Enable)
        {
            return;
        }
        playerPosition = player.trans.position;
        UpdateSpeedMultiplier();
        UpdateFollowDelta();
        UpdateDollyZoom();
        // When the player has not moved since the last frame, no new pose is computed or smoothed,
        // so the camera stays where it is.
        if (lastPlayerPosition != playerPosition)
        {
            UpdateFollowPlayer();
        }
        lastPlayerPosition = playerPosition;
    }

    /// <summary>
    /// Limits position to MaxCameraMovementSpeed*speedMultiplier per second (200*1*0.016 ≈ 3.2
    /// units per 60 fps frame). It then damps height separately and clamps it around the target: a
    /// target y of 10 keeps the camera between 8 and 11. Finally it turns rotation by a capped
    /// angle, and applies pitch and roll to this object's local rotation.
    /// </summary>
    private void UpdateCameraSmooth(Vector3 newPosition, Quaternion newRotation, float extraRotationMultiplier = 1f)
    {
        Vector3 oldCameraPosition = camTransform.position;
        float cameraPosY = oldCameraPosition.y;

        newPosition = Vector3.MoveTowards(oldCameraPosition, newPosition, MaxCameraMovementSpeed * speedMultiplier *
                                                                          Time.deltaTime);

        var horizontalNewPosition = new Vector2(newPosition.x, newPosition.z);

        float newPosY = newPosition.y;

        newPosY = Mathf.Clamp(MathUtils.SmoothDamp(cameraPosY, newPosY, ref cameraSmoothVelocityY,
                                  CAMERA_SMOOTH_VELOCITY_Y_TIME),
                              newPosY + CAMERA_SMOOTH_MIN_DELTA_Y,
                              newPosY + CAMERA_SMOOTH_MAX_DELTA_Y);

        camTransform.position = new Vector3(horizontalNewPosition.x, newPosY, horizontalNewPosition.y);
        camTransform.rotation = MathUtils.RotateTowards(camTransform.rotation, newRotation,
                                                        MaxCameraRotationSpeed * speedMultiplier * Time.deltaTime * extraRotationMultiplier);

        // Recorded before the roll is applied, so it never contains the device tilt.
        previousRotationNoTilting = camTransform.rotation;

        // Device tilt on x, smoothed over 0.2 s, then scaled by 15 into roll degrees: a tilt of
        // 0.5 gives a roll of −7.5°.
        float target = Input.acceleration.x;
        tilting = MathUtils.SmoothDamp(tilting, target, ref tiltVel, 0.2f);

        // Example with MaxLocalRotX −1: the pitch approaches −1 at rate 10. Within 0.1 of it, the
        // target switches to 0 and the pitch returns at rate 5.
        if (targetLocalRotX != 0 && Mathf.Abs(targetLocalRotX - localRotX) < 0.1f)
        {
            targetLocalRotX = 0;
        }

        if (targetLocalRotX == 0)
        {
            localRotX = Mathf.Lerp(localRotX, targetLocalRotX, Time.deltaTime * 5f);
        }
        else
        {
            localRotX = Mathf.Lerp(localRotX, targetLocalRotX, Time.deltaTime * 10f);
        }
        // Rotation on this transform is local and stacks on camTransform's world rotation; pitch
        // is lookHeight plus the landing kick.
        transform.localRotation = Quaternion.Euler(lookHeight + localRotX, 0f, -tilting * DEATHCAM_MAX_VERTICAL_DISTANCE);
    }

    private void UpdateFollowDelta()
    {
        // Local copy that shadows the field. x and y always come from the field; z comes from the
        // dolly zoom while it is active or stopping.
        Vector3 targetFollowDelta;
        targetFollowDelta.x = this.targetFollowDelta.x;
        targetFollowDelta.y = this.targetFollowDelta.y;

        if (dollyZoomFx.FxActive || dollyZoomFx.FxStopping)
        {
            targetFollowDelta.z = dollyZoomFx.DzDistance;
        }
        else
        {
            targetFollowDelta.z = this.targetFollowDelta.z;
        }

        // At FollowDeltaChangeSpeed 3 and 60 fps the offset moves at most 0.05 units per frame.
        FollowDelta = Vector3.MoveTowards(FollowDelta, targetFollowDelta, Time.deltaTime * FollowDeltaChangeSpeed);
    }

    private void UpdateSpeedMultiplier()
    {
        // Flying quadruples every speed and turn limit that reads speedMultiplier.
        if (player.character.isFly)
            speedMultiplier = 4f;
        else
            speedMultiplier = 1f;
    }

    private void UpdatePlayerDying()
    {
    }

    private void UpdateFollowPlayer()
    {
        // Order matters: the rotation is chosen first, then the offset is rotated by it, then
        // shake is added. The result is stored as the last rotation and smoothed.
        Vector3 newPos = playerPosition;

        Quaternion newRot = camTransform.rotation;
        Vector3 fwd = GetInterpolatedForwardFromPath(ref newRot);
        CheckCameraCollisionAgainstTrack(ref newPos, ref newRot, fwd);
        newPos += shakeOffset;

        lastChunkBelowRotation = newRot;
        smoothTargetPosition = player.trans.position;
        UpdateCameraSmooth(newPos, newRot, 1f);

        // Lateral shift follows the lane: trackId 1 with roadWidth 2 targets x = −0.8, reached at
        // rate shiftSpeed.
        localPosX = Mathf.Lerp(localPosX, player.character.trackId * player.roadWidth * -0.4f, Time.deltaTime * shiftSpeed);

        transform.localPosition = new Vector3(localPosX, 0, 0);
    }

    /// <summary>
    /// Starts the pitch kick described at targetLocalRotX.
    /// </summary>
    public void OnHitGround()
    {
        targetLocalRotX = MaxLocalRotX;
    }

    private Vector3 GetInterpolatedForwardFromPath(ref Quaternion newRot)
    {
        moveDirect = player.GetMoveDirect().normalized;

        moveFward = Vector3.Lerp(moveFward, moveDirect, Time.deltaTime * 5f);

        // The direction is flattened to the horizontal plane so the camera yaw ignores climbs and
        // drops.
        Vector3 moveProject = moveDirect;
        moveProject.y = 0;
        moveProject.Normalize();

        newRot = Quaternion.LookRotation(moveProject, Vector3.up);
        curShiftAngle = Mathf.Lerp(curShiftAngle, shiftAngle, Time.deltaTime * 5f);
        // The shift is applied in local space, so it turns the view left or right of the move
        // direction.
        newRot = newRot * Quaternion.Euler(0, curShiftAngle, 0);

        // Caps the turn from last frame's rotation at MaxCameraRotationSpeed*speedMultiplier
        // degrees per second. The returned forward is then taken from the capped rotation.
        if (lastInterpolatedRotationFromForwardValid)
        {
            if (!float.IsNaN(lastInterpolatedRotationFromForward.x))
            {
                newRot = MathUtils.RotateTowards(lastInterpolatedRotationFromForward, newRot,
                                                    Time.deltaTime * MaxCameraRotationSpeed * speedMultiplier);
                moveProject = newRot * Vector3.forward;

            }
            else
            {
                // If the stored rotation is NaN, the uncapped rotation is used. Storing it below
                // replaces the NaN.
                HowinLog.Warning(new object[]
                        {
                        "CameraFollowPlayer.GetInterpolatedForwardFromPath(): The value of 'lastInterpolatedRotationFromForward' is NaN, resetting"
                        });
            }
        }

        lastInterpolatedRotationFromForward = newRot;
        lastInterpolatedRotationFromForwardValid = true;
        return moveProject;
    }

    /// <summary>
    /// Returns the player position plus FollowDelta rotated by newRot. The default (0, 3, −8.4)
    /// puts the camera 3 up and 8.4 behind the facing direction. newRot is left unchanged.
    /// </summary>
    private void CheckCameraCollisionAgainstTrack(ref Vector3 newPos, ref Quaternion newRot, Vector3 fwd)
    {
        newPos = newPos + newRot * FollowDelta;
    }

    private void UpdateDollyZoom()
    {
        // Starts the zoom when the accelerator is running or a warp has lasted more than 0.5 s. It
        // goes from the target z to 35% of it over 0.5 s: −8.4 to −2.94.
        if (!dollyZoomFx.FxActive)
        {
            if (player.character.acceleratorTime > 0f || player.character.warpTime > WarpAcceleratorDollyZoomSmoothTime)
            {
                dollyZoomFx.StartFx(targetFollowDelta.z, targetFollowDelta.z * WarpAcceleratorDollyZoomDistanceMultiplier,
                                    WarpAcceleratorDollyZoomSmoothTime);
            }
        }

        if (dollyZoomFx.FxActive)
        {
            // Stops only when acceleratorTime is exactly zero and no warp has lasted over 0.5 s.
            if (player.character.acceleratorTime == 0f && player.character.warpTime <= WarpAcceleratorDollyZoomSmoothTime)
            {
                dollyZoomFx.StopFx();
            }
        }
    }

    /// <summary>
    /// Snaps the camera behind the player and clears the rate-limit memory and the dolly zoom.
    /// Setting lastPlayerPosition here means no follow update runs until the player moves again.
    /// </summary>
    public void Reset()
    {
        lastChunkBelowRotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
        camTransform.position = player.trans.position + FollowDelta;
        camTransform.rotation = Quaternion.LookRotation(player.transform.forward);
        previousRotationNoTilting = camTransform.rotation;
        lastInterpolatedRotationFromForwardValid = false;
        lastPlayerPosition = player.trans.position;
        deathCamVerticalMovement = Vector3.zero;
        dollyZoomFx.ResetFx();
    }

    private void OnDrawGizmos()
    {
    }
}
