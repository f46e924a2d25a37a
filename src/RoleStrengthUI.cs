/*
 * Drives the role-strengthening panel: RoleStrengthUI reads the current role's strength levels,
 * addition ids and per-level costs from RoleManager and hands one slot to each RoleStrengthUIItem.
 * An item shows its text and cost, hides its button when the cost is -1, and on click pays through
 * GameHelper.dealPay, whose callback upgrades that slot. The panel also totals the remaining cost
 * of all levels for a one-key upgrade to max. It redraws whenever RoleManager raises
 * OnRoleStrengthEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RoleStrengthUIItem : MonoBehaviour
{
    /// <summary>
    /// -1 means the item has not been shown yet; later calls compare against it to detect a level
    /// change.
    /// </summary>
    private int preLevel = -1;

    public string AdditionTypeText;
    public ItemIDCustom AdditionTypeID;

    public Image StrengthSprite;

    public Text StrengthLevelText;

    public Text StrengthAdditionText;

    public Text CostCoinCountText;

    public Button StrengthButton;

    public Animator StrengthAni;

    public GameObject PayCostArea;

    int _payCoinCount;
    int _index;
    /// <summary>
    /// A cost of -1 marks a slot that can no longer be bought: the button and cost area are hidden
    /// and true is returned, which the panel treats as max level.
    /// </summary>
    public bool ShowAttribute(int additionID, int PayCoinCount, int level,int index)
    {
        // The first call only records the level, so the animation plays on real level changes and
        // not when the panel first opens.
        if (preLevel == -1)
        {
            preLevel = level;
        }
        else
        {
            if (preLevel != level)
            {
                preLevel = level;
                StrengthAni.SetTrigger("play");
            }
        }
        AdditionItem additionItem = AdditionManager.instance.GetAddition(additionID);
        StrengthAdditionText.text = additionItem.desc;
        StrengthLevelText.text = "当前等级: " + level;

        CostCoinCountText.text = PayCoinCount + "";

        StrengthButton.interactable = PayCoinCount != -1;
        StrengthButton.gameObject.SetActive(PayCoinCount != -1);
        PayCostArea.SetActive(PayCoinCount!=-1);
		// Kept for the click handler, which charges this price and upgrades the slot at _index.
		_payCoinCount = PayCoinCount;
        _index = index;
        return PayCoinCount == -1;
    }

    public void OnEnable()
    {
        StrengthButton.onClick.AddListener(OnStrengthUpgradeClicked);
    }

    public void OnDisable()
    {
        StrengthButton.onClick.RemoveListener(OnStrengthUpgradeClicked);
    }

    public void OnStrengthUpgradeClicked()
    {
        LogSender.SaveIntentPayInfo(PayReason.PR_UPGRADE, (int)AdditionTypeID, -1, -1, PayPos.PP_ROLE_STRENGTH, "");
		Item item = ItemManager.instance.GetItem(RoleManager.instance.curRoleID);
		AldeniaManager.instance.logSender.SendPageLog(false, "人物强化界面", "强化按钮", item.name+ "_" +AdditionTypeText);
		PayConfigItem cfg = new PayConfigItem();
		cfg.priceInCoin = _payCoinCount;
		// The upgrade runs only in the success callback, so nothing changes if the payment does
		// not go through.
		GameHelper.dealPay(cfg, null, 0, DealReason.STRENGTH, () =>
        {
            RoleManager.instance.upgradeStrengthLevel(RoleManager.instance.curRoleID, _index);
        });
    }
}

public class RoleStrengthUI : IptvPanel
{
    public Button CloseButton;
    public Button StrengthOnekey;
    public GameObject OnekeyUpgradeArea;
    public Text CoinText;
    public Text OneKeyCoinText;
    private int OnekeyCoin = 0;


    public RoleStrengthUIItem[] strengthItems = null;

    public UIModelHelper uiModel;

    public override void OnEnable()
    {
		base.OnEnable ();
        StrengthOnekey.onClick.AddListener(OnOnekeyStrengthClicked);
        CloseButton.onClick.AddListener(OnCloseButtonClicked);

        // The panel redraws on this event, which is how a finished upgrade from an item or the
        // one-key button reaches the screen.
        RoleManager.instance.OnRoleStrengthEvent.AddListener(OnRoleStrength);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        StrengthOnekey.onClick.RemoveListener(OnOnekeyStrengthClicked);
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
        RoleManager.instance.OnRoleStrengthEvent.RemoveListener(OnRoleStrength);
    }

    public void OnCloseButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.RoleStrengthUI);
    }

    public void OnOnekeyStrengthClicked()
    {
        Item item = ItemManager.instance.GetItem(RoleManager.instance.curRoleID);
        LogSender.SaveIntentPayInfo(PayReason.PR_UPGRADE, 301, -1, -1, PayPos.PP_ROLE_STRENGTH, "");
	    AldeniaManager.instance.logSender.SendPageLog(false, "人物强化界面", "强化一键满级", item.name);
		PayConfigItem cfg = new PayConfigItem();
		cfg.priceInCoin = OnekeyCoin;
		// Charges the scaled total from ShowAttribute; the success callback raises every slot to
		// max.
		GameHelper.dealPay(cfg, null, 0, DealReason.STRENGTH, () =>
        {
            RoleManager.instance.upgradeStrengthToMax(RoleManager.instance.curRoleID);
        });
    }

    public void Start()
    {
        ShowAttribute();
    }


    private void ShowAttribute() {
        RoleAttr roleAttr = RoleManager.instance.getRoleAttrsByItemID(RoleManager.instance.curRoleID);
        uiModel.init(RoleManager.instance.curRoleID, false, false, true,-100);
        int[] levels = roleAttr.StrengthLevels;
        int[] addtitionIDs = roleAttr.getStrengthIdsByLevel(levels);
        int[] costsIDs = roleAttr.getStrengthPayCountsByLevel(levels);
        bool isAllMax = true;
        // One item per strength slot; the arrays from RoleAttr are indexed in the same order as
        // strengthItems.
        for (int i = 0,max=strengthItems.Length; i < max; i++) {
            if (!strengthItems[i].ShowAttribute(addtitionIDs[i], costsIDs[i], levels[i],i)) {
                isAllMax = false;
            }
        }

        // The one-key area is hidden once every slot reports max; the cost total is then not
        // computed.
        OnekeyUpgradeArea.gameObject.SetActive(!isAllMax);
        if (isAllMax)
        {
            return;
        }
        OnekeyCoin = 0;
        List<RoleStrengthAttr> attrs =roleAttr.StrengthAtts;
        // Sums the cost of every level from the current one up to the last in strengthPayIds; e.g.
        // level 2 with four entries adds entries 1, 2 and 3. Only the first three slots are
        // counted.
        for (int i = 0; i < 3; i++) {
            //从当前的等级的下一级开始计算
            for (int j=levels[i]; j <= attrs[i].strengthPayIds.Length; j++)
                {
                OnekeyCoin = OnekeyCoin + attrs[i].strengthPayIds[j-1];
            }
        }

        CoinText.text = OnekeyCoin.ToString() + "金币";
        // The raw total is shown in CoinText; the charged price is that total times
        // quickStrengthPayConfigId, cut to an int, taken from the role RoleUI is showing.
        OnekeyCoin = (int)((RoleManager.instance.getRoleAttr(RoleUI.instance.currentShowRoleId).quickStrengthPayConfigId) * OnekeyCoin);
        OneKeyCoinText.text = OnekeyCoin.ToString()+"金币";
    }

    public void OnRoleStrength() {
        ShowAttribute();
	}

    public void HideOnekeyArea() {
        OnekeyUpgradeArea.gameObject.SetActive(false);
    }
	private void OnClose(){
        OnCloseButtonClicked ();
	}
}
