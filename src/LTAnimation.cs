/*
 * Base lifecycle for these animations, run over mStatus. startIntro or startOutro raises the
 * callback, sets INTRO or OUTRO and calls the subclass's onAnimaStart. FixedUpdate waits out
 * timeToShow, then calls onUpdate each fixed step while the status is INTRO or OUTRO. A subclass
 * ends a phase with stop(), which moves to SHOW or HIDE. Later steps count down timerToEnd, raise
 * the finish callback and apply the outro, hide and disable flags.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 动画显示与隐藏公共类
/// </summary>
public abstract class LTAnimation : MonoBehaviour
{

    //是否生命周期动画播放后就销毁自己
    public bool removeAnimaAfterFinished = false;

    /// <summary>
    /// 动画类型
    /// </summary>
    public enum AnimaType
    {
        /// <summary>
        /// 透明度动画
        /// </summary>
        ALPHA,
        /// <summary>
        /// 大小缩放动画
        /// </summary>
        SCALE,
        /// <summary>
        /// 位移动画
        /// </summary>
        POSITION,
        /// <summary>
        /// 弹动幻灯片
        /// </summary>
        SLIDEBOUNCE,
        /// <summary>
        /// 大小缩放扩张
        /// </summary>
        SCALEBOUND
    };

    public enum AnimaStatus
    {
        SHOW,
        INTRO,
        HIDE,
        OUTRO
    };

    public enum CURVE
    {
        LINE,//line y=kx
        LN,//ln
        CONIC,//抛物线
        COS//余玄
    };
    #region 公共属性
    protected GameObject target = null;
    protected Transform mTrans;

    public AnimaType mType = AnimaType.ALPHA;

    /// <summary>
    /// Public so groups can read each child's phase; SHOW and HIDE are the resting states after
    /// stop().
    /// </summary>
    public AnimaStatus mStatus = AnimaStatus.HIDE;
    
    public CURVE mCurve = CURVE.LINE;

    public float timerToEnd = 0f;
    private float mEndTime = 0f;//自行消失时间
    private bool stopAtEnd = false;
    public bool startOnEnable = false;//激活动画在EnableObject
    public bool startOnDisable = false;//开始动画在DisableObject
    public bool disableAfterOutro = true;//Outro动画完成后，设置Enable=false;
    public float timeToShow = 0f;//启动延迟
    private float mStartTime = 0f;//启动时间，用于显示延迟
    public bool hideAfterFinish = false;//动画完成之后设置GameObject SetActive false;
    public bool hideAfterIntro = false;//Intro动画在完成后GameObject不可见；
    public bool disableAfterIntro = false;//intro动画在完成后disable掉本动画控制；
    public GameObject Tag;

    #endregion

    protected float deltaTime;

    protected abstract void onUpdate(float deltaTime);

    /// <summary>
    /// onAnimaStart clears this and FixedUpdate sets it again when a phase finishes, so OnEnable
    /// and OnDisable do not start a phase while one runs.
    /// </summary>
    private bool autoEnabled = true;

    #region  public Functions
    public delegate void onAnimaEvent(LTAnimation target, bool intro, bool finish);
    private onAnimaEvent onCallback;

    public delegate void onTimeReachEvent(LTAnimation target, bool show);
    private onTimeReachEvent onTimeReachCallback;
    #endregion

    public event onAnimaEvent callback
    {
        add { this.onCallback += value; }
        remove { this.onCallback -= value; }
    }

    public event onTimeReachEvent onTimeReach
    {
        add { this.onTimeReachCallback += value; }
        remove { this.onTimeReachCallback -= value; }
    }

    #region Unity Functions
    void OnEnable()
    {
        // reset restores the delay and end timers before the intro starts.
        if (startOnEnable && autoEnabled)
        {
            reset();
            startIntro(false);
        }
    }

    void OnDisable()
    {
        //播放Outro动画
        if (this.startOnDisable && autoEnabled && this.gameObject.activeInHierarchy)
        {
            startOutro();
        }
    }

    void Awake()
    {
        mType = getAnimaType();

        target = this.gameObject;
        mStartTime = timeToShow;

        if (target != null)
        {
            mTrans = target.transform;
        }
        onAwake();
    }

    // Use this for initialization
    void Start()
    {

    }

    public virtual void onAwake() { }

    #endregion

    #region 动画生命周期函数
    public virtual void startIntro(bool force = false)
    {
        if (onCallback != null)
        {
            onCallback(this, true, false);
        }

        //动画闭幕播放结束时间
        mEndTime = timerToEnd;

        // A positive timerToEnd makes the shown state end by itself. After the intro finishes,
        // FixedUpdate counts it down and then calls startOutro.
        if (mEndTime > 0)
        {
            stopAtEnd = true;
        }
        else
        {
            stopAtEnd = false;
        }

        if (target == null)
        {
            target = this.gameObject;
            mTrans = target.transform;
        }

        // An inactive object gets no FixedUpdate, so the intro activates it first.
        if (target.gameObject.activeSelf == false)
        {
            target.gameObject.SetActive(true);
        }

        mStatus = AnimaStatus.INTRO;

        onAnimaStart();

        if (this.enabled == false || force)
        {
            this.enabled = true;
        }
    }

    public virtual void startOutro()
    {
        if (onCallback != null)
        {
            onCallback(this, false, false);
        }

        if (target == null)
        {
            target = this.gameObject;
            mTrans = target.transform;
        }
        mStatus = AnimaStatus.OUTRO;

        onAnimaStart();

        if (this.enabled == false)
        {
            this.enabled = true;
        }
    }

    /// <summary>
    /// Subclasses call this when a phase reaches its end; SHOW and HIDE stay as they are.
    /// </summary>
    public virtual void stop()
    {
        if (mStatus == AnimaStatus.INTRO)
        {
            mStatus = AnimaStatus.SHOW;
        }
        else if (mStatus == AnimaStatus.OUTRO)
        {
            mStatus = AnimaStatus.HIDE;
        }
        onAnimationEnd();

        if (removeAnimaAfterFinished)
        {
            // Destroy(this) removes only this component, not the game object.
            Destroy(this);
        }
    }

    public virtual void reset()
    {
        mEndTime = timerToEnd;
        if (mEndTime > 0)
        {
            stopAtEnd = true;
        }
        else
        {
            stopAtEnd = false;
        }

        mStartTime = timeToShow;
    }

    public void bindTarget(GameObject target)
    {
        this.target = target;
        mTrans = target.transform;
    }

    #endregion

    protected virtual void onAnimaStart()
    {
        // Overrides must call this base so autoEnabled is cleared.
        autoEnabled = false;
    }

    protected virtual void onAnimationEnd()
    {

    }

    abstract public AnimaType getAnimaType();
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed timestep.
    /// </summary>
    void FixedUpdate()
    {
        //1、起始延迟启动；
        if (mStartTime > 0)
        {
            mStartTime -= Time.deltaTime;
            if (mStartTime <= 0)
            {
                mStartTime = 0;
            }
        }
        else
        {
            if (timeToShow > 0)
            {
                // mStartTime drops to 0 on one step and to -1 on the next, so onTimeReach(true)
                // fires once, one step after the delay runs out.
                if (mStartTime == 0)
                {
                    if (onTimeReachCallback != null)
                    {
                        onTimeReachCallback(this, true);
                    }
                    mStartTime = -1;
                }
            }

            deltaTime += Time.deltaTime;

            if (mStatus == AnimaStatus.INTRO || mStatus == AnimaStatus.OUTRO)
            {
                onUpdate(Time.deltaTime);
            }
            else
            {
                // In SHOW or HIDE the end timer counts down first; the finish steps run only once
                // it is 0 or less.
                if (mEndTime > 0)
                {
                    mEndTime -= Time.deltaTime;
                    if (mEndTime <= 0)
                    {
                        mEndTime = 0;
                    }
                }
                else
                {
                    if (this.timerToEnd > 0)
                    {
                        if (mEndTime == 0)
                        {
                            if (onTimeReachCallback != null)
                            {
                                onTimeReachCallback(this, false);
                            }
                            mEndTime = -1;
                        }
                    }

                    // While the component stays enabled in SHOW or HIDE, this block and its finish
                    // callback run again on every fixed step.
                    if (onCallback != null)
                    {
                        onCallback(this, mStatus == AnimaStatus.SHOW, true);
                    }

                    if (mStatus == AnimaStatus.SHOW)
                    {
                        // The early return skips the hide and disable steps because the outro is
                        // now running.
                        if (this.stopAtEnd)
                        {
                            startOutro();
                            return;
                        }
                        if (hideAfterIntro)
                        {
                            this.gameObject.SetActive(false);
                        }
                        if (disableAfterIntro)
                        {
                            this.enabled = false;
                        }
                    }
                    else
                    {
                        if (hideAfterFinish)
                        {
                            this.gameObject.SetActive(false);
                        }
                    }

                    // This runs after both SHOW and HIDE, so disableAfterOutro also stops the
                    // component once an intro finishes.
                    if (this.enabled && disableAfterOutro)
                    {
                        this.enabled = false;
                    }

                    autoEnabled = true;
                }
            }
        }
    }
}
