/*
 * Plays a rider's skill banner. It shows the effect area, takes the background and logo sprites
 * and their start positions from one entry of Attributes, then moves both with DOTween by that
 * entry's offsets and easing curves over the given duration. The area is hidden again when the
 * logo tween finishes. The two context-menu methods play entries 0 and 1 for three seconds each.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GameUI_RiderEffect : MonoBehaviour
{
    [System.Serializable]
    public struct EffectAniAttribute
    {
        [HowinInspectorLabel("特效背景")]
        public Sprite EffectBkg;

        [HowinInspectorLabel("头像")]
        public Sprite RiderLogo;

        [HowinInspectorTag("特效动画参数")]
        [HowinInspectorLabel("特效开始相对位置")]
        public Vector3 EffectStartPos;
        [HowinInspectorLabel("特效偏移向量")]
        public Vector3 EffectOffsetVec;
        [HowinInspectorLabel("特效动画曲线")]
        public AnimationCurve EffectCurve;

        [HowinInspectorTag("图片动画参数")]
        [HowinInspectorLabel("头像开始相对位置")]
        public Vector3 RiderLogoStartPos;
        [HowinInspectorLabel("头像偏移向量")]
        public Vector3 RiderLogoOffsetVec;
        [HowinInspectorLabel("头像动画曲线")]
        public AnimationCurve RiderLogoCurve;
    }

    public GameObject RiderEffectArea;
    public Image RiderEffectBkg;
    public RectTransform RiderEffect;
    public Image RiderImage;

    /// <summary>
    /// Each entry holds the sprites, start positions, relative offsets and easing curves that one
    /// rider's banner uses.
    /// </summary>
    public EffectAniAttribute[] Attributes;

    public void PlayRiderSkillEffect(int RiderId, float EffectDuration)
    {
        // Ids of 930 and above are taken as offsets from 930 to index Attributes. The index must
        // be within the array.
        if (RiderId >= (int)ItemIDCustom.Rider)
        {
            // For example, the rider base id plus 1 becomes index 1.
            RiderId -= (int)ItemIDCustom.Rider;
        }
        RiderEffectArea.SetActive(true);
        RiderImage.sprite = Attributes[RiderId].RiderLogo;
        RiderEffectBkg.sprite = Attributes[RiderId].EffectBkg;
        RiderEffect.localPosition = Attributes[RiderId].EffectStartPos;
        RiderImage.transform.localPosition = Attributes[RiderId].RiderLogoStartPos;

        // Both tweens move relative to the start positions just set. The area hides when the logo
        // tween completes.
        RiderEffect.DOLocalMove(Attributes[RiderId].EffectOffsetVec, EffectDuration).SetRelative(true).SetEase(Attributes[RiderId].EffectCurve);
        RiderImage.transform.DOLocalMove(Attributes[RiderId].RiderLogoOffsetVec, EffectDuration).SetRelative(true).SetEase(Attributes[RiderId].RiderLogoCurve).
            OnComplete(() => { RiderEffectArea.SetActive(false); });
    }

    /// <summary>
    /// test
    /// </summary>
    [ContextMenu("测试1")]
    public void test()
    {
        // Id 0 is below the rider base id, so it is used as the index directly.
        PlayRiderSkillEffect(0, 3);
    }
    [ContextMenu("测试2")]
    public void test2()
    {
        PlayRiderSkillEffect(1, 3);
    }
}
