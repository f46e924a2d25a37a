/*
 * Fills or empties the progress Image by writing fillAmount each frame. Show methods raise
 * onStart(true) and move up toward targetAmount; hide methods raise onStart(false) and move down.
 * Each picks a mode (TIME interpolates over a duration, DELTA adds a fixed step per frame) and
 * enables the component. Update moves curAmount to the target, then snaps, raises onEnd and
 * disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class LTPbBarSprite : MonoBehaviour
{
    public Image progress;

    public enum TYPE
    {
        TIME,
        DELTA
    }

    /// <summary>
    /// 开始显示回调
    /// </summary>
    public delegate void OnShowEvent(bool show);

    private string _tag;
    public string TAG
    {
        get { return _tag; }
        set { _tag = value; }
    }

    /// <summary>
    /// 开始显示回调
    /// </summary>
    public event OnShowEvent onStart;
    /// <summary>
    /// 显示完成回调
    /// </summary>
    /// <param name="show">true显示完成 false消失完成</param>
    public delegate void OnEndEvent(bool show);
    public event OnEndEvent onEnd;

    /// <summary>
    /// 进度完成时间
    /// </summary>
    public float time = 1;
    /// <summary>
    /// 进度delta值
    /// </summary>
    public float delta = 0.02f;
    /// <summary>
    /// 数值是否达到
    /// </summary>
    private bool isIntentToShow;
    /// <summary>
    /// 当前完成进度
    /// </summary>
    private float curAmount = 0;
    /// <summary>
    /// show时间
    /// </summary>
    private float mCurTime;
    /// <summary>
    /// 表现方式时间为基础还是delta为基础
    /// </summary>
    private TYPE mShowType = TYPE.TIME;
    /// <summary>
    /// 进度目标
    /// </summary>
    private float targetAmount;
    /// <summary>
    /// 进度起始
    /// </summary>
    private float fromAmount;

    private void Awake()
    {
        // progress must be assigned before Awake; the bar starts empty.
        this.progress.fillAmount = 0;
    }

    public void showByTime(float time, float fromAmount , float targetAmount = 1)
    {
        //小于0则继续上次的表现
        if (onStart != null)
        { 
            onStart(true);
        }
        isIntentToShow = true;
        this.time = time;

        mCurTime = 0;

        if (fromAmount >= 0)
        {
            curAmount = fromAmount;
            progress.fillAmount = curAmount;
        }

        // this.fromAmount is the TIME-mode lerp start, so a negative value is replaced by the fill
        // currently shown.
        this.fromAmount = fromAmount;
        if (this.fromAmount < 0)
        {
            this.fromAmount = progress.fillAmount;
        }

        this.targetAmount = targetAmount;

        mShowType = TYPE.TIME;
        // Enabling the component is what starts Update.
        enabled = true;
    }

    public void showByDelta(float delta, float fromAmount , float targetAmount = 1)
    {
        if (onStart != null)
        {
            onStart(true);
        }
        this.isIntentToShow = true;
        this.delta = delta;

        this.mShowType = TYPE.DELTA;
        enabled = true;

        if (fromAmount >= 0)
        {
            curAmount = fromAmount;
            progress.fillAmount = curAmount;
        }

        this.fromAmount = fromAmount;
        if (this.fromAmount < 0)
        {
            this.fromAmount = progress.fillAmount;
        }

        this.targetAmount = targetAmount;
    }

    public void hideByTime(float time, float fromAmount , float targetAmount = 0)
    {
        if (onStart != null)
        {
            onStart(false);
        }

        // Unlike the show methods, a fromAmount of exactly 0 leaves curAmount and the fill
        // unchanged, while 0 is still kept as the lerp start.
        if (fromAmount > 0)
        {
            curAmount = fromAmount;
            progress.fillAmount = curAmount;
        }

        this.fromAmount = fromAmount;
        if (this.fromAmount < 0)
        {
            this.fromAmount = progress.fillAmount;
        }

        this.targetAmount = targetAmount;

        this.isIntentToShow = false;
        // A time of 0 or less keeps the previous duration.
        if (time > 0)
        {
            this.time = time;
        }

        mCurTime = 0;

        this.mShowType = TYPE.TIME;

        enabled = true;
    }

    public void hideByDelta(float delta, float fromAmount , float targetAmount = 0)
    {
        if (onStart != null)
        {
            onStart(false);
        }

        if (fromAmount > 0)
        {
            curAmount = fromAmount;
            progress.fillAmount = curAmount;
        }

        this.fromAmount = fromAmount;
        if (this.fromAmount < 0)
        {
            this.fromAmount = progress.fillAmount;
        }
        this.targetAmount = targetAmount;

        this.isIntentToShow = false;
        if (delta > 0)
        {
            this.delta = delta;
        }

        this.mShowType = TYPE.DELTA;

        enabled = true;
    }

    public void setSprite(Image sprite)
    {
        this.progress = sprite;
    }

    void Update()
    {
        // isIntentToShow picks the direction: up toward targetAmount when true, down when false.
        if (isIntentToShow)
        {
            if (curAmount < targetAmount)
            {
                switch (mShowType)
                {
                    case TYPE.DELTA:
                        // DELTA steps once per frame, so its pace follows the frame rate; delta
                        // 0.02 from 0 reaches 1 after 50 frames.
                        curAmount += delta;
                        break;
                    case TYPE.TIME:
                        mCurTime += Time.deltaTime;
                        // Mathf.Lerp clamps its fraction to 0..1. With time 2, from 0.2 and target
                        // 1, one second in gives 0.6, and from two seconds on the value holds at
                        // 1. A time of 0 gives an infinite fraction, which clamps to 1 and fills
                        // in one frame.
                        curAmount = Mathf.Lerp(this.fromAmount, targetAmount, mCurTime / time);
                        break;
                }
            }
            else
            {
                // The frame that first reaches the target only shows it. The snap, onEnd and the
                // disable happen on the next frame, or on the first frame if the bar starts at the
                // target.
                curAmount = targetAmount;
                progress.fillAmount = targetAmount;
                //1.发送消息
                if (onEnd != null)
                {
                    onEnd(true);
                }

                enabled = false;
            }
        }
        else
        {
            if (curAmount > targetAmount)
            {
                switch (mShowType)
                {
                    case TYPE.DELTA:
                        curAmount -= delta;
                        break;
                    case TYPE.TIME:
                        mCurTime += Time.deltaTime;
                        curAmount = Mathf.Lerp(this.fromAmount, targetAmount, mCurTime / time);
                        break;
                }
            }
            else
            {
                curAmount = targetAmount;
                progress.fillAmount = targetAmount;

                //1.发送消息
                if (onEnd != null)
                {
                    onEnd(false);
                }

                enabled = false;
            }


        }
        // Runs even on the finishing frame, where curAmount has been set to the
        // targetAmount written just above.
        progress.fillAmount = curAmount;
    }
}
