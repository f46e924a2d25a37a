/*
 * Drives a rider's skill button, which has a cooldown overlay, a revive mode and a one-time guide
 * animation. Awake subscribes each instance to shared static events for rider death, rider pickup
 * and game pause. init chooses OwnerId, then InitSkill loads the skill, icon and CDTime.
 * setSkillCD tweens the overlay fill from 1 to 0 and calls SkillCDEnd, which re-enables the
 * button. After a death, isDie turns the next click into a revive instead of a cast. The first
 * pickup runs a guide image that pulses until the button is clicked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShowSkillCD : MonoBehaviour
{
    /// <summary>
    /// UnityEvent carrying the picked-up rider's id, which OnPickRider receives.
    /// </summary>
    public class PickupRiderEvent : UnityEvent<int>
    {
    }

    public Image SkillImage;

    public Image CDImage;

    public Button SkillBtton;

    public GameObject ButtonArea;

    public OwnerType Owner;

    /// <summary>
    /// Length in seconds of the cooldown fill tween. InitSkill sets it from the skill level, and
    /// OnRiderDie replaces it with the resurrection time.
    /// </summary>
    private float CDTime;

    /// <summary>
    /// Static and shared, so one Invoke reaches every Rider-owned instance that subscribed in
    /// Awake.
    /// </summary>
    [HideInInspector] public static UnityEvent OnRiderDieEvent = new UnityEvent();

    public static ShowSkillCD.PickupRiderEvent OnPickupRiderEvent = new ShowSkillCD.PickupRiderEvent();

    public Image GuidImage;

    public RectTransform GuidFormPoint;

    public float MoveDuration;

    public Ease MoveEase;

    private SkillV2 skill;

    /// <summary>
    /// The running cooldown fill tween. It is killed before a new one starts, and OnGamePause
    /// pauses or resumes it.
    /// </summary>
    private Tween currentTween;

    private int skillId;

    private int pickRiderId;

    public float GuidAutoSendSkillTime = 2f;

    /// <summary>
    /// Static, so every instance shares one visibility flag for the rider button.
    /// </summary>
    public static bool SkillButtonActiveState = false;

    public float ScaleToValue;
    
    public float Duration;
    
    public Ease ScaleEase;
    
    public Ease FadeEase;

    public float Delay;

    /// <summary>
    /// Guide pulse sequence, rebuilt on each pass of playEffect.
    /// </summary>
    private Sequence s;

    private Coroutine effectRoutine;

    /// <summary>
    /// When true, the next click calls UseDriver to revive the rider instead of casting the skill.
    /// </summary>
    private bool isDie = false;
    
    [HideInInspector]
    public int OwnerId = -1;

    private bool isPickupRider = false;

    /// <summary>
    /// Set false after a revive and true again when the cooldown ends.
    /// </summary>
    public bool skillEnable = true;
    
    public bool isGuid = false;

    public void Awake()
    {
        // Only Rider-owned instances react to rider death. Every instance handles pickup and
        // pause.
        if (Owner == OwnerType.Rider)
        {
            OnRiderDieEvent.AddListener(OnRiderDie);
        }

        OnPickupRiderEvent.AddListener(OnPickRider);
        GameUI.OnGamePauseEvent.AddListener(OnGamePause);
    }

    public void OnDestroy()
    {
        if (Owner == OwnerType.Rider)
        {
            OnRiderDieEvent.RemoveListener(OnRiderDie);
        }
        GameUI.OnGamePauseEvent.RemoveListener(OnGamePause);
        OnPickupRiderEvent.RemoveListener(OnPickRider);
    }

    public void Start()
    {
        init();
    }

    /// <summary>
    /// An id of -1 means the current rider from RiderManager. Any other id is a picked-up rider,
    /// and OwnerId ends up as that id.
    /// </summary>
    public void init(int id = -1)
    {
        if (id == -1)
        {
            switch (Owner)
            {
                case OwnerType.Rider:
                    // A curRiderId of -1 means there is no rider, so the button hides and returns
                    // before InitSkill runs.
                    if (RiderManager.instance.curRiderId == -1)
                    {
                        ButtonArea.SetActive(false);
                        SkillButtonActiveState = false;
                        return;
                    }

                    OwnerId = RiderManager.instance.curRiderId;
                    SkillButtonActiveState = true;
                    ButtonArea.SetActive(true);
                    break;
            }
        }
        else
        {
            if (isPickupRider)
            {
                OwnerId = pickRiderId;
                SkillButtonActiveState = true;
                ButtonArea.SetActive(true);
            }

            OwnerId = id;
        }

        if (!ButtonArea.activeInHierarchy)
            ButtonArea.SetActive(true);

        // InitSkill must run first because it sets CDTime, which setSkillCD uses for the tween
        // length.
        InitSkill();
        setSkillCD();
    }

    public void OnEnable()
    {
        // The click handler is bound only while the component is enabled, so a disabled object
        // ignores clicks.
        SkillBtton.onClick.AddListener(OnSkillButtonClicked);
    }

    public void OnDisable()
    {
        SkillBtton.onClick.RemoveListener(OnSkillButtonClicked);
    }

    /// <summary>
    /// isResume true continues the cooldown fill, and false freezes it where it is.
    /// </summary>
    private void OnGamePause(bool isResume)
    {
        if (isResume)
        {
            currentTween.Play();
        }
        else
        {
            currentTween.Pause();
        }
    }

    [ContextMenu("死亡")]
    public void OnRiderDie()
    {
        if (isGuid)
        {
            GuidImage.gameObject.SetActive(false);
        }

        if (isPickupRider)
        {
            isPickupRider = false;
            switch (Owner)
            {
                case OwnerType.Rider:
                    var item = ItemManager.instance.GetItem(RiderManager.instance.curRiderId);
                    if (item.Count <= 0)
                    {
                        SkillButtonActiveState = false;
                        ButtonArea.SetActive(false);
                        return;
                    }

                    SkillButtonActiveState = true;
                    OwnerId = RiderManager.instance.curRiderId;
                    ButtonArea.SetActive(true);
                    break;
            }
        }

        var item1 =
            ItemManager.instance.GetItem(
                RiderManager.instance.curRiderId);
        if (item1.Count > 0 ||
            RiderManager.instance.is_OnTrial)
        {
            if (!RiderManager.instance.is_OnTrial)
            {
                ImageUtil.SetSprite(SkillImage,
                    ItemManager.instance
                        .GetItem(RiderManager.instance.curRiderId)
                        .spriteName);
                SkillImage.transform.localScale = Vector3.one * 0.7f;
                // The fill now counts down the resurrection delay rather than the skill cooldown.
                CDTime = RiderManager.instance.getRider()
                    .getDieResurrectionTime();
                isDie = true;
                setSkillCD();
            }
            else
            {
                ImageUtil.SetSprite(SkillImage,
                    ItemManager.instance
                        .GetItem(RiderManager.instance.curRiderId)
                        .spriteName);
                SkillImage.transform.localScale = Vector3.one * 0.7f;
                // On trial there is no resurrection wait, so the button can be clicked at once.
                ResetSkillCD();
                isDie = true;
            }
        }
        else
        {
            SkillButtonActiveState = false;
            ButtonArea.SetActive(false);
        }
    }

    public void OnPickRider(int riderId)
    {
        // Reading isGuidSkill clears its stored flag, so only the first pickup ever turns on guide
        // mode.
        isGuid = isGuidSkill;
        GameUI.instance.PlayRiderSkillEffect(riderId, BRAREDORInterface.instance.mInf.getPickUpRiderUIEffectDuration());
        isPickupRider = true;
        pickRiderId = riderId;
        isDie = false;
        init(riderId);
    }

    private bool isGuidSkill
    {
        get
        {
            // The default of 1 means the key was never saved, which marks the first time.
            bool isFirst = PlayerUtils.GetInt("Guid_RiderSkill", 1) == 1;
            PlayerUtils.Save("Guid_RiderSkill", 0);
            return isFirst;
        }
    }
    
    /// <summary>
    /// Looks up the rider's skillId and fetches the skill through AdditionManager. CDTime comes
    /// from the rider's feed level, and the fill starts at 0.
    /// </summary>
    private void InitSkill()
    {
        switch (Owner)
        {
            case OwnerType.Rider:
                skillId = RiderManager.instance.getRider(OwnerId).skillId;
                break;
        }

        skill = AdditionManager.instance.CalcSKillAddition(skillId, OwnerType.None);
        ImageUtil.SetSprite(SkillImage, skill.Iitem.spriteName);
        // The skill icon uses scale 0.85, while the revive item icon uses 0.7.
        SkillImage.transform.localScale = Vector3.one * 0.85f;
        CDTime = skill.getCDTimeByLevel(RiderManager.instance.getRider(OwnerId).riderFeedLevel);
        CDImage.fillAmount = 0;
    }

    /// <summary>
    /// Tutorial hooks run first, then the guide is stopped. After that the click either revives the
    /// rider when isDie is set or casts the skill.
    /// </summary>
    public void OnSkillButtonClicked()
    {
        if (BRAREDORInterface.instance.mInf.GetTutorialManagerIsDragonGuid())
        {
            GameUI.instance.OnclikDragonGuideFinger();
        }

        if (GameUI.instance != null && GameUI.instance.Is_GuideRiderSkill)
        {
            BRAREDORInterface.instance.ResumeGame();
            GameUI.instance.Is_GuideRiderSkill = false;
        }

        if (isGuid)
        {
            isGuid = false;
            if (effectRoutine != null)
            {
                StopCoroutine(effectRoutine);
                effectRoutine = null;
            }
            GuidImage.gameObject.SetActive(false);
        }

        // This local s shadows the Sequence field and records whether a revive succeeded.
        var s = false;
        if (isDie)
        {
            // Passes curRiderId offset by ItemIDCustom.Rider to UseDriver. On success the skill is
            // reloaded and its normal cooldown restarts.
            if (BRAREDORInterface.instance.mInf.UseDriver(RiderManager.instance.curRiderId - (int)ItemIDCustom.Rider))
            {
                isDie = false;
                InitSkill();
                setSkillCD();
                s = true;
                skillEnable = false;
            }
            else
            {
                UIManager.instance.showAlertTip("该技能暂不能使用");
            }
        }
        else
        {
            switch (Owner)
            {
                case OwnerType.Rider:
                    if (BRAREDORInterface.instance.mInf.UseDriverSkill(skillId))
                    {
                        s = true;
                        setSkillCD();
                        // Returns early, so the pickup effect below plays only after a successful
                        // revive.
                        return;
                    }
                    else
                    {
                        UIManager.instance.showAlertTip("该技能暂不能使用");
                    }

                    break;
                case OwnerType.Role:
                    break;
            }
        }

        if (s)
        {
            if (isPickupRider)
            {
                GameUI.instance.PlayRiderSkillEffect(pickRiderId,
                    BRAREDORInterface.instance.mInf.getPickUpRiderUIEffectDuration());
            }
            else
            {
                GameUI.instance.PlayRiderSkillEffect(RiderManager.instance.curRiderId,
                    BRAREDORInterface.instance.mInf.getPickUpRiderUIEffectDuration());
            }
        }
    }

    /// <summary>
    /// The button is disabled first. In guide mode it is re-enabled with an empty fill so the
    /// player can click immediately. Otherwise the fill drops linearly from 1 to 0; with CDTime 8,
    /// it reads 0.75 after 2 seconds and SkillCDEnd fires at 8.
    /// </summary>
    public void setSkillCD()
    {
        if (SkillBtton != null)
        {
            SkillBtton.interactable = false;
        }
        if (isGuid)
        {
            SkillBtton.interactable = true;
            currentTween.Kill();
            CDImage.fillAmount = 0;
            PlayGuidSkill();
        }
        else
        {
            currentTween.Kill();
            CDImage.fillAmount = 1;
            currentTween = DOTween.To(() => CDImage.fillAmount, (x => CDImage.fillAmount = x), 0, CDTime).SetEase(Ease.Linear)
                .OnComplete(SkillCDEnd);
        }
    }

    /// <summary>
    /// Cancels the running tween, clears the overlay and re-enables the button at once.
    /// </summary>
    public void ResetSkillCD()
    {
        currentTween.Kill();
        CDImage.fillAmount = 0;
        SkillCDEnd();
    }


    /// <summary>
    /// 播放引导技能动画
    /// </summary>
    private void PlayGuidSkill()
    {
        GuidImage.gameObject.SetActive(true);
        GuidImage.sprite = SkillImage.sprite;
        // From() moves the guide image from GuidFormPoint to its own position. The delay equals
        // the pickup effect duration, and when the move completes the pulse loop starts.
        GuidImage.transform.DOMove(GuidFormPoint.position, MoveDuration).SetEase(MoveEase).From().OnComplete(
            () =>
            {
                effectRoutine = StartCoroutine(playEffect());
            }).SetDelay(BRAREDORInterface.instance.mInf.getPickUpRiderUIEffectDuration());
    }
    /// <summary>
    /// 引导技能自动触发
    /// </summary>
    /// <returns></returns>
    IEnumerator ClickSkill()
    {
        // Waits GuidAutoSendSkillTime seconds, then clicks just as the player would.
        yield return new WaitForSeconds(GuidAutoSendSkillTime);
        OnSkillButtonClicked();
    }

    /// <summary>
    /// 引导技能效果
    /// </summary>
    /// <returns></returns>
    IEnumerator playEffect()
    {
        // Scales the image from 1 to ScaleToValue while fading its alpha from 1 to 0. Insert at 0
        // runs both over the same Duration.
        s = DOTween.Sequence();
        s.Append(GuidImage.transform.DOScale(ScaleToValue, Duration).SetEase(ScaleEase).ChangeStartValue(1))
            .Insert(0, GuidImage.DOFade(0, Duration)
                .SetEase(FadeEase).ChangeStartValue(1).OnComplete(
                    () =>
                    {
                        // Restores scale and colour so the next pulse starts from a visible image.
                        GuidImage.transform.localScale = Vector3.one;
                        GuidImage.color = Color.white;
                    }));
        yield return new WaitForSeconds(Delay);
        // Restarts itself after Delay and stores the new handle, so OnSkillButtonClicked can stop
        // the latest pass.
        effectRoutine = StartCoroutine(playEffect());
    }

    private void SkillCDEnd()
    {
        if (SkillBtton != null)
        {
            SkillBtton.interactable = true;
            skillEnable = true;
        }
    }

    private void HideRiderBtn()
    {
        ButtonArea.SetActive(false);
        SkillButtonActiveState = false;
    }

    /// <summary>
    /// Only acts when the rider still has items. It then shows the item icon in revive mode with no
    /// waiting time.
    /// </summary>
    private void ActiveRiderBtn()
    {
        var item = ItemManager.instance.GetItem(RiderManager.instance.curRiderId);
        if (item.Count > 0)
        {
            ButtonArea.SetActive(true);
            SkillButtonActiveState = true;
            ImageUtil.SetSprite(SkillImage, ItemManager.instance.GetItem(RiderManager.instance.curRiderId).spriteName);
            SkillImage.transform.localScale = Vector3.one * 0.7f;
            isDie = true;
            ResetSkillCD();
        }
    }

    public void IsShowRiderBtn(bool _isShow)
    {
        if (_isShow)
        {
            ActiveRiderBtn();
        }
        else
        {
            HideRiderBtn();
        }
    }
}
