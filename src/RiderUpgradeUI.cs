/*
 * Panel for upgrading the mount currently chosen in RiderUI. While it is shown, RiderUI's own
 * model is hidden and the panel listens to its buttons and to RiderManager's upgrade event. Both
 * pay buttons go through GameHelper.dealPay. The visible refresh happens later, when
 * OnRiderUpgradeEvent fires and OnRiderUpgrade runs a tween that swaps the current and next-level
 * attribute panels. isUpgraded records that an upgrade happened so that leaving the panel plays
 * RiderUI's upgrade effect once. isPlayAni blocks pay clicks while the tween runs.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RiderUpgradeUI : IptvPanel
{
    public Transform ShowRiderPrefab;
    public Text[] AttributesText;
    public Image[] RiderIcons;
    public Image ShowRiderImage;
    public UIModelHelper MaxLevelModelPreview;
    public Button RiderUpgradeButton;
    public Sprite[] UpgradeButttonSprites;
    public Button RiderOnekeyUpgradeButton;
    public Button DownloadModelButton;
    public Button ExitButton;
    public GameObject UpgradeButtonsArea;
    public RectTransform AfterAttributeArea;
    public Image NextLevelTipImage;
    public RectTransform BeforeAttributeArea;
    public GameObject MaxLevelTipArea;
    /// <summary>
    /// Set by OnRiderUpgrade, and cleared by whichever of OnExitButtonClicked or OnDisable first
    /// uses it to play RiderUI's upgrade effect.
    /// </summary>
    private bool isUpgraded = false;
    public PushComponent push;

    /// <summary>
    /// True from the start of the upgrade tween until the sequence completes. Both pay handlers
    /// return early while it is set.
    /// </summary>
    private bool isPlayAni = false;

    private GameObject _RiderPrefabInstance;

    /// <summary>
    /// Every listener added here is removed in OnDisable, so handlers do not pile up when the panel
    /// is shown again.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        if (RiderUI.instance != null)
        {
            RiderUI.instance.ShowRiderPrefab.gameObject.SetActive(false);
        }

        push.ShowPushItem(PushManager.getRandomRider().getPushResult(PushPos.NONE), true);

        currentShowRiderId = RiderUI.currentShowRiderId;

        showAttribute(RiderUI.currentShowRiderId);

        RiderUpgradeButton.onClick.AddListener(OnRiderUpgradeButtonClicked);

        RiderOnekeyUpgradeButton.onClick.AddListener(OnOneKeyUpgradeButtonClicked);

        ExitButton.onClick.AddListener(OnExitButtonClicked);

        RiderManager.instance.OnRiderUpgradeEvent.AddListener(OnRiderUpgrade);
    }

    public override void OnDisable()
    {
        base.OnDisable();

        if (RiderUI.instance != null)
        {
            RiderUI.instance.ShowRiderPrefab.gameObject.SetActive(true);

            // If an upgrade happened and the exit button has not already consumed the flag, the
            // upgrade effect plays. Otherwise the model goes back to its idle animation.
            if (isUpgraded)
            {
                isUpgraded = false;
                RiderUI.instance.PlayUpgradeEffect();
            }
            else
            {
                RiderUI.instance.uiModel.PlayIdleAni();
            }
        }

        RiderUpgradeButton.onClick.RemoveListener(OnRiderUpgradeButtonClicked);

        RiderOnekeyUpgradeButton.onClick.RemoveListener(OnOneKeyUpgradeButtonClicked);

        ExitButton.onClick.RemoveListener(OnExitButtonClicked);

        RiderManager.instance.OnRiderUpgradeEvent.RemoveListener(OnRiderUpgrade);
    }

    private void OnExitButtonClicked()
    {
        if (isUpgraded)
        {
            // Cleared before hiding so that OnDisable, if it runs next, plays the idle animation
            // instead of a second upgrade effect.
            isUpgraded = false;

            if (RiderUI.instance != null)
            {
                RiderUI.instance.PlayUpgradeEffect();
            }
        }

        UIManager.instance.HidePanel(UIPanelNames.RiderUpgradeUI, true);
    }

    /// <summary>
    /// Replaced with a new sequence on every upgrade event, so this initial sequence only exists
    /// until the first upgrade.
    /// </summary>
    Sequence upgradeTween = DOTween.Sequence();

    /// <summary>
    /// Timeline: from 0 to 0.5s BeforeAttributeArea shrinks to zero. Its callback then redraws the
    /// texts for the new level, moves Before onto After's position and hides After at scale 0. From
    /// 0.5 to 1s Before slides back to its original place, while After regrows in parallel unless
    /// the max-level tip is showing.
    /// </summary>
    private void OnRiderUpgrade()
    {
        isPlayAni = true;
        isUpgraded = true;

        upgradeTween = DOTween.Sequence();

        // Captured before any step moves the panel so the second step can return it here.
        Vector3 srcPos = BeforeAttributeArea.localPosition;
        upgradeTween.Append(BeforeAttributeArea.DOScale(0f, 0.5f).OnComplete(() =>
        {
            showAttribute(currentShowRiderId);
            BeforeAttributeArea.localPosition = AfterAttributeArea.localPosition;
            BeforeAttributeArea.localScale = Vector3.one;
            AfterAttributeArea.localScale = Vector3.zero;
        })).Append(BeforeAttributeArea.DOLocalMove(srcPos, 0.5f)).OnComplete(() =>
        {
            isPlayAni = false;
        });

        // Read when the event fires, before the callback redraws, so it reflects the level the
        // rider had before this upgrade.
        if (!MaxLevelTipArea.activeInHierarchy)
        {
            upgradeTween.Join(AfterAttributeArea.DOScale(1f, 0.5f));
        }
        // Inserted at time 0 so the tip fades out alongside the shrink. The fade back in is a
        // separate tween outside the sequence.
        upgradeTween.Insert(0f, NextLevelTipImage.DOFade(0f, 0.5f).OnComplete(() =>
        {
            NextLevelTipImage.DOFade(1f, 0.5f);
        }));
    }


    /// <summary>
    /// Copied from RiderUI in OnEnable, and used by both pay handlers, their logs and the redraw
    /// after an upgrade.
    /// </summary>
    int currentShowRiderId = 0;

    private void OnRiderUpgradeButtonClicked()
    {
        // The click is logged even when the running animation makes the handler ignore it.
        AldeniaManager.instance.logSender.SendPageLog(false, "坐骑升级界面", "升级按钮", currentShowRiderId.ToString());
        if (isPlayAni) return;
        GameHelper.dealPay(RiderManager.instance.getRider(currentShowRiderId), DealReason.RIDER_UPGRADE, PayPosCustom.rider_ckz_dj);

    }

    public void OnOneKeyUpgradeButtonClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "坐骑升级界面", "一键满级按钮", currentShowRiderId.ToString());
        if (isPlayAni) return;
        // One-key upgrade charges with DealReason.RIDER_BUY and the rider's quick-upgrade pay
        // config instead of the per-level one.
        GameHelper.dealPay(RiderManager.instance.getRider(currentShowRiderId), DealReason.RIDER_BUY, PayPosCustom.rider_ckz_dj);
    }

    /// <summary>
    /// AttributesText slots 0 and 1 hold the current level's addition lines, and slots 2 and 3 hold
    /// the next level's, so at least four texts are needed. A missing line shows 无. At max level
    /// the method returns before touching slots 2 and 3, and the after-area that holds them is
    /// hidden.
    /// </summary>
    private void showAttribute(int p)
    {
        Rider riderData = RiderManager.instance.getRider(p);

        bool isMaxLevel = riderData.RiderLevel >= riderData.maxLevel;

        foreach (var icon in RiderIcons)
        {
            ImageUtil.SetSprite(icon, riderData.Iitem.spriteName);
        }



        UpgradeButtonsArea.SetActive(!isMaxLevel);
        AfterAttributeArea.gameObject.SetActive(!isMaxLevel);
        MaxLevelTipArea.SetActive(isMaxLevel);
        if (isMaxLevel)
        {
            MaxLevelModelPreview.init(p, false, false, true, -100);
        }

        // The upgrade cost is looked up by Iitem.Level, while the attribute texts below use
        // RiderLevel.
        RiderUpgradeButton.GetComponent<PayCostTip>().setPayCost(riderData.getUpgradePayConfigIDByLevel(riderData.Iitem.Level), false);
        RiderOnekeyUpgradeButton.GetComponent<PayCostTip>().setPayCost(riderData.getPayConfigIDQuickUpgrade(), false);
        // Uses the second button sprite only when Iitem.Level is 2, and the first one otherwise.
        RiderUpgradeButton.GetComponent<Image>().sprite = UpgradeButttonSprites[riderData.Iitem.Level == 2 ? 1 : 0];

        AdditionItem addition = AdditionManager.instance.GetAddition(riderData.getAdditionIDByLevel(riderData.RiderLevel));
        for (int i = 0; i < 2; i++)
        {
            if (addition.descList.Length > i)
            {
                AttributesText[i].text = addition.descList[i];
            }
            else
            {
                AttributesText[i].text = "无";
            }
        }

        if (isMaxLevel) return;

        addition = AdditionManager.instance.GetAddition(riderData.getAdditionIDByLevel(riderData.RiderLevel + 1));
        for (int i = 0; i < 2; i++)
        {
            if (addition.descList.Length > i)
            {
                AttributesText[i + 2].text = addition.descList[i];
            }
            else
            {
                AttributesText[i + 2].text = "无";
            }
        }
        // Runs after the loop, so slot 2 ends up showing the addition's desc instead of its first
        // descList line.
        AttributesText[2].text = addition.desc;
    }

    /// <summary>
    /// Routes closing through the exit handler, so a pending upgrade effect still plays.
    /// </summary>
    void OnClose()
    {
        OnExitButtonClicked();
    }
}
