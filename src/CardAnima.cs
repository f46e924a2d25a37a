/*
 * Turns the target about direct by an accelerating angle until it reaches rotateAngle, then calls
 * stop(). One handler, set with SetHalfEvent, is called with 1 when the angle first reaches half
 * of rotateAngle and with 2 when a step passes the full angle. onAnimaStart restarts each phase at
 * angle 0 and re-arms the half event.
 */
using UnityEngine;

/// <summary>
/// 旋转卡牌动画
/// </summary>
public class CardAnima : LTAnimation
{
    public float rotateAngle;
    public float startSpeed;
    public float accelerate;
    private float mDeltaTime;
    private float mCurSpeed;
    private float mCurAngle;
    public Vector3 direct = new Vector3(0, 0, 1);

    public delegate void OnHalfEvent(int times);
    private OnHalfEvent mHalfEvent;

    private bool temp = false;

    private float tempAngle = 0.00f;

    /// <summary>
    /// Assignment replaces any earlier handler, so only one is held.
    /// </summary>
    public void SetHalfEvent(OnHalfEvent evt)
    {
        mHalfEvent = evt;
    }

    protected override void onUpdate(float deltaTime)
    {
        mDeltaTime = Time.deltaTime;

        mCurSpeed += accelerate * mDeltaTime;
        mCurAngle += mCurSpeed * mDeltaTime;
        tempAngle = Mathf.Abs(mCurAngle);

        if (tempAngle > rotateAngle)
        {
            mCurAngle = Mathf.Sign(mCurAngle) * rotateAngle;
            if (mHalfEvent != null)
            {
                mHalfEvent(2);
            }
        }

        // temp limits the half event to one call per phase. The angle is snapped to exactly half,
        // so with rotateAngle 180 a step from 85 to 95 continues from 90.
        if (temp == false)
        {
            if (tempAngle >= rotateAngle / 2)
            {
                mCurAngle = Mathf.Sign(mCurAngle) * rotateAngle / 2;
                if (mHalfEvent != null)
                {
                    mHalfEvent(1);
                }
                temp = true;
            }
        }

        target.transform.localEulerAngles = mCurAngle * direct;
        // The angle keeps its sign, so a negative speed, as in an outro, stops at a negative
        // rotateAngle.
        if (Mathf.Abs(mCurAngle) >= rotateAngle)
        {
            stop();
        }
    }

    protected override void onAnimaStart()
    {
        base.onAnimaStart();
        if (mStatus == AnimaStatus.INTRO)
        {
            mCurSpeed = startSpeed;
        }
        else if (mStatus == AnimaStatus.OUTRO)
        {
            // The outro starts from the speed the intro ended with, negated.
            mCurSpeed *= -1;
        }

        temp = false;
        mCurAngle = 0;
    }

    public override AnimaType getAnimaType()
    {
        return AnimaType.SCALE;
    }
}
