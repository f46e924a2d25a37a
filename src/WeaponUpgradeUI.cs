/*
 * Upgrade panel for the weapon picked in WeaponUI: it shows current and next-level force, pay
 * costs and a max-level preview, and sends upgrade or one-key requests to GameHelper.dealPay.
 * Listeners are added on enable and removed on disable, so they do not pile up across openings.
 * OnWeaponUpgradeEvent plays a tween that redraws the attributes midway; isPlayAni blocks new pay
 * requests until it ends, and isUpgraded makes closing play WeaponUI's upgrade effect once.
 */
using ValbeVo.FF;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WeaponUpgradeUI : IptvPanel
{
    public Transform ShowWeaponPrefab;
    public WeaponForceItem[] ForceItems;
    public Image[] WeaponIcons;
    public Image ShowWeaponImage;
    public UIModelHelper MaxLevelModelPreview;
    public Button WeaponUpgradeButton;
    public Sprite[] UpgradeButttonSprites;
    public Button WeaponOnekeyUpgradeButton;
    public Button DownloadModelButton;
    public Button ExitButton;
    public GameObject UpgradeButtonsArea;
    public RectTransform AfterAttributeArea;
    public RectTransform BeforeAttributeArea;
    public Image NextLevelTipImage;
    public GameObject MaxLevelTipArea;
    public PushComponent push;

    bool isUpgraded = false;
    bool isPlayAni = false;
    Sequence upgradeTween = DOTween.Sequence();
    int currentShowWeaponId;

    GameObject _WeaponPrefabInstance;

    public override void OnEnable()
    {
        base.OnEnable();

        push.ShowPushItem(PushManager.getRandomWeapon().getPushResult(PushPos.NONE), true);

        // Copied on enable, so a later change in WeaponUI is seen only when the panel is shown
        // again.
        currentShowWeaponId = WeaponUI.currentShowWeaponId;
        showAttribute(WeaponUI.currentShowWeaponId);

        WeaponUpgradeButton.onClick.AddListener(OnWeaponUpgradeButtonClicked);
        WeaponOnekeyUpgradeButton.onClick.AddListener(OnOneKeyUpgradeButtonClicked);
        ExitButton.onClick.AddListener(this.OnExitButtonClicked);

        WeaponManager.instance.OnWeaponUpgradeEvent.AddListener(this.OnWeaponUpgrade);
    }

    public override void OnDisable()
    {
        base.OnDisable();

        WeaponUpgradeButton.onClick.RemoveListener(OnWeaponUpgradeButtonClicked);
        WeaponOnekeyUpgradeButton.onClick.RemoveListener(OnOneKeyUpgradeButtonClicked);
        ExitButton.onClick.RemoveListener(this.OnExitButtonClicked);

        WeaponManager.instance.OnWeaponUpgradeEvent.RemoveListener(this.OnWeaponUpgrade);
    }

    void OnExitButtonClicked()
    {
        if (isUpgraded)
        {
            // Cleared before the effect plays, so several upgrades in one visit trigger it once.
            isUpgraded = false;
            if (WeaponUI.instance != null)
            {
                WeaponUI.instance.PlayUpgradeEffect();
            }
        }
        UIManager.instance.HidePanel(UIPanelNames.WeaponUpgradeUI);
    }

    void OnWeaponUpgrade()
    {
        // Runs about one second: the old attribute area shrinks over 0.5 s, then the attributes
        // are redrawn for the new level, the old area jumps to the new area's spot at full size
        // while the new area is hidden, and it slides back to its own position over 0.5 s.
        isPlayAni = true;
        isUpgraded = true;
        
        // A fresh sequence each time; isPlayAni stays true until its completion callback.
        upgradeTween = DOTween.Sequence();
        Vector3 beforePos = BeforeAttributeArea.localPosition;
        upgradeTween.Append(BeforeAttributeArea.DOScale(0, 0.5f).OnComplete(delegate
        {
            showAttribute(currentShowWeaponId);
            BeforeAttributeArea.localPosition = AfterAttributeArea.localPosition;
            BeforeAttributeArea.localScale = Vector3.one;
            AfterAttributeArea.localScale = Vector3.zero;
        }))
        .Append(BeforeAttributeArea.DOLocalMove(beforePos, 0.5f))
        .OnComplete(delegate() { isPlayAni = false; });

        // Join runs alongside the last appended step, growing the new area during the slide;
        // skipped while the max-level tip shows, since that area is hidden then.
        if (!MaxLevelTipArea.activeInHierarchy)
        {
            upgradeTween.Join(AfterAttributeArea.DOScale(1, 0.5f));
        }

        // Inserted at time 0, so the next-level tip fades out with the shrink and then fades back
        // in.
        upgradeTween.Insert(0f, NextLevelTipImage.DOFade(0, 0.5f).OnComplete(delegate 
        {
            NextLevelTipImage.DOFade(1, 0.5f);
        }));
    }

    void OnWeaponUpgradeButtonClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器升级界面", "升级按钮", currentShowWeaponId.ToString());
        // The click is logged before this check, so a press during the animation still logs but
        // starts no payment.
        if (isPlayAni)
            return;
        // Weapon.dealSuccess with DealReason.UPGRADE is what raises OnWeaponUpgradeEvent and
        // starts OnWeaponUpgrade.
        GameHelper.dealPay(WeaponManager.instance.getWeapon(currentShowWeaponId), DealReason.UPGRADE, PayPosCustom.WEAPON_UPGRADE_UI);
    }

    public void OnOneKeyUpgradeButtonClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "武器升级界面", "一键满级按钮", currentShowWeaponId.ToString());
        if (isPlayAni)
            return;
        GameHelper.dealPay(WeaponManager.instance.getWeapon(currentShowWeaponId), DealReason.QUICK_UPGRADE, PayPosCustom.WEAPON_UPGRADE_UI);
    }

    /// <summary>
    /// At max level the upgrade buttons and next-level area hide, the max-level tip and preview
    /// model show, and the method returns before reading next-level force.
    /// </summary>
    void showAttribute(int p)
    {
        var weapon = WeaponManager.instance.getWeapon(p);
        bool isMaxLevel = weapon.WeaponLevel >= weapon.maxLevel;
        foreach (var icon in WeaponIcons)
        {
            ImageUtil.SetSprite(icon, weapon.Iitem.spriteName);
        }

        UpgradeButtonsArea.SetActive(!isMaxLevel);
        AfterAttributeArea.gameObject.SetActive(!isMaxLevel);
        MaxLevelTipArea.SetActive(isMaxLevel);
        if (isMaxLevel)
        {
            MaxLevelModelPreview.init(p, false, false, true, -100);
        }
        // Upgrade cost comes from the pay config table at the current item level.
        WeaponUpgradeButton.GetComponent<PayCostTip>().setPayCost(weapon.getUpgradePayConfigIDByLevel(weapon.Iitem.Level), false);
        WeaponOnekeyUpgradeButton.GetComponent<PayCostTip>().setPayCost(weapon.getPayConfigIDQuickUpgrade(), false);

        ForceItems[0].setWeaponForce(weapon.getWeaponForceByLevel(), weapon.WeaponLevel);

        if (isMaxLevel)
        {
            return;
        }
         // Level 2 picks the second button sprite; every other level uses the first.
         WeaponUpgradeButton.GetComponent<Image>().sprite = UpgradeButttonSprites[weapon.Iitem.Level == 2 ? 1 : 0];
        ForceItems[1].setWeaponForce(weapon.getWeaponForceByLevel(true), weapon.WeaponLevel + 1);
    }

    /// <summary>
    /// Routes closing through the exit handler, so a pending upgrade effect still plays.
    /// </summary>
    private void OnClose()
    {
        OnExitButtonClicked();
    }
}
