// Stand-in for spine-unity's SkeletonDataAsset and SkeletonAnimation: the data asset (blank where no skeleton file ships)
// and the component that keeps an AnimationState and moves it on each frame. Nothing is drawn.
// Both stand in the global namespace: GameModelHelper and SkeletonAniTest name them with no using, the other files import
// Spine.Unity, and a global type serves both.
using Spine;
using UnityEngine;
using AnimationState = Spine.AnimationState;

public class SkeletonDataAsset : Object
{
    SkeletonData skeletonData;

    /// <summary>The skeleton's data; a blank asset lists no animation, so any named one plays with the default duration.</summary>
    public AnimationStateData GetAnimationStateData() { return new AnimationStateData(skeletonData ?? (skeletonData = new SkeletonData())); }
}

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    AnimationState stateValue;

    /// <summary>Built on first use, from the data asset (a blank one where none is set).</summary>
    public AnimationState state
    {
        get
        {
            if (stateValue == null || stateValue.Owner != (object)this) Initialize();
            return stateValue;
        }
    }

    void Initialize()
    {
        SkeletonDataAsset data = skeletonDataAsset ? skeletonDataAsset : new SkeletonDataAsset();
        stateValue = new AnimationState(data.GetAnimationStateData()) { Owner = this };
    }

    /// <summary>Rebuilds the state from the current data asset; handlers added to the old state are dropped with it.</summary>
    public void Reset() { Initialize(); }

    void Awake() { if (stateValue == null || stateValue.Owner != (object)this) Initialize(); }

    void Update() { state.Update(Time.deltaTime); }
}

namespace Spine.Unity
{
    // The namespace that most of the game's Spine files import; its components stand in the global namespace (above).
    static class SpineUnityNamespace { }
}
