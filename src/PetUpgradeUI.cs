/*
 * Runs the pet upgrade panel. On enable it shows a random pet push item, copies the pet id from
 * PetUI, fills the current and next-level attribute texts, and subscribes the button and
 * upgrade-event listeners that OnDisable removes. Both upgrade buttons go through
 * GameHelper.dealPay, differing only in DealReason. When PetManager raises its upgrade event, a
 * DOTween sequence shrinks the old attributes, refills them and slides them back, while isPlayAni
 * blocks further purchases.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PetUpgradeUI : IptvPanel
{
    public Transform ShowPetPrefab;

    public Text[] AttributesText;

    public Image[] PetIcons;

    public Image ShowPetImage;

    public UIModelHelper MaxLevelModelPreview;

    public Button PetUpgradeButton;

    public Sprite[] UpgradeButttonSprites;

    public Button PetOnekeyUpgradeButton;

    public Button DownloadModelButton;

    public Button ExitButton;

    public GameObject UpgradeButtonsArea;

    public GameObject MaxLevelTipArea;

    public RectTransform BeforeAttributeArea;

    public Image NextLevelTipImage;

    public RectTransform AfterAttributeArea;

    public PushComponent push;

    /// <summary>
    /// Set by every upgrade event and reset in OnDisable, so PetUI plays its upgrade effect once
    /// when the panel closes rather than per upgrade.
    /// </summary>
    private bool isUpgraded = false;

    /// <summary>
    /// True while the upgrade sequence runs; both purchase handlers ignore clicks until the
    /// slide-back tween's completion clears it.
    /// </summary>
    private bool isPlayAni = false;

    private Sequence upgradeTween = DOTween.Sequence();

    /// <summary>
    /// Copied from PetUI on enable, so later changes there don't reach this panel until it is
    /// enabled again.
    /// </summary>
    private int currentShowPetId;

    private GameObject _PetPrefabInstance;

    public override void OnEnable()
    {
        base.OnEnable();
        this.push.ShowPushItem(PushManager.getRandomPet().getPushResult(PushPos.NONE), true);
        this.currentShowPetId = PetUI.currentShowPetId;
        this.showAttribute(PetUI.currentShowPetId);
        // Listeners added here are removed in OnDisable; without that pairing, reopening the panel
        // would stack duplicate handlers.
        this.PetUpgradeButton.onClick.AddListener(OnPetUpgradeButtonClicked);
        this.PetOnekeyUpgradeButton.onClick.AddListener(OnOneKeyUpgradeButtonClicked);
        this.ExitButton.onClick.AddListener(OnExitButtonClicked);
        PetManager.instance.OnPetUpgradeEvent.AddListener(OnPetUpgrade);
    }
    public override void OnDisable()
    {
        base.OnDisable();
        // PetUI.instance may be gone when this panel is disabled, so the effect and idle calls are
        // skipped then.
        if (PetUI.instance != null)
        {
            if (isUpgraded)
            {
                isUpgraded = false;
                PetUI.instance.PlayUpgradeEffect();
            }
            else
            {
                PetUI.instance.uiModel.PlayIdleAni();
            }

        }
        this.PetUpgradeButton.onClick.RemoveListener(OnPetUpgradeButtonClicked);
        this.PetOnekeyUpgradeButton.onClick.RemoveListener(OnOneKeyUpgradeButtonClicked);
        this.ExitButton.onClick.RemoveListener(OnExitButtonClicked);
        PetManager.instance.OnPetUpgradeEvent.RemoveListener(OnPetUpgrade);
    }
    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }

    private void OnExitButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.PetUpgradeUI, true);
    }

    private void OnPetUpgrade()
    {
        isPlayAni = true;
        isUpgraded = true;
        upgradeTween = DOTween.Sequence();
        // Captured before tweening so the second step can move the area back to its original
        // place.
        Vector3 localPosition = BeforeAttributeArea.localPosition;
        // Shrinks the old values over 0.5s. On completion the texts show the new level, the
        // before-area jumps to the after-area's spot at full scale and the after-area collapses to
        // zero, so the new values appear to slide back.
        upgradeTween.Append(BeforeAttributeArea.DOScale(0, 0.5f).OnComplete(delegate
        {
            showAttribute(currentShowPetId);
            BeforeAttributeArea.localPosition = AfterAttributeArea.localPosition;
            BeforeAttributeArea.localScale = Vector3.one;
            AfterAttributeArea.localScale = Vector3.zero;
        })).Append(BeforeAttributeArea.DOLocalMove(localPosition, 0.5f).OnComplete(() =>
        {
            isPlayAni = false;
        }));
        // Read before showAttribute refreshes the view, so this reflects the level before the
        // upgrade. Join runs the after-area's regrow alongside the slide-back, skipped when no
        // next-level column was shown.
        if (!MaxLevelTipArea.activeInHierarchy)
        {
            upgradeTween.Join(AfterAttributeArea.DOScale(1, 0.5f));
        }
        // Inserted at time 0 so the tip fades out in parallel with the shrink, then a separate
        // tween fades it back in.
        upgradeTween.Insert(0, NextLevelTipImage.DOFade(0, 0.5f).OnComplete(delegate
        {
            NextLevelTipImage.DOFade(1, 0.5f);
        }));
    }

    private void OnPetUpgradeButtonClicked()
    {
        // Logged before the isPlayAni check, so clicks during the animation are still recorded.
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物升级界面", "升级按钮", currentShowPetId.ToString());
        if (!isPlayAni)
        {
            PetAttribute currentPetConfig = PetManager.instance.getPetAttributeByItemID(currentShowPetId);
            GameHelper.dealPay(currentPetConfig.m_Config, DealReason.upgradePetItem, PayPosCustom.PET, null);
        }
    }

    public void OnOneKeyUpgradeButtonClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "宠物升级界面", "一键满级按钮", currentShowPetId.ToString());
        if (!isPlayAni)
        {
            PetAttribute currentPetConfig = PetManager.instance.getPetAttributeByItemID(currentShowPetId);
            GameHelper.dealPay(currentPetConfig.m_Config, DealReason.quickUpgradePetItem, PayPosCustom.PET, null);
        }
    }

    private void showAttribute(int p)
    {
        PetAttribute petAttribute = PetManager.instance.getPetAttributeByItemID(p);
        // True at or above maxLevel; it swaps the upgrade buttons and next-level column for the
        // max-level tip and skips the next-level text fill.
        bool flag = petAttribute.m_Config.petLevel >= petAttribute.m_Config.maxLevel;
        Image[] petIcons = this.PetIcons;
        for (int i = 0; i < petIcons.Length; i++)
        {
            ImageUtil.SetSprite(petIcons[i], petAttribute.m_Config.Iitem.spriteName);
        }
        this.UpgradeButtonsArea.SetActive(!flag);
        AfterAttributeArea.gameObject.SetActive(!flag);
        this.MaxLevelTipArea.SetActive(flag);
        if (flag)
        {
            MaxLevelModelPreview.init(p, false, false, true, -100);
        }
        // Cost tips are set even at max level, where their area is hidden.
        this.PetUpgradeButton.GetComponent<PayCostTip>().setPayCost(petAttribute.m_Config.getUpgradepayConfigIDByLevel(petAttribute.m_Config.Iitem.Level), false);
        this.PetOnekeyUpgradeButton.GetComponent<PayCostTip>().setPayCost(petAttribute.m_Config.getPayConfigIDQuickUpgrade(), false);
        // Sprite index 1 only when the item Level is 2, otherwise 0, so the array needs two
        // entries.
        PetUpgradeButton.GetComponent<Image>().sprite = UpgradeButttonSprites[petAttribute.m_Config.Iitem.Level == 2 ? 1 : 0];
        AdditionItem addition = AdditionManager.instance.GetAddition(petAttribute.m_Config.getAdditionIDByLevel(petAttribute.m_Config.petLevel));
        // Slots 0–1 take current-level descriptions, slots 2–3 next-level ones. With a one-entry
        // descList, slot 0 gets that entry and slot 1 gets "无".
        for (int j = 0; j < 2; j++)
        {
            if (addition.descList.Length > j)
            {
                this.AttributesText[j].text = addition.descList[j];
            }
            else
            {
                this.AttributesText[j].text = "无";
            }
        }
        // At max level slots 2–3 keep their old text, but their column is hidden above.
        if (!flag)
        {
            addition = AdditionManager.instance.GetAddition(petAttribute.m_Config.getAdditionIDByLevel(petAttribute.m_Config.petLevel + 1));
            for (int j = 0; j < 2; j++)
            {
                if (addition.descList.Length > j)
                {
                    this.AttributesText[j + 2].text = addition.descList[j];
                }
                else
                {
                    this.AttributesText[j + 2].text = "无";
                }
            }
        }
    }

    /// <summary>
    /// Reached through Cancel, so cancelling hides the panel exactly like the exit button.
    /// </summary>
    private void OnClose()
    {
        OnExitButtonClicked();
    }
}
