/*
 * Forwards every completion of the attached Spine animation to ComicUI by calling Complete with
 * this component's index.
 */
using UnityEngine;
using Spine.Unity;

public class SkeletonAniTest : MonoBehaviour
{
    public int index;
    public ComicUI ui;
    private SkeletonAnimation ani;
    void Awake()
    {
        ani = GetComponent<SkeletonAnimation>();
        ani.state.Complete += SkeletonAniComplete;
    }

    void SkeletonAniComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        ui.Complete(index);
    }
}
