using UnityEngine;

/// <summary>
/// 匀速旋转卡牌动画
/// </summary>
public class LTRotateAnima : LTAnimation
{
    public float rotateAngle;
    public float startSpeed;
    public float accelerate;
    private float mDeltaTime;
    private float mCurSpeed;
    private float mCurAngle;
    public Vector3 direct = new Vector3(0, 0, 1);

    protected override void onUpdate(float deltaTime)
    {
        mDeltaTime = Time.deltaTime;

        mCurSpeed += accelerate * mDeltaTime;
        mCurAngle += mCurSpeed * mDeltaTime;
        // The angle snaps to a positive rotateAngle even when the speed is negative, as in an
        // outro.
        if (Mathf.Abs(mCurAngle)> rotateAngle)
        {
            mCurAngle = rotateAngle;
        }

        target.transform.localEulerAngles = mCurAngle * direct;
        if (mCurAngle >= rotateAngle)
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
            // The outro reverses the speed left over from the intro.
            mCurSpeed *= -1;
        }

        mCurAngle = 0;
    }

    public override AnimaType getAnimaType()
    {
        return AnimaType.SCALE;
    }
}
