/*
 * Fades the target's Graphic between startAlpha and endAlpha with an accelerating speed.
 * onAnimaStart picks the direction and bounds for the phase and sets the first alpha. Each
 * onUpdate steps on from the alpha on the canvas renderer. Once that alpha leaves [minAlpha,
 * maxAlpha], it clamps and either stops or, with revert, starts the opposite phase.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 透明度动画
/// </summary>
public class LTAlphaAnima : LTAnimation
{
    public bool revert = false;
    public float startAlpha;
    public float endAlpha;
    public float startSpeed;
    public float accelerate;

    protected float mCurAlpha;
    protected float speed;
    protected float destAlpha;
    protected float oriAlpha;

    protected float maxAlpha;
    protected float minAlpha;
    private Graphic widget;
    protected float mDeltaTime;

    protected override void onAnimaStart()
    {
        base.onAnimaStart();
        if (mStatus == AnimaStatus.INTRO)
        {
            oriAlpha = startAlpha;
            destAlpha = endAlpha;
            // startSpeed must have the sign that moves from startAlpha to endAlpha. With 1 to 0
            // and a positive speed, the first step gives 1.04, which is above maxAlpha, so the
            // phase ends at once.
            speed = startSpeed;
        }
        else if (mStatus == AnimaStatus.OUTRO)
        {
            oriAlpha = endAlpha;
            destAlpha = startAlpha;
            // The outro keeps the speed the intro ended at, negated.
            speed *= -1;
        }

        maxAlpha = Mathf.Max(oriAlpha, destAlpha);
        minAlpha = Mathf.Min(oriAlpha, destAlpha);


        setAlpha(oriAlpha);
    }

    public override void reset()
    {
        base.reset();
        setAlpha(this.startAlpha);
    }

    protected void setAlpha(float alpha)
    {
        // widget is fetched from target on first use and cached. A zero duration makes
        // CrossFadeAlpha apply the alpha at once.
        if (widget == null)
        {
            widget = target.GetComponent<Graphic>();
        }

        if (widget != null)
        {
            widget.CrossFadeAlpha(alpha, 0, true); 
        }
    }

    protected override void onUpdate(float deltaTime)
    {
        mDeltaTime = Time.deltaTime;
        speed += accelerate * mDeltaTime;

        // The value is read back from the canvas renderer alpha, which CrossFadeAlpha sets. The
        // step therefore continues from the last alpha shown.
        mCurAlpha = this.widget.canvasRenderer.GetAlpha();
        mCurAlpha += mDeltaTime * speed;

        widget.CrossFadeAlpha(mCurAlpha, 0, true);

        if (mCurAlpha >= maxAlpha || mCurAlpha <= minAlpha)
        {
            if (mCurAlpha > maxAlpha)
            {
                mCurAlpha = maxAlpha;
            }
            else if (mCurAlpha < minAlpha)
            {
                mCurAlpha = minAlpha;
            }

            setAlpha(mCurAlpha);

            // With revert the phases alternate without calling stop(). As a result, onAnimationEnd
            // and the finish steps in LTAnimation are not reached.
            if (revert)
            {
                if (mStatus == AnimaStatus.INTRO || mStatus == AnimaStatus.SHOW)
                {
                    startOutro();
                }
                else if (mStatus == AnimaStatus.HIDE || mStatus == AnimaStatus.OUTRO)
                {
                    startIntro(false);
                }
            }
            else
            {
                stop();
            }
        }
        else
        {
            setAlpha(mCurAlpha);
        }
    }

    public override AnimaType getAnimaType()
    {
        return AnimaType.ALPHA;
    }
}
