using UnityEngine;

/// <summary>
/// 角色（主角与 NPC）的控制：每帧让当前状态移动，把操作交给状态，把动作通知给动画
/// </summary>
public class CharacterControl : MonoBehaviour
{
    public Character character = new Character();

    [HowinInspectorLabel("跑道宽度")]
    public int roadWidth = 2;
    [HowinInspectorLabel("当前速度")]
    public float speed = 0f;
    [HowinInspectorLabel("目标速度")]
    public float currentSpeed = 20f;
    [HowinInspectorLabel("起跳速度")]
    public float verticalSpeed = 12f;
    [HowinInspectorLabel("重力")]
    public float gravity = 40f;
    [HowinInspectorLabel("坠落检测距离")]
    public float fallDis = 3f;

    public bool isRowing = false;
    public bool isBalanceShift = false;

    public PlayerModelController characterModelCtrl;
    public GameObject speedupParticle;

    [HideInInspector]
    public Transform trans;
    [HideInInspector]
    public CharacterState characterState;
    [HideInInspector]
    public Running running;

    protected bool isRun = true;

    protected virtual void Awake()
    {
        trans = transform;
        running = GetComponent<Running>();
        if (running == null)
            running = gameObject.AddComponent<Running>();
        if (characterModelCtrl == null)
            characterModelCtrl = GetComponentInChildren<PlayerModelController>();
        GameEventDispatcher.addListener(CharacterAccEvent.Name, OnAccEvent);
        GameEventDispatcher.addListener(CharacterBounceEvent.Name, OnBounceEvent);
    }

    protected virtual void Start()
    {
        running.Init();
        running.Reset();
        characterState = running;
    }

    protected virtual void OnDestroy()
    {
        GameEventDispatcher.removeListener(CharacterAccEvent.Name, OnAccEvent);
        GameEventDispatcher.removeListener(CharacterBounceEvent.Name, OnBounceEvent);
    }

    protected virtual void Update()
    {
        if (Master.GameState != GameState.Running || !isRun || characterState == null)
            return;
        characterState.Move();
    }

    protected virtual void LateUpdate()
    {
        if (Master.GameState != GameState.Running || !isRun || characterState == null)
            return;
        characterState.UpdateLate();
    }

    public virtual bool IsPlayer()
    {
        return false;
    }

    public Vector3 GetMoveDirect()
    {
        return characterState != null ? characterState.GetMoveDirect() : trans.forward;
    }

    public void HandleControl(SwipeDir dir)
    {
        if (characterState != null)
            characterState.HandleSwipe(dir);
    }

    void OnAccEvent(object sender, GameEvent evt)
    {
        CharacterAccEvent accEvt = evt as CharacterAccEvent;
        if (accEvt.characterCtrl != this || characterState == null)
            return;
        if (accEvt.isAcc)
            characterState.StartAcc(accEvt.accTime, accEvt.recorder, accEvt.speedUp);
        else
            characterState.StopAcc();
    }

    void OnBounceEvent(object sender, GameEvent evt)
    {
        CharacterBounceEvent bounceEvt = evt as CharacterBounceEvent;
        if (bounceEvt.playerControl != this || characterState == null)
            return;
        characterState.BounceToPosition(bounceEvt.startPos, bounceEvt.target, bounceEvt.speedX, bounceEvt.gravity, bounceEvt.recorder);
    }

    public void showSpeedupParticle(float time)
    {
        if (speedupParticle == null)
            return;
        speedupParticle.SetActive(true);
        CancelInvoke("HideSpeedupParticle");
        Invoke("HideSpeedupParticle", time);
    }

    void HideSpeedupParticle()
    {
        if (speedupParticle != null)
            speedupParticle.SetActive(false);
    }

    protected void SendAnimatorEvent(AnimatorEventType type, int param = 0)
    {
        if (IsPlayer())
            GameEventDispatcher.dispatcherEvent(this, new AnimatorEvent(type, param));
    }

    public virtual void OnJump()
    {
        if (characterModelCtrl != null) characterModelCtrl.aniControl.playJump();
        SendAnimatorEvent(AnimatorEventType.Jump);
    }

    public virtual void OnRoll()
    {
        if (characterModelCtrl != null) characterModelCtrl.aniControl.playRoll();
        SendAnimatorEvent(AnimatorEventType.Roll);
    }

    public virtual void OnFall()
    {
        if (characterModelCtrl != null) characterModelCtrl.aniControl.playRiseToAir();
        SendAnimatorEvent(AnimatorEventType.Rise_To_Air);
    }

    public virtual void OnGround()
    {
        if (characterModelCtrl != null) characterModelCtrl.aniControl.playFallToGround();
        SendAnimatorEvent(AnimatorEventType.Fall_To_Ground);
    }

    public virtual void OnBounceJump()
    {
        if (characterModelCtrl != null) characterModelCtrl.aniControl.playHighJump();
        SendAnimatorEvent(AnimatorEventType.HighJump);
    }

    /// <summary>
    /// isEndTrack：已在最左道，只摆动不换道
    /// </summary>
    public virtual void OnTurnLeft(bool isEndTrack)
    {
        if (characterModelCtrl != null) characterModelCtrl.aniControl.playTurnLeft(isEndTrack ? 1 : 0);
        SendAnimatorEvent(AnimatorEventType.Turn_Left, isEndTrack ? 1 : 0);
    }

    public virtual void OnTurnRight(bool isEndTrack)
    {
        if (characterModelCtrl != null) characterModelCtrl.aniControl.playTurnRight(isEndTrack ? 1 : 0);
        SendAnimatorEvent(AnimatorEventType.Turn_Right, isEndTrack ? 1 : 0);
    }
}
