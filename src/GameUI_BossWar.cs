/*
 * Drives the boss-fight HUD. OnBossAppear switches to boss music, clears any low-health flashing
 * and hands a callback to the warning display. That callback activates the panel and sets the
 * bar's maximum. RefreshBossState then feeds health and remaining time into the bar and the timer
 * text. maxValue, isFlashBlood and FlashColorAni are shared between these calls, so
 * RefreshBossState relies on the callback having set maxValue first. BossWarEnd hides the panel
 * and restores the level music, while the remaining methods reposition the bar, spawn damage
 * numbers and toggle the UI for the Ganong mode.
 */
using DG.Tweening;
using UnityEngine;
using ValbeVo;
using UnityEngine.UI;
using ValbeVo.FF;

public class GameUI_BossWar : MonoBehaviour
{
    public GameUI_Warning WarningImage;
    public Image BossBloodProgress;
    public Text BossLeaveTimeText;

    public GameObject WarningImageFadeToPos;
    public RectTransform BossInfoArea;
    public Image BossImage;
    public Sprite[] BossImageRes;
    public Transform DamagePos;

    [HowinInspectorBoxStart(true)]
    [HowinInspectorTag("Boss血条跟随时的缩放参数")]
    [HowinInspectorLabel("默认缩放为1的距离")]
    public float DefaultDistance;
    [HowinInspectorBoxEnd]
    [HowinInspectorLabel("单位距离缩放变化量")]
    public float scaleDeltaDistance;

    /// <summary>
    /// Static, so the latest health written by RefreshBossState can be read without a reference to
    /// this component.
    /// </summary>
    public static float BossBlood;
    /// <summary>
    /// Denominator for the bar's fill ratio; it is assigned only inside the warning callback in
    /// OnBossAppear.
    /// </summary>
    float maxValue;
    bool isFlashBlood = false;
    /// <summary>
    /// Fill ratio below which the bar starts flashing; with 0.3, a health of 25 out of 100 (0.25)
    /// triggers it.
    /// </summary>
    public float onFlashBlood = 0.3f;
    public Color FlashColor;
    public float FlashDuration;
    public AnimationCurve WarningAniCurve;
    Tween FlashColorAni;

    public void OnBossAppear(int BossType , float maxBlood , float initTime)
    {
        #region 音乐播放

        MusicManager.instance.PlayBossBGM(true);
        #endregion

        // Killing a still-looping flash tween from the previous boss stops it before the new
        // fight.
        if (FlashColorAni != null)
        {
            FlashColorAni.Kill();
            FlashColorAni = null;
            BossBloodProgress.color = Color.white;
        }
        isFlashBlood = false;
        // The code in this callback runs only when ShowWarning invokes it, but the sprite
        // assignment after the call runs immediately.
        WarningImage.ShowWarning(() =>
        {

            //  新手引导关或者第一关的时候 boss血条不显示
            int isAchsss = GameDataManager.getVali(G_DataType._IS_ACHSSS);
            if (isAchsss == 0)
            {
                ModelLevelMessage msg = ModelLevelManager.instance.getModelLevelMessage(ModelLevelManager.instance.CurLevelID);
                if (msg.levelType == 6)
                {
                    // Returning here leaves the panel inactive and leaves maxValue at whatever an
                    // earlier fight set.
                    return;
                }
            }

            gameObject.SetActive(true);

            // When the flag is 1 the bar's maximum comes from BRAREDORInterface instead of maxBlood.
            if (GameDataManager.getVali(G_DataType._IS_ACHSSS) == 1)
            {
                maxValue = BRAREDORInterface.instance.SavePartner_getMaxBossLife();
            }
            else
            {
                maxValue = maxBlood;
            }

            BossBloodProgress.fillAmount = 1;
            BossLeaveTimeText.text = FFGameHelper.secIntToMinuteStr((int)initTime);

            // From() makes the offset the starting point, so the area slides in from 50 units to
            // the left back to its laid-out position.
            BossInfoArea.DOAnchorPos(BossInfoArea.anchoredPosition - Vector2.right * 50, 1, false).From().SetEase(Ease.OutCirc);
        }, WarningImageFadeToPos.transform.position);

        ImageUtil.SetSprite(BossImage, ModelLevelManager.instance.getModelLevelMessage(ModelLevelManager.instance.CurLevelID).iconSpriteName);
    }

    public void RefreshBossState(float blood , float time)
    {

        BossBlood = blood;
        BossBloodProgress.fillAmount = blood / maxValue;
        if (BossBloodProgress.fillAmount < onFlashBlood)
        {
            // The flag ensures only one infinite color loop starts; it is never cleared here, so
            // flashing persists until stopped in OnBossAppear.
            if (isFlashBlood == false)
            {
                isFlashBlood = true;
                FlashColorAni = BossBloodProgress.DOColor(FlashColor, FlashDuration)
                    .ChangeStartValue(Color.white)
                    .SetEase(WarningAniCurve)
                    .SetLoops(-1);
            }
        }
        BossLeaveTimeText.text = FFGameHelper.secIntToMinuteStr((int)time);
    }
    public void BossWarEnd(bool isSuccess)
    {
        gameObject.SetActive(false);
        // 播放关卡背景音乐
        MusicManager.instance.PlayStartBGM(true);
    }
    public void RefreshBossBloodUIPos(Vector3 RolePos)
    {
        BossBloodProgress.transform.position = FFGameHelper.WorldToCameraUIPoint(RolePos, (RectTransform)UIHelpGetCanvas.GetCanvas().transform);
        // Scale grows as the role gets closer than DefaultDistance; with DefaultDistance 10, an
        // actual distance of 12 and scaleDeltaDistance 0.1, the scale is 1 + (10 - 12) * 0.1 =
        // 0.8.
        BossBloodProgress.transform.localScale = Vector3.one * (1 + (DefaultDistance - Vector3.Distance(RolePos, Camera.main.transform.position)) * scaleDeltaDistance);
    }

    public void ShowBossHurtDamage(int damage)
    {
        // Random.Range with ints excludes the upper bound, so a damage of 100 displays a value
        // from 95 to 104.
        damage = UnityEngine.Random.Range(damage - 5, damage + 5);
        ShowDamageAmount.createShowDamageAmount(gameObject.transform, DamagePos.position, damage);
    }

    public void SwithToGanongModeUI(bool isReverse)
    {
        // true restores the boss info and the bar and hides the background effect panel; false
        // does the opposite.
        BossInfoArea.gameObject.SetActive(isReverse);
        BossBloodProgress.gameObject.SetActive(isReverse);
        if (isReverse)
        {
            UIManager.instance.HidePanel(UIPanelNames.GameUI_BossWarBkgEffect, true);
        }
        else
        {
            UIManager.instance.ShowPanel(UIPanelNames.GameUI_BossWarBkgEffect, 0);
        }
    }
}
