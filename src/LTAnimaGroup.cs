/*
 * Drives a list of child animations as one: startIntro, startOutro, stop and reset run the group's
 * own base step, then the same call on each child. Awake hooks onAnima to the children's
 * callbacks. When onGroupEvent has subscribers, each callback recounts child statuses, derives the
 * group's mStatus and forwards the counts. The group's own onUpdate is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class LTAnimaGroup : LTAnimation
{
    public List<LTAnimation> animations = new List<LTAnimation>();
    public bool startBaseOnGroup = false;

    private bool intentToShow = false;
    private LTAnimation item = null;

    public event OnAnimaGroupEvent onGroupEvent;

    void Awake()
    {
        var _len = animations.Count;
        for (int i = 0; i < _len; ++i)
        {
            item = animations[i];
            item.callback += onAnima;
            // With startBaseOnGroup, children no longer start on enable or disable and disable
            // themselves once a phase finishes, leaving starts to the group.
            if (startBaseOnGroup)
            {
                item.startOnEnable = false;
                item.startOnDisable = false;
                item.disableAfterOutro = true;
            }
        }
    }

    void Destroy()
    {
        var _len = animations.Count;

        for (int i = 0; i < _len; ++i)
        {
            item = animations[i];
            item.callback -= onAnima;
        }
    }

    public override void startIntro(bool force = false)
    {
        // The group itself always gets force false; force reaches only the children.
        base.startIntro(false);
        var _len = animations.Count;

        intentToShow = true;
        // item is read again from animations[i] on each pass. The onAnima calls a child's
        // startIntro triggers also write item, but they do not change which child runs next.
        for (int i = 0; i < _len; ++i)
        {
            item = animations[i];
            item.startIntro(force);
        }
    }

    public override void startOutro()
    {
        base.startOutro();
        var _len = animations.Count;

        intentToShow = false;
        for (int i = 0; i < _len; ++i)
        {
            item = animations[i];
            item.startOutro();
        }
    }

    protected override void onAnimaStart()
    {
        base.onAnimaStart();
    }

    public override void stop()
    {
        base.stop();
        var _len = animations.Count;

        for (int i = 0; i < _len; ++i)
        {
            item = animations[i];
            item.stop();
        }
    }

    public override void reset()
    {
        base.reset();
        var _len = animations.Count;

        for (int i = 0; i < _len; ++i)
        {
            item = animations[i];
            item.reset();
        }
    }

    protected override void onUpdate(float deltaTime)
    {

    }

    public override AnimaType getAnimaType()
    {
        return AnimaType.POSITION;
    }



    /// <summary>
    /// startIntro and startOutro raise the callback before changing mStatus, so a recount on those
    /// events still sees that child's previous status.
    /// </summary>
    public void onAnima(LTAnimation target, bool intro, bool finish)
    {
        var _len = animations.Count;

        if (this.onGroupEvent != null)
        {
            int introLen = 0;
            int outroLen = 0;
            int showLen = 0;
            int hideLen = 0;

            for (var i = 0; i < _len; i++)
            {
                item = animations[i];
                switch (item.mStatus)
                {
                    case AnimaStatus.HIDE:
                        hideLen++;
                        break;
                    case AnimaStatus.INTRO:
                        introLen++;
                        break;
                    case AnimaStatus.OUTRO:
                        outroLen++;
                        break;
                    case AnimaStatus.SHOW:
                        showLen++;
                        break;
                }
            }
            // INTRO outranks OUTRO, then SHOW, then HIDE. With one child in INTRO and two in SHOW,
            // the group reports INTRO.
            if (introLen > 0)
            {
                this.mStatus = AnimaStatus.INTRO;
            }
            else if (outroLen > 0)
            {
                this.mStatus = AnimaStatus.OUTRO;
            }
            else if (showLen > 0)
            {
                this.mStatus = AnimaStatus.SHOW;
            }
            else
            {
                this.mStatus = AnimaStatus.HIDE;
            }
            this.onGroupEvent(this, intentToShow, introLen, outroLen, showLen, hideLen);
        }
    }
}
