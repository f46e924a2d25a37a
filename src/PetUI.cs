/*
 * Runs the pet panel. It chooses which pet to show, fills the name, level, skill and feed-cost
 * widgets from that pet's config, and shows or hides areas and buttons according to ownership,
 * trial time and egg state. Init picks the starting pet id and page index. ShowAttribute is the
 * central refresh, and many buttons, event handlers and coroutines call it again after they change
 * state. Paging walks a wrapped index from MinIndex to PetCount and skips ids the server control
 * hides. Index 0 is the gift-package view. OnEnable subscribes the event handlers, OnDisable
 * removes the same ones, and Update polls the idle-animation, hatch and trial timers every frame.
 */
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;
using System.Linq;
using ValbeVo.FF;
using DG.Tweening;
using ValbeVo;

/// <summary>
/// Singleton panel. Awake stores the live panel in the static instance, so the static Show and
/// other code can reach it.
/// </summary>
public class PetUI : IptvPanel
{
    public GraphicRaycaster canvasRaycaster;
    public UISliderListener slide;
    public Button CloseButton;
    public Button BuyButton;
    public Button ButtonLeft;
    public Button ButtonRight;
    public Button EquipPetButton;
    public GameObject m_AlreadyEquipButton;
    public Button DownloadModelButton;
    public Button PetSkillPreviewButton;
    public Button FullUpgradeButton;
    public Button NewUpgradeButton;
    public Button PetSkillMsgShowButton;
    // Attribute UI
    public Text PetNameText;
    public Text textPetPassiveDescribe;
    public Text PetLevelText;
    public Text petName;
    public Text skillName;
    /// <summary>
    /// Feed-cost slots. showFeedItems shows and hides the parent GameObject of each slot, while
    /// CloseShowFeedItems toggles each component's own GameObject.
    /// </summary>
    public ShowItemCount[] FeedItemComponents;
    public Image PetSkillImage;
    public Image PetSkillImage2;
    public Text PetSkillDescription;
    // Icon UI
    public Image ShowPetImage;
    // Model
    public UIModelHelper uiModel;
    /// <summary>
    /// Page indicator, refreshed by each ShowAttribute call with PetCount, the current index and
    /// the server's hidden-index list.
    /// </summary>
    public ShowIndexWithCount showIndexWithCount;

    public AnimationCurve curve;
    public Text preFeedLevel;
    public Text nextFeedLevel;
    public Text preCdTime;
    public Text nextCdTime;
    public Text preDuration;
    public Text nextDuration;
    public GameObject BuyPetArea;
    public GameObject FeedPetExpMaxArea;
    public GameObject SkillArea;
    public PackageItem GiftItem;
    public GameObject PreAndFullInfoArea;
    public GameObject PetSkillImageSec;
    public GameObject OnekeyUpgradeGO;
    /// <summary>
    /// Page position. 0 is the gift-package view and 1 to PetCount are pets. OnSliderPetPage wraps
    /// it within MinIndex..PetCount.
    /// </summary>
    private int currentShowIndex;
    /// <summary>
    /// Read once in Awake from PetManager, so pets added later are not paged to until the panel is
    /// created again.
    /// </summary>
    private int PetCount;
    /// <summary>
    /// refreshMinIndex sets this to 1, so paging never lands on index 0 and showIndexWithCount gets
    /// false for its third argument.
    /// </summary>
    private int MinIndex;
    private GameObject _PetPrefabInstance;
    /// <summary>
    /// Attribute of the pet last shown. Update, the feed, hatch and speedup handlers read it, so
    /// ShowAttribute must have run with a real id before the first Update.
    /// </summary>
    private PetAttribute pa;
    public static PetUI instance;
    /// <summary>
    /// Set by Show. It is invoked at most once on close with Is_BuyPetSuccess, then cleared.
    /// </summary>
    private CallBack_Void_B m_CallBack;
    public bool isRandomRole = false;

    private DG.Tweening.Tweener fullBtnTwn;
    private bool isInTry = false;
    private EggState curEggState = EggState.Hatched;
    /// <summary>
    /// Created lazily by Update while an owned egg is hatching. Its diamond price is recomputed
    /// every frame from the seconds left.
    /// </summary>
    private PayConfigItem EggBrokenSpeedupPay;
    private int EggBrokenLeftSecondTime;
    private bool isEquiped = false;
    /// <summary>
    /// Static, so it keeps its value between openings of the panel. -1 means no pet has been chosen
    /// yet, and Init then falls back to the current or first pet.
    /// </summary>
    public static int currentShowPetId = -1;
    /// <summary>
    /// One-shot request: Init reads settedShowPetIndex when this is true, clears the flag and locks
    /// the buttons.
    /// </summary>
    public static bool isSettingShowPetIndex = false;
    public static int settedShowPetIndex = -1;
    /// <summary>
    /// While true, CheckBtnAvailability returns true, and the close, start and paging handlers
    /// return at once. PlayHatchEffect and an index request set it.
    /// </summary>
    public bool isLockBtn = false;

    private DG.Tweening.Tweener tween;
    public Vector3 HatchUpOffset;
    public float HatchUpDuration;
    public AnimationCurve HatchUpCurve;
    public float HatchEffectDelay;
    public float HatchDownDuration;
    public Vector3 HatchDownOffset;
    public float HatchDownDelay;
    public AnimationCurve HatchDownCurve;
    public float SwitchEggDelay;
    public GameObject hatchEffectGO;
    public GameObject maskObj;
    private GameObject EffectObj;
    public Image[] FeedItemImages;
    public float AniDuration;
    /// <summary>
    /// Static, so the package dialog that paging opens from index 0 appears once per process, not
    /// once per opening.
    /// </summary>
    private static bool hasPoped;

    public void Awake()
    {
        instance = this;
        // Cached once. OnSliderPetPage uses it as the upper bound of the wrap.
        PetCount = PetManager.instance.PetCount;
        refreshMinIndex();
    }

    public static void Show(int _petId = -1, CallBack_Void_B _callBack = null)
    {
        // Init, called from Start, reads m_AssignPetID, and the close handler reads m_CallBack, so
        // both are stored on the live instance in the same call that opens the panel.
        UIManager.instance.ShowPanel(UIPanelNames.PetUI, 0);
        instance.m_CallBack = _callBack;
        instance.Is_BuyPetSuccess = false;
        // Only values above 0 override the pet that Init would otherwise choose.
        instance.m_AssignPetID = _petId;
    }

    private bool Is_BuyPetSuccess =false;
    /// <summary>
    /// Seconds between idle replays of the selection sound and model animation in Update.
    /// </summary>
    public float f_aniWrapTime = 10f;
    private float f_startTime = 0f;
    private int m_AssignPetID = -1;

    public void Start()
    {
        // Uses the shared scene's model helper when the scene manager exists. Otherwise it logs an
        // error and uiModel keeps its inspector value.
        if (DemoSceneManager.instance != null)
        {
            uiModel = DemoSceneManager.instance.m_UIModelHelper;
            DemoSceneManager.instance.SetObject(ShowPetImage, DownloadModelButton);
            DemoSceneManager.instance.MoveCameraToRoleUI();
            DemoSceneManager.instance.StopPlayWeaponAnim();
        }
        else
        {
            Debug.LogError("wrong !!!  DemoSceneManager.instance is null");
        }
        Init();
        // When the advanced package display is on and package 123 has not been obtained, the gift
        // item is clicked on open.
        if (DataController.instance.isAdvancedShowPackageOnUIActive())
        {
            if (!PackageManager.instance.getPackageConfig(123).isGet())
            {
                GiftItem.OnButtonClicked();
            }
        }
    }

    private void refreshMinIndex()
    {
        MinIndex = 1;
    }

    /// <summary>
    /// Refreshes every pet widget for petId. -1 switches to the gift-package layout and stops
    /// there. The equip state and passive-skill text read currentShowPetId while the config comes
    /// from petId, so the callers here pass currentShowPetId or an id they have just stored in it.
    /// </summary>
    public void ShowAttribute(int petId, bool withModel = true)
    {
        // Stored for Update. Any id other than -1 enables the idle-animation timer.
        int_petId = petId;
        showIndexWithCount.refresh(PetCount, currentShowIndex, MinIndex == 0, ServerSpecialControlManager.instance.GetDontShowIndex(ServerSpecialControlType.宠物));
        if (petId == -1)
        {
            SwitchToGiftPack(false);
        }
        else
        {
            SwitchToGiftPack(true);
            CheckTrialBtn();
            pa = PetManager.instance.getPetAttributeByItemID(petId);
            // Trial state and egg state are cached here. Update and the hatch handlers compare
            // against them later.
            isInTry = pa.m_Config.isInTryTime();
            curEggState = pa.m_Config.getPetEggState();
            if (!isInTry)
            {
                if (pa.m_Config.isTryEnd == 0)
                {
                    showTryEndDialog();
                }
            }
            // The equipped check uses the global current pet, not the petId argument.
            isEquiped = PetManager.instance.curPetId == currentShowPetId;
            PetNameText.text = pa.m_Config.Iitem.name;
            petName.text = pa.m_Config.Iitem.name;
            // Feed level is zero-based and shown one-based: petFeedLevel 0 shows " Lv.1".
            PetLevelText.text = " Lv." + (pa.m_Config.petFeedLevel + 1);
            textPetPassiveDescribe.text = PetManager.instance.GetPetPassiveSkillAttr(currentShowPetId).describe;
            SkillV2 skill = pa.m_Config.getSkill();
            ImageUtil.SetSprite(PetSkillImage, skill.Iitem.spriteName);
            ImageUtil.SetSprite(PetSkillImage2, skill.Iitem.spriteName);
            float duration = skill.getDurationByLevel(pa.m_Config.petFeedLevel);
            string skillDesc = skill.Iitem.name + " CD:" + skill.getCDTimeByLevel(pa.m_Config.petFeedLevel) + "s";
            if (duration > 0)
            {
                skillDesc += " 持续:" + duration + "s";
            }
            skillName.text = "专属技能: " + skill.Iitem.name;
            PetSkillDescription.text = skill.Iitem.description;
            RefreshSkillInfo(pa.m_Config);
            // Default equip buttons. The ownership branch below can override both for pets that
            // are not owned.
            EquipPetButton.gameObject.SetActive(!isEquiped);
            m_AlreadyEquipButton.gameObject.SetActive(isEquiped);
            // Feed cost for the current level, taken from the config's feed-items table.
            showFeedItems(FeedManager.getFeedCost(pa.m_Config.feedItemsConfigId, pa.m_Config.petFeedLevel));

            BuyButton.GetComponent<PayCostTip>().setPayCost(pa.m_Config.getPayConfigIDUnlock(), false);
            FullUpgradeButton.GetComponent<PayCostTip>().setPayCost(pa.m_Config.getPayConfigIDQuickUpgrade(), false);
            if (withModel)
            {
                // OnPetUpgrade passes withModel false, so an upgrade keeps the loaded model and
                // its animation running.
                uiModel.init(ItemManager.instance.GetItem(petId), false, curEggState);
                // The skin component is looked up on the model's first child. The null check
                // allows models that don't have one.
                var tmpCtrl = uiModel.m_model.transform.GetChild(0).GetComponent<ChangePetSkin>();
                if (tmpCtrl != null)
                {
                    tmpCtrl.Is_ShowChangeSkin = tmpCtrl.CheckPetSkin();
                }
            }
            // For a pet that is not owned, a running trial shows the upgrade and equip controls
            // and hides the buy and skill areas. Without a trial it shows buy and skill and hides
            // the rest.
            if (!pa.m_Config.isHavePet)
            {
                BuyPetArea.SetActive(!isInTry);
                SkillArea.SetActive(!isInTry);
                PreAndFullInfoArea.SetActive(isInTry);
                PetSkillImageSec.SetActive(isInTry);
                NewUpgradeButton.gameObject.SetActive(isInTry);
                OnekeyUpgradeGO.SetActive(isInTry);
                FullUpgradeButton.gameObject.SetActive(isInTry);
                FeedPetExpMaxArea.SetActive(false);
                EquipPetButton.gameObject.SetActive(isInTry);
                m_AlreadyEquipButton.SetActive(isInTry);
            }
            else
            {
                BuyPetArea.SetActive(false);
                SkillArea.SetActive(true);
                PetSkillImageSec.SetActive(false);
                PreAndFullInfoArea.SetActive(false);
                // The layout for owned pets depends on the egg state: eggs, whether waiting or
                // hatching, hide every upgrade control.
                switch (curEggState)
                {
                    case EggState.Egg:
                        NewUpgradeButton.gameObject.SetActive(false);
                        OnekeyUpgradeGO.SetActive(false);
                        FullUpgradeButton.gameObject.SetActive(false);
                        FeedPetExpMaxArea.SetActive(false);
                        break;
                    case EggState.Hatching:
                        NewUpgradeButton.gameObject.SetActive(false);
                        OnekeyUpgradeGO.SetActive(false);
                        FullUpgradeButton.gameObject.SetActive(false);
                        FeedPetExpMaxArea.SetActive(false);
                        break;
                    // Returns right after hiding the max-exp area. The upgrade buttons keep the
                    // state earlier steps left, for example NewUpgradeButton shown by
                    // SwitchToGiftPack(true).
                    case EggState.BrokenEgg:
                        FeedPetExpMaxArea.SetActive(false);
                        return;
                    case EggState.Hatched:
                        // A hatched pet swaps the skill area for the secondary skill image. The
                        // max-exp flag then picks between the full-level info and the upgrade
                        // buttons.
                        SkillArea.SetActive(false);
                        PetSkillImageSec.SetActive(curEggState == EggState.Hatched);
                        if (pa.m_Config.isMaxExp)
                        {
                            NewUpgradeButton.gameObject.SetActive(false);
                            PreAndFullInfoArea.SetActive(true);
                            FeedPetExpMaxArea.SetActive(true);
                            FullUpgradeButton.gameObject.SetActive(false);
                            OnekeyUpgradeGO.SetActive(false);
                        }
                        else
                        {
                            FullUpgradeButton.gameObject.SetActive(true);
                            OnekeyUpgradeGO.SetActive(true);
                            NewUpgradeButton.gameObject.SetActive(true);
                            PreAndFullInfoArea.SetActive(true);
                            FeedPetExpMaxArea.SetActive(false);
                        }
                        break;
                }

            }
        }
    }

    /// <summary>
    /// Handler for the feed-full event. It redraws the panel and then plays the upgrade sound and
    /// effects.
    /// </summary>
    void OnFullBtnCallback()
    {
        ShowAttribute(currentShowPetId);
        PlayUpgradeEffect();
    }

    /// <summary>
    /// Fills two columns: the current feed level and the feed config's maxFeedLevel. For example,
    /// petFeedLevel 2 and maxFeedLevel 9 show levels 3 and 10, each with its CD. A duration of 0
    /// gets a fixed label instead of a seconds value.
    /// </summary>
    private void RefreshSkillInfo(PetConfig config)
    {
        SkillV2 skill = config.getSkill();
        float duration = skill.getDurationByLevel(config.petFeedLevel);
        string skillDesc = preFeedLevel.text = "当前等级: " + (config.petFeedLevel + 1) + "级";
        preCdTime.text = "冷却时间: " + skill.getCDTimeByLevel(config.petFeedLevel) + "秒";
        preDuration.text = "持续时间: " + (duration == 0 ? "永久" : (duration + "秒"));
        int nextLevel = FeedManager.getFeedConfig(config.feedItemsConfigId).maxFeedLevel;
        nextFeedLevel.text = "当前等级: " + (nextLevel + 1) + "级";
        nextCdTime.text = "冷却时间: " + skill.getCDTimeByLevel(nextLevel) + "秒";
        duration = skill.getDurationByLevel(nextLevel);
        nextDuration.text = "持续时间: " + (duration == 0 ? "永久" : (duration + "秒"));
    }

    /// <summary>
    /// reverse true restores the pet layout with the buy area at y -5. false shows the gift layout
    /// with the buy area at y 58, the gift item visible and the package model loaded.
    /// </summary>
    private void SwitchToGiftPack(bool reverse = false)
    {
        if (reverse)
        {
            BuyPetArea.transform.localPosition = new Vector3(0, -5, 0);
        } else
        {
            BuyPetArea.transform.localPosition = new Vector3(0, 58, 0);
        }
        BuyPetArea.SetActive(reverse);
        SkillArea.SetActive(reverse);
        PreAndFullInfoArea.SetActive(reverse);
        PetSkillImageSec.SetActive(reverse);
        GiftItem.TryShow(!reverse);
        PetNameText.gameObject.SetActive(reverse);
        HideFeedArea(reverse);
        // The pet layout stops here. ShowAttribute then sets the remaining areas for the specific
        // pet.
        if (reverse) return;
        
        FeedPetExpMaxArea.SetActive(false);
        //宠物礼包 显示offset
        uiModel.init(123, false, false, true, -100);
    }

    /// <summary>
    /// Only NewUpgradeButton is toggled. The feed slots are handled by showFeedItems.
    /// </summary>
    private void HideFeedArea(bool isReverse)
    {
        NewUpgradeButton.gameObject.SetActive(isReverse);
    }

    private int int_petId;

    /// <summary>
    /// Three independent per-frame checks: the idle replay, the hatch countdown and trial expiry.
    /// </summary>
    public void Update()
    {
        if (int_petId != -1 && curEggState == EggState.Hatched)
        {
            f_startTime += Time.deltaTime;
            if (f_startTime >= f_aniWrapTime)
            {
                f_startTime = 0f;
                // The sound plays only while this panel is on top. The model animation refreshes
                // regardless.
                if (UIManager.instance.GetTopPanel() == gameObject)
                {
                    MusicManager.instance.PlaySelectPet(int_petId, true);
                }
                uiModel.RefreshAnim();
            }
        }
        // Precondition: pa must have been set by a ShowAttribute call with a real id before this
        // line runs.
        if (pa.m_Config.isGet() && curEggState == EggState.Hatching)
        {
            if (EggBrokenSpeedupPay == null)
            {
                EggBrokenSpeedupPay = new PayConfigItem();
            }
            // Whole seconds until the egg breaks, truncated toward zero. Price is minutes plus
            // one: 125 s gives 125/60+1 = 3 diamonds, and 59 s gives 1.
            EggBrokenLeftSecondTime = (int) (pa.m_Config.EggBrokenTime - DateTime.Now).TotalSeconds;
            EggBrokenSpeedupPay.priceInDiamond = EggBrokenLeftSecondTime / 60 + 1;
            // Only the local state is switched to BrokenEgg, and the panel is redrawn for the new
            // layout.
            if (EggBrokenLeftSecondTime < 0)
            {
                pa.m_Config.curEggStateLocal = EggState.BrokenEgg;
                ShowAttribute(currentShowPetId);
            }
        }
        // When a trial of a pet that is not owned runs out, isInTry is cleared so this branch runs
        // only once per trial.
        if (!pa.m_Config.isGet() && isInTry)
        {
            if (! (pa.m_Config.leftTryTime > 0))
            {
                showTryEndDialog();
                isInTry = false;
            }
        }
    }

    void showTryEndDialog()
    {
    }

    /// <summary>
    /// The first pass hides or shows every slot by max exp. The second pass fills slots from the
    /// cost in order and hides every slot with no cost item.
    /// </summary>
    void showFeedItems(FeedCost fi)
    {
        // Set to false when any slot's ShowItem returns false. In that case a running tween is
        // completed at the end.
        bool ret = true;
        PetAttribute tmpPA = PetManager.instance.getPetAttributeByItemID(currentShowPetId);
        for (int i = 0; i < FeedItemComponents.Length; ++i)
        {
            // First pass: all slots are hidden once the pet has reached max exp.
            FeedItemComponents[i].transform.parent.gameObject.SetActive(!tmpPA.m_Config.isMaxExp);
        }
        for (int i = 0; i < FeedItemComponents.Length; ++i)
        {
            // items and counts are indexed together, so counts must be at least as long as items.
            // Slots beyond the cost list are hidden.
            if (fi.items.Length > i)
            {
                if (!FeedItemComponents[i].ShowItem(fi.items[i], fi.counts[i]))
                {
                    ret = false;
                }
            }
            else
            {
                FeedItemComponents[i].transform.parent.gameObject.SetActive(false);
            }
        }
        if (ret)
        {

        }
        else
        {
            if (tween != null)
            {
                tween.Complete();
            }
        }
    }

    /// <summary>
    /// Hides the slot components themselves, not their parents, which showFeedItems toggles.
    /// </summary>
    private void CloseShowFeedItems()
    {
        for (int i = 0; i < FeedItemComponents.Length; ++i)
        {
            FeedItemComponents[i].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// ItemCountChangeEvent handler. When the changed item id equals the shown pet id, the pet is
    /// treated as just unlocked and the on-trial flag is cleared. The feed cost is then always
    /// redrawn.
    /// </summary>
    private void refreshFeedItems(object sender, GameEvent evt)
    {
        if (((ItemCountChangeEvent)evt).itemId == currentShowPetId)
        {
            OnPetUnlock(currentShowPetId);
            PetManager.instance.is_OnTrial = false;
        }
        showFeedItems(FeedManager.getFeedCost(pa.m_Config.feedItemsConfigId, pa.m_Config.petFeedLevel));
    }

    /// <summary>
    /// An active download button means the model is not present. For a plain equip, this starts a
    /// download whose callback calls TryEquipPet(false) again, and for an unlock it only redraws.
    /// Otherwise it saves the selection and redraws.
    /// </summary>
    void TryEquipPet(bool isUnlock)
    {
        if (uiModel.downloadButton != null && uiModel.downloadButton.activeInHierarchy)
        {
            if (!isUnlock)
            {
                PetManager.instance.PetDownloadPos = PayPosCustom.宠物界面;
                PetManager.instance.DownloadPet(currentShowPetId, (int pID) =>
                {
                    TryEquipPet(false);
                });
            }
            ShowAttribute(currentShowPetId);
        }
        else
        {
            // The selection is saved even for an egg. curPetId changes only once the egg has
            // hatched.
            GameDataManager.setVal(G_DataType.选中宠物ID, currentShowPetId);
            if (pa.m_Config.getPetEggState() == EggState.Hatched)
            {
                PetManager.instance.curPetId = currentShowPetId;
            }
            ShowAttribute(currentShowPetId);
        }

    }

    /// <summary>
    /// Resets the idle timer and subscribes the handlers. OnDisable removes these same handlers,
    /// which keeps re-enabling from registering them twice.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        f_startTime = 0f;
        slide.OnSlideEvent.AddListener(OnSliderPetPage);
        PetManager.instance.OnPetUpgradeEvent.AddListener(OnPetUpgrade);
        PackageManager.instance.OnGetPackage.AddListener(OnBuyGiftPackage);
        FeedManager.instance.OnPetFeedFullEvent.AddListener(OnFullBtnCallback);
        GameEventDispatcher.addListener("ItemCountChangeEvent", refreshFeedItems);
        GMGSDKAssist.AndroidPlayVideo(4, 0, 0, null);
    }

    /// <summary>
    /// Order of precedence: a random pet not yet bought, a requested index, or the previous,
    /// current or index-1 pet. m_AssignPetID above 0 overrides all of these. The page index is then
    /// derived from the chosen id.
    /// </summary>
    private void Init()
    {
        SmallChargeManager.instance.IsShowSmallPushUIByPos(4);
        if (isRandomRole)
        {
            List<int> notBuyPets = PetManager.instance.getNotBuyList();
            // When every pet is bought, the list is empty and the current pet is shown.
            if (notBuyPets.Count == 0)
            {
                currentShowPetId = PetManager.instance.curPetId;
            }
            else
            {
                // The int overload of Random.Range excludes the upper bound, so the index is
                // 0..Count-1.
                int ranIndex = UnityEngine.Random.Range(0, notBuyPets.Count);
                currentShowPetId = notBuyPets[ranIndex];
            }
        }
        else
        {
            if (isSettingShowPetIndex)
            {
                isSettingShowPetIndex = false;
                int petIndex = settedShowPetIndex;
                isLockBtn = true;
                currentShowPetId = PetManager.instance.GetPetId(petIndex);
            }
            else
            {
                int curPetId = PetManager.instance.curPetId;
                // Fills the id only when it is still -1, so a later opening keeps the pet shown
                // last time.
                if (currentShowPetId == -1) currentShowPetId = curPetId == -1 ? PetManager.instance.GetPetId(1) : curPetId;
            }
        }
        if (m_AssignPetID > 0)
        {
            currentShowPetId = m_AssignPetID;
        }
        currentShowIndex = PetManager.instance.GetPetIndex(currentShowPetId);

        ShowAttribute(currentShowPetId);
        // curEggState is set inside ShowAttribute, so this check must come after it. Eggs get the
        // egg selection sound.
        if (curEggState == EggState.Hatched)
        {
            MusicManager.instance.PlaySelectPet(currentShowPetId, true);
        }
        else
        {
            MusicManager.instance.PlaySelectPetEgg(currentShowPetId, true);
        }
    }

    IEnumerator StartShowSmallPackage()
    {
        // Yielding a plain value waits one frame before showing the small-charge panel.
        yield return 1;
        SmallChargeUI.Show(4);
    }

    IEnumerator ShowPushUI()
    {
        yield return 1;
        // The push popup is placed at the gift item's viewport position, computed through the
        // canvas camera.
        PackagePushUI.showPackagePushUI(123, UIHelpGetCanvas.GetCanvas().worldCamera.WorldToViewportPoint(GiftItem.transform.position), PayPosCustom.宠物界面, false, null, true);
    }

    /// <summary>
    /// False while an index request is pending. Otherwise true only when item 123 has none left and
    /// not every gift pet is owned.
    /// </summary>
    bool IsOpenPetGiftPushUI()
    {
        if (isSettingShowPetIndex) return false;
        if (ItemManager.instance.GetItem(123).Count <= 0 && !PetManager.instance.IsAllGetPetInPetGift()) return true;
        return false;
    }

    /// <summary>
    /// Removes exactly the handlers OnEnable added.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        slide.OnSlideEvent.RemoveListener(OnSliderPetPage);
        PetManager.instance.OnPetUpgradeEvent.RemoveListener(OnPetUpgrade);
        PackageManager.instance.OnGetPackage.RemoveListener(OnBuyGiftPackage);
        FeedManager.instance.OnPetFeedFullEvent.RemoveListener(OnFullBtnCallback);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", refreshFeedItems);
    }

    /// <summary>
    /// Back/cancel goes through the close handler, so isLockBtn blocks it too.
    /// </summary>
    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }

    /// <summary>
    /// Pays the price Update computed. On success the break time becomes now, and Update flips the
    /// state to BrokenEgg once the truncated remaining seconds drop below zero, about a second
    /// later.
    /// </summary>
    void OnEggBrokenSpeedupButtonClicked()
    {
        LogSender.SaveIntentPayInfo(PayReason.购买物品, currentShowPetId, -1, -1, PayPos.宠物界面, "");
        GameHelper.dealPay(EggBrokenSpeedupPay, null, 0, DealReason.直接拥有, () =>
        {
            pa.m_Config.EggBrokenTime = DateTime.Now;
        }, false);
    }

    /// <summary>
    /// Unlocks the buttons and lets the config call RefreshCurPetAttribute when hatching starts.
    /// </summary>
    void OnStartHatchButtonClicked()
    {
        isLockBtn = false;
        pa.m_Config.StartHatch(RefreshCurPetAttribute);
    }

    void RefreshCurPetAttribute()
    {
        ShowAttribute(pa.m_Config.m_PetId);
    }

    void OnHandbookButtonClicked()
    {
        UIManager.instance.ShowPanel(UIPanelNames.HandBookUI);
    }

    void OnPetSkillPreviewButtonClicked()
    {
        OnPetSkillMsgShowButtonClick();
    }

    /// <summary>
    /// Does nothing if the shown pet is already equipped.
    /// </summary>
    public void OnEquipPetButtonClicked()
    {
        if (isEquiped) return;
        TryEquipPet(false);
    }

    /// <summary>
    /// Returns true while the buttons are locked. Callers return early on true.
    /// </summary>
    public bool CheckBtnAvailability()
    {
        if (isLockBtn) return true;
        return false;
    }

    /// <summary>
    /// Closing prefers the stored callback, then a return to the fight-prepare panel, and otherwise
    /// opens the role panel.
    /// </summary>
    public void OnCloseButtonClicked()
    {
        if (CheckBtnAvailability()) return;

        if (m_CallBack != null)
        {
            m_CallBack(Is_BuyPetSuccess);
            // Cleared after the call, so a second close does not invoke it again.
            m_CallBack = null;
            UIManager.instance.HidePanel(UIPanelNames.PetUI, true);
        }
        else if (FightPrepareUI.Is_BackThere)
        {
            UIManager.instance.HidePanel(UIPanelNames.PetUI, true);
            FightPrepareUI.Show(RoleManager.instance.curRoleID, false);
        }
        else
        {
            UIManager.instance.ShowPanel(UIPanelNames.RoleUI);
            UIManager.instance.HidePanel(UIPanelNames.PetUI, true);
        }
    }

    public void OnStartButtonClicked()
    {
        if (CheckBtnAvailability()) return;
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物界面", "开始按钮", "");
        UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI);
        UIManager.instance.HidePanel(UIPanelNames.PetUI, false);
    }

    /// <summary>
    /// A local pa shadows the field. Index 0 buys package 123, and any other index buys the shown
    /// pet's config.
    /// </summary>
    public void OnBuyButtonClicked()
    {
        PetAttribute pa = PetManager.instance.GetPetAttribute(currentShowPetId);
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物界面", "购买按钮", currentShowIndex == 0 ? "宠物礼包" : pa.m_Config.Iitem.name);
        if (currentShowIndex == 0)
        {
            startBuyGiftPack();
        }
        else
        {
            PetManager.instance.PetDownloadPos = PayPosCustom.宠物界面;
            GameHelper.dealPay(pa.m_Config, DealReason.KEEP_OFF, PayPosCustom.宠物界面, null);
        }
    }

    void startBuyGiftPack()
    {
        GameHelper.dealPay(PackageManager.instance.getPackageConfig(123), DealReason.KEEP_OFF, PayPosCustom.宠物界面, null);
    }

    /// <summary>
    /// A package purchase that is not time-limited moves the view to pet id 31 and its index. A
    /// time-limited one only redraws the current pet.
    /// </summary>
    private void OnBuyGiftPackage(int packageItemId, bool isTimeLimited)
    {
        if (!isTimeLimited)
        {
            refreshMinIndex();
            currentShowPetId = 31;
            currentShowIndex = PetManager.instance.GetPetIndex(currentShowPetId);
            ShowAttribute(31);
        }
        else
        {
            ShowAttribute(currentShowPetId);
        }
    }

    /// <summary>
    /// A pet that is not owned gets the unlock dialog. An owned one opens the upgrade panel.
    /// </summary>
    public void OnUpgradeButtonClicked()
    {
        PetAttribute pa = PetManager.instance.GetPetAttribute(currentShowPetId);
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物界面", "升级按钮", pa.m_Config.Iitem.name);
        if (!pa.m_Config.isGet())
        {
            showDiscountUnlockDialog();
        }
        else
        //升级面板
            UIManager.instance.ShowPanel(UIPanelNames.PetUpgradeUI);
    }

    public void OnFeedItemClicked(int index)
    {
        // index must be within the current cost's items. The tip names that item.
        ItemLackTipDialog.ShowLackItemTipDialog(FeedManager.getFeedCost(pa.m_Config.feedItemsConfigId, pa.m_Config.petFeedLevel).items[index]);
    }

    /// <summary>
    /// Price text comes from the unlock pay config. Confirming calls OnBuyButtonClicked, which buys
    /// package 123 when the index is 0.
    /// </summary>
    void showDiscountUnlockDialog()
    {
        int PayConfigId=pa.m_Config.getPayConfigIDUnlock();
        GameHelper.ShowDialogPanel(UIManager.instance, string.Format("{0}即可永久获得{1},是否立即购买？", DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(pa.m_Config.getPayConfigIDUnlock()), true), pa.m_Config.Iitem.name), (bool isConfirm) =>
        {
            if (isConfirm)
                OnBuyButtonClicked();
        }, true, PayConfigId);


    }

    public void OnFeedPetButtonClicked()
    {
        // A local pa shadows the field and is used for the feed. The ownership check below reads
        // the field through this.pa.
        PetAttribute pa = PetManager.instance.getPetAttributeByItemID(currentShowPetId);
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物界面", "升级按钮", pa.m_Config.Iitem.name);
        if (!this.pa.m_Config.isGet())
        {
            showDiscountUnlockDialog();
            return;
        }
        SkillV2 skill = pa.m_Config.getSkill();
        int lastLevel = pa.m_Config.petFeedLevel;
        FeedCost fc = FeedManager.getFeedCost(pa.m_Config.feedItemsConfigId, lastLevel);
        // Logs the next displayed level: petFeedLevel 2 shows Lv.3 and logs 4.
        LogSender.SaveIntentPayInfo(PayReason.购买物品, skill.itemID, lastLevel + 2, -1, PayPos.宠物界面, "");
        // Returns the ids that are short. An empty list is treated as success.
        List<int> itemLacks = FFGameHelper.UseItems(ItemManager.instance, fc.items, fc.counts);
        if (itemLacks.Count == 0)
        {
            FeedManager.FeedItem(currentShowPetId, fc);
            // Only a level change updates the skill item, the egg state, the slots and the
            // effects.
            if (lastLevel != pa.m_Config.petFeedLevel)
            {
                lastLevel = pa.m_Config.petFeedLevel;
                ItemManager.instance.UpgradeItemTo(skill.itemID, lastLevel);
                // An egg that was broken and has hatched at this feed plays the hatch sequence
                // once.
                if (curEggState == EggState.BrokenEgg && pa.m_Config.getPetEggState() == EggState.Hatched)
                {
                    curEggState = EggState.Hatched;
                    StartCoroutine(PlayHatchEffect());
                }

                if (pa.m_Config.isMaxExp)
                {
                    FeedPetExpMaxArea.SetActive(true);
                    NewUpgradeButton.gameObject.SetActive(false);
                }
                else
                {
                    showFeedItems(FeedManager.getFeedCost(pa.m_Config.feedItemsConfigId, pa.m_Config.petFeedLevel));
                }
                showFeedItems(FeedManager.getFeedCost(pa.m_Config.feedItemsConfigId, pa.m_Config.petFeedLevel));

                RefreshSkillInfo(pa.m_Config);
                PlayUpgradeEffect();
            }
        }
        else
        {
            // Only the first two cost slots are checked for currency. Each branch starts a
            // purchase and returns.
            for (int j = 0; j < 2 && j < fc.items.Length; j++)
            {
                if (fc.items[j] == (int)ItemID.COIN)
                {
                    if (fc.counts[j] > ItemManager.instance.GetItem(ItemID.COIN).Count)
                    {
                        LogSender.SaveIntentPayInfo(PayReason.购买物品, (int)ItemID.COIN, 0, -1, PayPos.宠物界面, "");
                        // A shortfall of up to 1000 buys a fixed 5000 coins. Otherwise the exact
                        // shortfall is bought: needing 3000 with 2500 buys 5000, and needing 5000
                        // with 1000 buys 4000.
                        if (fc.counts[j] - ItemManager.instance.GetItem(ItemID.COIN).Count <= 1000)
                        {
                            OnStartPayListenerImp.SetShowSpecialUserBuyItem(currentShowPetId, DealReason.购买物品喂养);
                            PaymentManager.instance.StartBuyItem(-1, ItemID.COIN, 5000);
                        }
                        else
                        {
                            OnStartPayListenerImp.SetShowSpecialUserBuyItem(currentShowPetId, DealReason.购买物品喂养);
                            PaymentManager.instance.StartBuyItem(-1, ItemID.COIN, fc.counts[j] - ItemManager.instance.GetItem(ItemID.COIN).Count);
                        }
                        return;
                    }
                }
                if (fc.items[j] == (int)ItemID.DIAMOND)
                {
                    if (fc.counts[j] > ItemManager.instance.GetItem(ItemID.DIAMOND).Count)
                    {
                        LogSender.SaveIntentPayInfo(PayReason.购买物品, (int)ItemID.DIAMOND, 0, -1, PayPos.宠物界面, "");
                        OnStartPayListenerImp.SetShowSpecialUserBuyItem(currentShowPetId, DealReason.购买物品喂养);
                        // Diamonds buy the shortfall plus DataController's AddCountOnNeedDiamond.
                        PaymentManager.instance.StartBuyItem(-1, ItemID.DIAMOND, fc.counts[j] - ItemManager.instance.GetItem(ItemID.DIAMOND).Count + DataController.instance.AddCountOnNeedDiamond);
                        return;
                    }
                }
                // Item 2110 is offered as a fixed deal of 20 for 90 diamonds. Confirming pays and
                // then adds the items.
                if (fc.items[j] == 2110)
                {
                    GameHelper.ShowDialogPanel(UIManager.instance, "缺少物品糖果,是否立即花费个90钻石购买20个糖果", (bool b) =>
                    {
                        if (b)
                        {
                            PayConfigItem _item = new PayConfigItem();
                            _item.priceInDiamond = 90;
                            LogSender.SaveIntentPayInfo(PayReason.购买物品, 2110, 0, 20, PayPos.宠物界面, "");
                            GameHelper.dealPay(_item, null, 0, DealReason.直接拥有, () =>
                            {
                                ItemManager.instance.AddItem(2110, 20);
                            }, false);
                        }
                    }, false);
                    return;
                }
            }

            // Reached only when neither checked slot matched a handled currency or item.
            ItemLackTipDialog.ShowLackItemTipDialog(itemLacks, true, FeedItemComponents[0].CurPanelNames);
        }
    }

    /// <summary>
    /// Hatch sequence. It locks buttons and masks input, moves the model from a fixed start point
    /// upward, spawns the effect after HatchEffectDelay, and destroys it and redraws after
    /// SwitchEggDelay. It unmasks and plays the select animation after HatchDownDelay. After 4 more
    /// seconds it moves the model down and unlocks.
    /// </summary>
    IEnumerator PlayHatchEffect()
    {
        isLockBtn = true;
        maskObj.SetActive(true);
        uiModel.m_modelParent.localPosition = new Vector3(-2f, -163f, -1800f);
        uiModel.m_modelParent.DOLocalMove(HatchUpOffset, HatchUpDuration);
        yield return new WaitForSeconds(HatchEffectDelay);
        HatchEffect();
        yield return new WaitForSeconds(SwitchEggDelay);
        DestroyHatchEffect();

        ShowAttribute(currentShowPetId);

        yield return new WaitForSeconds(HatchDownDelay);
        maskObj.SetActive(false);
        uiModel.PlayPetSelectAni();

        yield return new WaitForSeconds(4f);
        // Only z is reset before the down tween, so x and y continue from where the up tween left
        // them.
        uiModel.m_modelParent.localPosition = new Vector3(uiModel.m_modelParent.localPosition.x, uiModel.m_modelParent.localPosition.y,1770f);
        uiModel.m_modelParent.DOLocalMove(HatchDownOffset, HatchDownDuration);
        isLockBtn = false;
    }

    /// <summary>
    /// Does nothing without a prefab. Assigning transform.parent keeps the world pose, so the local
    /// position, rotation and scale are set afterwards, relative to the model parent.
    /// </summary>
    public void HatchEffect()
    {
        if (hatchEffectGO == null)
            return;
        EffectObj = Instantiate(hatchEffectGO);
        GameHelper.SetLayer(EffectObj, LayerMask.NameToLayer("UI"));
        EffectObj.transform.parent = uiModel.m_modelParent;
        EffectObj.GetComponent<ParticleSystem>().Play();
        EffectObj.transform.localPosition = new Vector3(0.106f, 0.337f, 0.292f);
        EffectObj.transform.localEulerAngles = Vector3.zero;
        EffectObj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Does nothing when no effect has been spawned.
    /// </summary>
    public void DestroyHatchEffect()
    {
        if (EffectObj == null)
        {
            return;
        }
        Destroy(EffectObj);
    }

    /// <summary>
    /// After delay seconds, sets the level label (one-based) and skill icons for the given level.
    /// </summary>
    IEnumerator RefreshFeedMessage(int level, float delay)
    {
        yield return new WaitForSeconds(delay);
        PetLevelText.text = " Lv." + (level + 1);
        SkillV2 skill = pa.m_Config.getSkill();
        ImageUtil.SetSprite(PetSkillImage2, skill.Iitem.spriteName);
        ImageUtil.SetSprite(PetSkillImage, skill.Iitem.spriteName);
        float duration = skill.getDurationByLevel(level);
        string skillDesc = skill.Iitem.name + " CD:" + skill.getCDTimeByLevel(level) + "s";
        if (duration > 0)
        {
            skillDesc += " 持续:" + duration + "s";
        }
        PetSkillDescription.text = skill.Iitem.description;
    }
    
    public void OnButtonLeftClicked()
    {
        OnSliderPetPage(true);
    }

    public void OnButtonRightClicked()
    {
        OnSliderPetPage(false);
    }

    /// <summary>
    /// The idle timer resets before the lock check, so even a blocked swipe restarts the idle
    /// replay.
    /// </summary>
    public void OnSliderPetPage(bool isLeft)
    {
        f_startTime = 0f;
        if (CheckBtnAvailability()) return;
        // From the gift view, the first swipe per process may open the package dialog instead of
        // paging.
        if (currentShowIndex == 0)
        {
            if (hasPoped == false && DataController.instance.isAdvancedPackagePush_ClickPop())
            {
                hasPoped = true;
                Item item = ItemManager.instance.GetItem(123);
                string msg = item.name + "\n购买后获得所有宠物";
                CallBack_Void_B callFun = delegate(bool b)
                {
                    if (b)
                    {
                        startBuyGiftPack();
                    }
                };
                NeedToBuyRoleDialog.ShowPackageDialog(msg, callFun, 123, PackageManager.instance.getPackageConfig(123).getPayConfigIDUnlock());
                return;
            }
        }
        bool isShow = false;
        // Steps and wraps until the server control allows the id. With MinIndex 1 and PetCount 5,
        // going left from 1 gives 0, which wraps to 5, and going right from 5 gives 6, which wraps
        // to 1.
        do
        {
            if (isLeft)
            {
                currentShowIndex--;
            }
            else
            {
                currentShowIndex++;
            }
            if (currentShowIndex < MinIndex)
            {
                currentShowIndex = PetCount;
            }
            if (currentShowIndex > PetCount)
            {
                currentShowIndex = MinIndex;
            }
            currentShowPetId = PetManager.instance.GetPetId(currentShowIndex);
            isShow = ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.宠物, currentShowPetId);
        } while (!isShow);
        ShowAttribute(currentShowPetId);
        if (curEggState == EggState.Hatched)
        {
            MusicManager.instance.PlaySelectPet(currentShowPetId, false);
        }
        else
        {
            MusicManager.instance.PlaySelectPetEgg(currentShowPetId, false);
        }
    }

    /// <summary>
    /// Equips without a download step and marks the purchase so the close callback reports success.
    /// </summary>
    public void OnPetUnlock(int PetID)
    {
        refreshMinIndex();
        TryEquipPet(true);
        Is_BuyPetSuccess = true;
      
    }

    /// <summary>
    /// Redraws without reloading the model, then plays the upgrade effects.
    /// </summary>
    void OnPetUpgrade()
    {
        ShowAttribute(currentShowPetId, false);
        PlayUpgradeEffect();

    }

    void OnClose()
    {
        OnCloseButtonClicked();
    }

    /// <summary>
    /// Plays the upgrade sound for the shown pet and both model effects.
    /// </summary>
    public void PlayUpgradeEffect()
    {
        MusicManager.instance.PlayUpgradePet(currentShowPetId);
        uiModel.playUpgradeAnimation();
        uiModel.PlayPetUpgradeEffect();
    }

    public void OnLotteryButtonClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物界面", "幸运大冒险按钮", "");
        UIManager.instance.ShowPanel(UIPanelNames.Activity_LotteryUI);
    }

    /// <summary>
    /// A pet that is not owned gets the unlock dialog. An owned one pays through the pet's config
    /// with the one-key reason.
    /// </summary>
    public void OnOneKeyUpgradeButtonClicked()
    {
        PetAttribute pa = PetManager.instance.GetPetAttribute(currentShowPetId);
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物界面", "一键满级按钮", pa.m_Config.Iitem.name);
        if (!pa.m_Config.isGet())
        {
            showDiscountUnlockDialog();
        }
        else
            GameHelper.dealPay(PetManager.instance.getPetAttributeByItemID(currentShowPetId).m_Config, DealReason.一键提升, PayPosCustom.宠物界面);
    }

    /// <summary>
    /// An active download button means the model is absent. A pet that is not owned asks to buy,
    /// and an owned one presses the download button. The skill preview opens only when the model is
    /// present.
    /// </summary>
    public void OnPetSkillMsgShowButtonClick()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物界面", "技能展示按钮", "");
        if (uiModel.downloadButton.activeInHierarchy)
        {
            if (!pa.m_Config.isHavePet)
            {
                UIManager c = UIManager.instance;
                string f = string.Format("尚未购买{0},是否花费{1}立即购买？", pa.m_Config.Iitem.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(pa.m_Config.getPayConfigIDUnlock()), true));
                CallBack_Void_B callFun = delegate(bool b)
                {
                    if (b)
                    {
                        PetManager.instance.PetDownloadPos = PayPosCustom.宠物界面;
                        GameHelper.dealPay(pa.m_Config, DealReason.KEEP_OFF, PayPosCustom.宠物界面, null);
                    }
                };
                FFGameHelper.ShowNeedBuyRoleDialogPanel(c, f, callFun, pa.m_Config.getPayConfigIDUnlock());
            }
            else
            {
                uiModel.Download.onClick.Invoke();
            }
            return;
        }
        else
        {
            SkillMessageShowUI.Show(currentShowPetId, SkillShowType.PET);
        }
    }
    /// <summary>
    /// Buy-button position while the iOS trial button is shown, 180 units left of the other
    /// position.
    /// </summary>
    public Vector3 m_IOSBuyPetBtnPos = new Vector3(-180, 306.5f, 0);
    public Vector3 m_AndBuyPetBtbPos = new Vector3(0, 306.5f, 0);
    public GameObject objTrialBtn;
    public GameObject objBuyPetBtn;
    /// <summary>
    /// The trial button shows only on iOS, for a pet with a count of 0 or less that has a trial
    /// available and is not the current pet. In every other case the button is hidden and the buy
    /// button is centred.
    /// </summary>
    void CheckTrialBtn()
    {
        Item petItem = ItemManager.instance.GetItem(currentShowPetId);
        if (petItem.Count <= 0 && DataController.Is_IOS && OnTrialManager.instance.CheckOnTrial(OnTrialType.宠物, currentShowPetId))
        {
            if (!(PetManager.instance.curPetId == currentShowPetId))
            {
                objTrialBtn.SetActive(true);
                objBuyPetBtn.transform.localPosition = m_IOSBuyPetBtnPos;
                return;
            }

        }

        objTrialBtn.SetActive(false);
        objBuyPetBtn.transform.localPosition = m_AndBuyPetBtbPos;
    }

    /// <summary>
    /// In the editor the trial starts at once. Elsewhere it starts from the video callback.
    /// </summary>
    public void OnClickTrialBtn()
    {
        if (Application.isEditor)
        {
            OnTrialPet();
        }
        else
        {
            IosFreeVideoManager.PlayVideo((int)IosVideoType.试玩一次, 0, 0, OnTrialPet);
        }
    }

    /// <summary>
    /// Hides the trial button, re-centres the buy button and marks the trial for the shown pet.
    /// </summary>
    void OnTrialPet()
    {
        objTrialBtn.SetActive(false);
        objBuyPetBtn.transform.localPosition = m_AndBuyPetBtbPos;
        OnTrialManager.instance.SetOnTrial(OnTrialType.宠物, currentShowPetId);
    }
}
