/*
 * Runs the role-upgrade panel: for the role shown by RoleUI (or RoleManager's current role if
 * RoleUI is absent), it fills the attribute icons, value texts and pay costs for the upgrade and
 * one-key-max buttons. It compares three states from RoleAttr: the false and true variants of
 * getBlood and getAdditionID, and the full-level values. ShowPicEffect lights the icon cells that
 * differ between them. Payments go through GameHelper.dealPay; the screen changes only when
 * RoleManager raises OnRoleUpgradeEvent, which plays a scale-out animation, blocks further clicks
 * until it ends, and marks the role as upgraded. RoleUI then plays its own upgrade effect when
 * this panel is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RoleUpgradeUI : IptvPanel
{
    public Button CloseButton;

    public Button UpgradeButton;

    public Sprite[] UpgradeButttonSprites;

    public Button OnekeyUpgrade;

    public Text[] AttributesText;

    public Image[] RoleIcons;

    public ShowPlayerLife playerLife_before;
    public ShowPlayerLife playerScoreAdd_before;
    public ShowPlayerLife playerCoinAdd_before;
    public ShowPlayerLife playerLife_after;
    public ShowPlayerLife playerScoreAdd_after;
    public ShowPlayerLife playerCoinAdd_after;
    public UIModelHelper MaxLevelModelPreview;

    public GameObject UpgradeButtonsArea;
    public RectTransform AfterAttributeArea;

    public Image NextLevelTipImage;
    public RectTransform BeforeAttributeArea;
    public GameObject MaxLevelTipArea;

    public Text MaxLevelHint;
  
    public UIModelHelper uiModel;

    public ImageFadeInOut[] PreBlood;
    public ImageFadeInOut[] PreScoreAdd;
    public ImageFadeInOut[] PreCoinAdd;

    public ImageFadeInOut[] FullBlood;
    public ImageFadeInOut[] FullScoreAdd;
    public ImageFadeInOut[] FullCoinAdd;

    public GameObject fullLevelObj;
    public GameObject normalLevelObj;

    /// <summary>
    /// Set on each upgrade and consumed in OnDisable, so RoleUI plays its upgrade effect once per
    /// visit to this panel.
    /// </summary>
    bool isUpgraded = false;

    /// <summary>
    /// True while the before-area scale-out runs; both pay buttons ignore clicks until it
    /// completes.
    /// </summary>
    bool isPlayAni = false;

    int showRoleId;

    public override void OnEnable()
    {
		base.OnEnable ();
        CloseButton.onClick.AddListener(OnCloseButtonClicked);

        UpgradeButton.onClick.AddListener(OnUpgradeButtonClicked );
        OnekeyUpgrade.onClick.AddListener(OnOnekeyUpgradeButtonClicked );

        RoleManager.instance.OnRoleUpgradeEvent.AddListener(OnRoleUpgrade);
        // Redrawn on every enable, so switching roles in RoleUI is reflected the next time the
        // panel opens.
        Init();
     }
    void Init()
    {
        if(RoleUI.instance != null)
        {
            showRoleId = RoleUI.instance.currentShowRoleId;
        }
        else
        {
            showRoleId =RoleManager.instance.curRoleID;
        }
        showAttribute(showRoleId);
	}

    /// <summary>
    /// The "before" widgets use the true variants from RoleAttr and the "after" widgets use the
    /// full-level values; additionItem is reused for the second lookup.
    /// </summary>
    public void showAttribute(int roleId)
    {
        RoleAttr roleAttr =RoleManager.instance.getRoleAttrsByItemID(roleId);
        ShowPicEffect(roleAttr);

        AdditionItem additionItem = AdditionManager.instance.GetAddition(roleAttr.getAdditionID(true));
        playerLife_before.setLifeNum(roleAttr.getBlood(true));
        //金币，分数，都是addition表里的
        playerCoinAdd_before.setLifeNum(additionItem.GetCoinAddCount());
        playerScoreAdd_before.setLifeNum(additionItem.GetScoreAddCount());

        // At max level the pay buttons are hidden and only the max-level hint is shown.
        bool isMax = roleAttr.isMaxLevel();

        ((PayCostTip)UpgradeButton.GetComponent("PayCostTip")).setPayCost(roleAttr.getUpgradePayConfigID(roleAttr.Iitem.Level));
        ((PayCostTip)OnekeyUpgrade.GetComponent("PayCostTip")).setPayCost(roleAttr.getPayConfigIDQuickUpgrade());

        //获得addition表里的描述
        AttributesText[0].text = additionItem.scoreAdd != null ? additionItem.scoreAdd : "";
        AttributesText[1].text = additionItem.coinAdd != null ? additionItem.coinAdd : "";

        UpgradeButtonsArea.gameObject.SetActive(!isMax);
        MaxLevelHint.gameObject.SetActive(isMax);

        additionItem = AdditionManager.instance.GetAddition(roleAttr.getFullLevelAddition());
        playerLife_after.setLifeNum(roleAttr.getFullLevelBlood());
        playerCoinAdd_after.setLifeNum(additionItem.GetCoinAddCount());
        playerScoreAdd_after.setLifeNum(additionItem.GetScoreAddCount());

        AttributesText[2].text = additionItem.scoreAdd != null ? additionItem.scoreAdd : "";
        AttributesText[3].text = additionItem.coinAdd != null ? additionItem.coinAdd : "";
    }

    /// <summary>
    /// Each group of cells lights index i only when min &lt; i &lt;= max, where min is the false
    /// value minus one and max is the true or full-level value minus one; e.g. blood 3 and 5 give
    /// min 2 and max 4, so cells 3 and 4 light up. Every cell is disabled first, so cells lit by an
    /// earlier call are cleared.
    /// </summary>
    public void ShowPicEffect(RoleAttr roleAttr) {
        AdditionItem current = AdditionManager.instance.GetAddition(roleAttr.getAdditionID(false));
        AdditionItem before = AdditionManager.instance.GetAddition(roleAttr.getAdditionID(true));
        AdditionItem After = AdditionManager.instance.GetAddition(roleAttr.getFullLevelAddition());

        int minBlood = roleAttr.getBlood(false) - 1;
        int MaxBlood = roleAttr.getBlood(true) - 1;
        //将上一个升级会高亮的去除，百分百要先拔了
        int index = 0;
        for (index = 0; index < this.PreBlood.Length; index++) {
            this.PreBlood[index].enabled = false;
            if (minBlood < index && index <= MaxBlood) {
                this.PreBlood[index].enabled = true;
            }
        }

        minBlood = current.GetCoinAddCount() - 1;
        MaxBlood = before.GetCoinAddCount() - 1;
        //将上一个升级会高亮的去除，百分百要先拔了
        index = 0;
        for (index = 0; index < this.PreCoinAdd.Length; index++)
        {
            this.PreCoinAdd[index].enabled = false;
            if (minBlood < index && index <= MaxBlood)
            {
                this.PreCoinAdd[index].enabled = true;
            }
        }

        ////满级前的等级显示
        MaxBlood = before.GetScoreAddCount() - 1;
        minBlood = current.GetScoreAddCount() - 1;
        //将上一个升级会高亮的去除，百分百要先拔了
        for (index = 0; index < this.PreScoreAdd.Length; index++)
        {
            this.PreScoreAdd[index].enabled = false;
            if (minBlood < index && index <= MaxBlood)
            {
                this.PreScoreAdd[index].enabled = true;
            }
        }

        //满级显示的物品
        minBlood = roleAttr.getBlood(false) - 1;
        MaxBlood = roleAttr.getFullLevelBlood() - 1;
        //将上一个升级会高亮的去除，百分百要先拔了
        index = 0;
        for (index = 0; index < this.FullBlood.Length; index++) {
            this.FullBlood[index].enabled = false;
            if (minBlood < index && index <= MaxBlood) {
                this.FullBlood[index].enabled = true;
            }
        }

        minBlood = current.GetCoinAddCount() - 1;
        MaxBlood = After.GetCoinAddCount() - 1;
        //将上一个升级会高亮的去除，百分百要先拔了
        index = 0;
        for (index = 0; index < this.FullCoinAdd.Length; index++)
        {
            this.FullCoinAdd[index].enabled = false;
            if (minBlood < index && index <= MaxBlood)
            {
                this.FullCoinAdd[index].enabled = true;
            }
        }

        MaxBlood = After.GetScoreAddCount() - 1;
        minBlood = current.GetScoreAddCount() - 1;
        //将上一个升级会高亮的去除，百分百要先拔了
        //满级显示的物品
        index = 0;
        for (index = 0; index < this.FullScoreAdd.Length; index++)
        {
            this.FullScoreAdd[index].enabled = false;
            if (minBlood < index && index <= MaxBlood)
            {
                this.FullScoreAdd[index].enabled = true;
            }
        }
    }

	public override void OnDisable()
    {
		base.OnDisable ();
        if (RoleUI.instance != null)
        {
            // 改变主界面的unity 角色模型
            if (isUpgraded)
            {
                isUpgraded = false;
                RoleUI.instance.PlayRoleUpgradeEffect();
            }
        }
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);

        UpgradeButton.onClick.RemoveListener(OnUpgradeButtonClicked);
        OnekeyUpgrade.onClick.RemoveListener(OnOnekeyUpgradeButtonClicked);

        RoleManager.instance.OnRoleUpgradeEvent.RemoveListener(OnRoleUpgrade);
	}

    void OnUpgradeButtonClicked()
    {
        // Ignored while the upgrade animation plays, so a second payment cannot start mid-refresh.
        if (isPlayAni)
            return;
        Item item = ItemManager.instance.GetItem(showRoleId);

        AldeniaManager.instance.logSender.SendPageLog(false, RoleManager.instance != null ? "人物升级界面" : "死亡复活界面",  "升级按钮", item.name);
        // No success callback is passed; the refresh comes from OnRoleUpgradeEvent handled in
        // OnRoleUpgrade.
        GameHelper.dealPay(RoleManager.instance.getRoleAttrsByItemID(showRoleId), DealReason.UPRADE, RoleManager.instance != null ? PayPosCustom.PP_ROLE_UPRADE : PayPosCustom.PP_ROLE_DEAD, null);
    }
    void OnOnekeyUpgradeButtonClicked()
    {
        if (isPlayAni)
            return;
        Item item = ItemManager.instance.GetItem(showRoleId);

        AldeniaManager.instance.logSender.SendPageLog(false, RoleManager.instance != null ? "人物升级界面" : "死亡复活界面", "一键满级按钮", item.name);
        GameHelper.dealPay(RoleManager.instance.getRoleAttrsByItemID(showRoleId), DealReason.UPRADE_ONE, RoleManager.instance != null ? PayPosCustom.PP_ROLE_UPRADE : PayPosCustom.PP_ROLE_DEAD, null);
    }

    /// <summary>
    /// Returns to RoleUI rather than just hiding, so closing never leaves the player without a
    /// panel.
    /// </summary>
    public void OnCloseButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.RoleUpgradeUI);
        UIManager.instance.ShowPanel(UIPanelNames.RoleUI);
    }

    void OnRoleUpgrade()
    {
        isPlayAni = true;
        isUpgraded = true;
        // The texts are refreshed at once and again after the 0.5 s scale-out, which is when
        // clicks are re-enabled and the area is set back to 0.9 scale.
        BeforeAttributeArea.DOScale(0, 0.5f).OnComplete(()=> { 
            isPlayAni = false;
            showAttribute(showRoleId);
            BeforeAttributeArea.localScale = new Vector3(0.9f,0.9f,0.9f);
        });
        uiModel.PlayRoleUpgradeEffect();
        MusicManager.instance.PlayUpgradeRole(showRoleId);
        showAttribute(showRoleId);
    }

    /// <summary>
    /// Routes the panel's cancel input to the normal close, so it also shows RoleUI again.
    /// </summary>
    public override void Cancel ()
    {
        base.Cancel();
        OnClose ();
    }

    void OnClose(){
        OnCloseButtonClicked ();
    }
}
