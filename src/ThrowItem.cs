/*
 * Animates a thrown coin in the UI. ResetAni picks a start side and a random launch angle, then
 * FixedUpdate moves the item under gravity and bounces it off a floor height with damped speed.
 * When the bounces run out or one gets too weak, it waits StayTime, which the pointer entering it
 * cuts short. onBounceAniEnd then awards a random coin amount, shows a tip and tweens the item to
 * a target, calling the reset's callback on arrival.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// 可抛出的物体
/// 1、通过角度 从起始位置 匀速向某个方向移动 受到地心引力影响后加速移动。
/// 2、落地后根据系统类型情况 进行反弹次数的累加
/// 3、反弹衰减后 在向左或右滑动出去
/// </summary>
public class ThrowItem : MonoBehaviour,IPointerEnterHandler
{
    #region 初始化可调节数值

    //抛出力度
    [HowinInspectorLabel("抛出力度")]
    public float Power = 10;
    [HowinInspectorLabel("抛出的角度")]
    public float Angle = 15;
    [HowinInspectorLabel("角度偏移")]
    public float AngleOffset = 1.0f;
    //重力系数
    [HowinInspectorLabel("重力")]
    public float Gravity = -10;
    //下衰减
    [HowinInspectorLabel("衰减率")]
    public float Damping = 0.6f;
    //反弹次数阈值
    [HowinInspectorLabel("弹跳次数")]
    public int BounceCount = 3;
    //反弹结束停留时间
    [HowinInspectorLabel("弹跳结束停留时间")]
    public float StayTime = 3f;

    [HowinInspectorLabel("左起始")]
    public Vector3 FromPosL;
    [HowinInspectorLabel("右起始")]
    public Vector3 FromPosR;
    [HowinInspectorLabel("弹起位置")]
    public Vector3 FloorPos;
    [HowinInspectorLabel("移向的目标")]
    public Vector3 TargetPos;

    public int[] CoinNums;
    public GameObject coinParticle;

    #endregion

    #region 运动属性
    //滑动方向
    private Vector3 MoveSpeed;
    //重力方向
    private Vector3 GritySpeed = Vector3.zero;
    //下落时间计数
    private float dTime;
    //计算变量 用于计算反弹次数
    private int tempCount;
    //每个金币，每次运动，有自己的开始角度
    private float startAngle;
    //是否在反弹阶段
    private bool bounceFlag = true;
    //开始移动
    private bool startMoveFlag = false;
    //停留状态
    private bool stayflag = false;
    //改变方向状态
    private bool changeFlag = false;
    /// <summary>
    /// Launch rotation, reused to tilt each bounce's upward speed.
    /// </summary>
    private Quaternion tempAngle;

    public DG.Tweening.DOTweenAnimation m_RotateAnim;
    public void Start()
    {
    }
    /// <summary>
    /// 匀速线性 运动
    /// </summary>
    public void FixedUpdate()
    {
        if (bounceFlag)
        {
            if (tempCount > 0)
            {
                // changeFlag makes each floor contact count once while the item is still at or
                // below FloorPos.y; it clears after the item rises above.
                if (this.transform.localPosition.y <= FloorPos.y && !changeFlag)
                {
                    //落到地面 获取反弹值 并转换模式
                    MoveSpeed = tempAngle * new Vector3(0, -GritySpeed.y * (1 - Damping), 0);
                    dTime = 0;
                    changeFlag = true;
                    tempCount--;
                    // A bounce of at most 1 unit/s ends bouncing early; -1 sends the next step to
                    // the stay phase.
                    if (MoveSpeed.y <= 1 && tempCount > 0)
                    {
                        tempCount = -1;
                    }
                }
                else
                {
                    // Downward speed grows linearly with fall time, and dTime resets at every
                    // bounce, so each arc restarts from zero downward speed.
                    GritySpeed.y = Gravity * (dTime += Time.fixedDeltaTime);

                    this.transform.Translate(MoveSpeed * Time.fixedDeltaTime);
                    this.transform.Translate(GritySpeed * Time.fixedDeltaTime);

                    if (this.transform.localPosition.y > FloorPos.y)
                    {
                        changeFlag = false;
                    }
                }
            }
            else
            {
                bounceFlag = false;
                stayflag = true;
            }
        }
        if (stayflag)
        {
            // The stay ends after StayTime, or at once if OnClickItem zeroed the timer.
            // startMoveFlag then runs onBounceAniEnd exactly once.
            tempStayTime -= Time.fixedDeltaTime;
            if (tempStayTime <= 0)
            {
                stayflag = false;
                startMoveFlag = true;
            }
        }
        //开始移动
        if (startMoveFlag)
        {
            startMoveFlag = false;
            onBounceAniEnd();
        }
    }

    void Update()
    {
        if (stayflag)
        {
        }
    }
    #endregion

    /// <summary>
    /// 重置动画
    /// </summary>
    /// <param name="toLeft">是否向左 默认值为true</param>
	public void ResetAni(bool toLeft=true,CallBack_Void callback = null)
    {
        // Starts each throw. It resets every phase flag, the stay timer, the callback and the
        // start position; the angle is Angle plus a random ±AngleOffset, mirrored for the
        // right-hand start.
        bounceFlag = true;
        startMoveFlag = false;
        stayflag = false;
        tempStayTime = StayTime;
        this.aniEndCallback = callback;
        this.transform.localEulerAngles = Vector3.zero;
        //起始位置
        Vector3 fromPos = toLeft ? FromPosL : FromPosR;
        tempCount = BounceCount;
        this.transform.localPosition = fromPos;
        //初始角度
        float tempOffset = Random.Range(-AngleOffset, AngleOffset);
        startAngle = Angle + tempOffset;
        startAngle = toLeft ? startAngle : -startAngle;

        // Vector3.up rotated about Z by startAngle and scaled by Power; with angle 15 and Power 10
        // this is about (-2.6, 9.7, 0).
        MoveSpeed = Quaternion.Euler(new Vector3(0, 0, startAngle)) * Vector3.up * Power;

        dTime = 0;
        tempAngle = Quaternion.Euler(new Vector3(0, 0, startAngle));
    }

    [HideInInspector]
    public float tempStayTime = 0;
    private CallBack_Void aniEndCallback;
    private void onBounceAniEnd()
    {
        //!设置自动跳动时掉落金币数量
        int index = Random.Range(0, CoinNums.Length);
        int tempCoinNum = CoinNums[index];
        //播放音效
        MusicManager.PlayOneShotUI(MusicManager.instance.m_HitMonsterCoin);
        Vector3 pos = this.transform.localPosition;
        if(pos.x > 300)
        {
            pos.x = 300;
        }
        HitMonsterUI.instance.ShowCoinNumTips(tempCoinNum, pos);
        ItemManager.instance.AddItem(ItemID.Coin, tempCoinNum);

        m_RotateAnim.DORestart();
        //之后开始飞往的目标
        this.transform.DOLocalMove(TargetPos, 0.5f)
        .OnStepComplete(onMoveToTarget);
        coinParticle.SetActive(true);
    }

    //移动到达目标后，
    public void onMoveToTarget()
    {
        if (aniEndCallback != null)
        {
            aniEndCallback();
        }
    }
    /// <summary>
    /// 金币被点击
    /// </summary>
    public void OnClickItem()
    {
        if (stayflag)
        {
            tempStayTime = 0f;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Only a pointer entering this object itself, not a child, skips the remaining stay time.
        if(eventData.pointerEnter == this.gameObject)
        {
            this.OnClickItem();
        }
    }
}
