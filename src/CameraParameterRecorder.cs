/*
 * Stores one set of camera distance, height, damping and fly parameters, and hands them to
 * CameraFollow the first time the player reaches this object. Trigger entry by an object tagged
 * and named Player calls TriggerResult, which does nothing in level mode after the level is
 * complete. SetParam then either sends a full CameraParam or, when restorePreParam is set, only
 * the damping values. The one-shot flag is cleared in OnEnable, so a re-enabled object can fire
 * again.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 摄影机参数存储器
/// CP可以自己放在场景其他东西里的
/// </summary>
public class CameraParameterRecorder :MonoBehaviour
{
    public enum CameraRecorderType
    {
        仅适用当前障碍方案, 适用于所有障碍方案
    }

    public CameraRecorderType type;
    public string notes = "";
    //store
    public float distance = 8.99f;
    public float height = 3.45f;
    public float shiftAngle = 0f;
    public float distanceDamping = 10f;
    public float heightDamping = 1f;
    public float shiftDamping = 3f;
    public bool isFollowTarget = true;
    public float lerpDamping = 1f;
    public float targetPosDamping = 10f;
    public float targetRotDamping = 3f;
    public float fieldOfViewDamping = 10f;
    public float farDamping = 10f;
   
    // fly
    public float fileOfView = 55f;
    public float farClipPlane = 140f;
    public Vector3 targetPos;
    public Vector3 targetRot;
    public bool restorePreParam = false;
    public bool restoreDemping = false;
    // isTrigger
    private bool isFlyTriggerEnter = false;
    public bool isAutoRotate = true;

    private Transform self;

    void OnTriggerEnter(Collider other)
    {
        // Objects that also carry an ObstacleComponent never respond to trigger entry.
        if (GetComponent<ObstacleComponent>()) return;
        if (isFlyTriggerEnter)
            return;
        if (other.CompareTag("Player"))
        {
            // Requires both the Player tag and the exact name Player; other tagged colliders are
            // ignored.
            if (other.gameObject.name.Equals("Player"))
            {
                TriggerResult();
                isFlyTriggerEnter = true;
            }
        }
    }

    void Awake()
    {
        self = transform;
    }

    void OnEnable()
    {
        isFlyTriggerEnter = false;
    }

    void Update()
    {
        // While flying, the object counts as passed when it is less than 3 units ahead along the
        // player's forward (or behind) and within 20 units (400 = 20²). This marks it used without
        // applying any parameters.
        if (!isFlyTriggerEnter && PlayerControl.Instance.character.isFly)
        {
            if (Vector3.Dot(PlayerControl.Instance.trans.forward, self.position - PlayerControl.Instance.trans.position) < 3)
            {
                if (Vector3.SqrMagnitude(self.position - PlayerControl.Instance.trans.position) < 400)
                    isFlyTriggerEnter = true;
            }
        }
    }

    public void TriggerResult()
    {
        // In level mode with a finished level, nothing is applied. The flag is still set by the
        // caller.
        if (GameControl.instance != null && GameControl.instance.isLevelMode
            && LevelModelManager.Instance != null && LevelModelManager.Instance.isComplete)
        {
            return;
        }
        SetParam();
    }

    public void SetParam()
    {
        if (CameraFollow.Instance != null)
        {
            // With restorePreParam false, every stored field is copied into a fresh CameraParam
            // and sent as a replacement.
            if (!restorePreParam)
            {
                CameraParam param = new CameraParam();
                param.distance = distance;
                param.height = height;
                param.shiftAngle = shiftAngle;
                param.distanceDamping = distanceDamping;
                param.shiftDamping = shiftDamping;
                param.isFollowTarget = isFollowTarget;
                param.heightDamping = heightDamping;
                param.lerpDamping = lerpDamping;
                param.isAutoRotate = isAutoRotate;

                param.fileOfView = fileOfView;
                param.farClipPlane = farClipPlane;
                param.targetPos = targetPos;
                param.targetRot = targetRot;

                param.targetPosDamping = targetPosDamping;
                param.targetRotDamping = targetRotDamping;
                param.fieldOfViewDamping = fieldOfViewDamping;
                param.farDamping = farDamping;
                CameraFollow.Instance.replaceCameraParam(param, true, -1);
            }
            else
            {
                RestoreCameraParam();
            }
        }
    }

    /// <summary>
    /// Sends only the damping values and passes restoreDemping along. SetParam calls it after
    /// checking that CameraFollow.Instance is not null.
    /// </summary>
    public void RestoreCameraParam()
    {
        CameraParam param = new CameraParam();
        param.distanceDamping = distanceDamping;
        param.shiftDamping = shiftDamping;
        param.heightDamping = heightDamping;

        param.targetPosDamping = targetPosDamping;
        param.targetRotDamping = targetRotDamping;
        param.fieldOfViewDamping = fieldOfViewDamping;
        param.farDamping = farDamping;
        CameraFollow.Instance.RestoreCameraParam(param, restoreDemping);
    }
}
