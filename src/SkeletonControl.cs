/*
 * On enable, restarts a Spine animation. If the current track-0 clip is an entrance clip, it waits
 * for that clip to complete before switching to a looping idle clip; otherwise it switches at
 * once. Role and time-limited packages use fixed clip names. Other packages take a prefix from the
 * current clip's name and loop the matching "_xunhuan" clip.
 */
using System.Collections.Generic;
using ValbeVo.FF;
using Spine.Unity;
using Spine;
using UnityEngine;

public class SkeletonControl : MonoBehaviour
{
    public bool isRolePackage;
    public bool isTimeLimitedPackage;

    private string PackageName;

    public SkeletonAnimation ani;

    void OnEnable()
    {
        ani.Reset();

        var enterAni = false;
        if (isRolePackage || isTimeLimitedPackage)
        {
            // Track 0 must already hold an animation after Reset; if GetCurrent(0) returns null,
            // this line throws.
            if (ani.state.GetCurrent(0).Animation.Name == "chuchang")
            {
                enterAni = true;
            }
        }
        else
        {
            var currentAni = ani.state.GetCurrent(0).Animation.Name;
            // For example, a clip named "gift3_chuchang" gives PackageName "gift3" and counts as
            // an entrance, so the idle clip becomes "gift3_xunhuan".
            PackageName = currentAni.Split('_')[0];
            if (currentAni == PackageName + ("_chuchang"))
                enterAni = true;
        }

        if (enterAni)
        {
            // Runs on each completion of the entrance clip and switches to the idle loop.
            ani.state.Complete += (state, trackIndex, loopCount) =>
            {
                PlayIdleAni();
            };
        }
        else
        {
            PlayIdleAni();
        }
    }

    void PlayIdleAni()
    {
        if (isRolePackage || isTimeLimitedPackage)
        {
            // Defaults are daiji2 for time-limited packages and daiji for role packages. One
            // channel swaps these when the alternate clip exists, and another prefers daiji3 when
            // it is present.
            var playAni = "daiji2";
            if (isRolePackage)
            {
                playAni = "daiji";
            }

            var animations = ani.skeletonDataAsset.GetAnimationStateData().SkeletonData.Animations;

            if(GameDataManager.getCurrentChannel() == GameChannel.广东苹果渠道)
            {
                if (isRolePackage)
                {
                    if (haveAni(animations, "daiji2"))
                    {
                        playAni = "daiji2";
                    }
                }
                else if (haveAni(animations, "daiji"))
                {
                    playAni = "daiji";
                }
            }
                
            if(GameDataManager.getCurrentChannel() == GameChannel.广东logo渠道)
            {
                if (haveAni(animations, "daiji3"))
                {
                    playAni = "daiji3";
                }
            }

            try
            {
                ani.state.SetAnimation(0, playAni, true);
            }
            catch
            {
                Debug.Log("没有该Spine动画!");
            }
        }
        else
        {
            // Stays empty if the skeleton has no matching loop clip; the empty name is then passed
            // to SetAnimation, whose exceptions are caught and logged.
            var playAni = "";

            var animations = ani.skeletonDataAsset.GetAnimationStateData().SkeletonData.Animations;

            if (haveAni(animations, PackageName + ("_xunhuan")))
            {
                playAni = PackageName + ("_xunhuan");
            }

            try
            {
                ani.state.SetAnimation(0, playAni, true);
            }
            catch
            {
                Debug.Log("Spine动画出错!");
            }
        }
    }


    /// <summary>
    /// Linear search for an exact name match.
    /// </summary>
    bool haveAni(List<Spine.Animation> ani, string s)
    {
        foreach (Spine.Animation animation in ani)
        {
            if (animation.Name == s)
            {
                return true;
            }
        }
        return false;
    }
}
