///<summary>
/// 角色推送升级界面
/// 1. 角色提升界面参照WeaponBuyUIItem
/// 2. 提升价格参照ShoppingUIItem_Information上的价格组(购买、满级)
///</summary>
using UnityEngine;
using UnityEngine.UI;

public class PushRoleUpgradeUI : IptvPanel
{
    #region 成员属性
    /// <summary>
    /// Set in Awake; the static Show relies on it, so the panel must have awakened before Show is
    /// called.
    /// </summary>
    public static PushRoleUpgradeUI instance;
    public Text textRoleName;
    public UIModelHelper m_UIModelHelper;
    public ImageFadeInOut[] cur_Bloods;
    public ImageFadeInOut[] cur_Stars;
    public ImageFadeInOut[] cur_Coins;

    public ImageFadeInOut[] Max_Bloods;
    public ImageFadeInOut[] Max_Stars;
    public ImageFadeInOut[] Max_Coins;

    public Text cur_textScoreAdd;
    public Text cur_textCoinAdd;

    public Text Max_textScoreAdd;
    public Text Max_textCoinAdd;


    public PayCostTip m_UpgradePrice;
    public PayCostTip m_OneKeyUpgrdePrice;

    public GameObject objUpgradeBtn;
    public GameObject objOneKeyUpgradeBtn;
    public GameObject objMaxLevel;

    private RoleAttr cur_RoleAttr;
    private Item cur_RoleItem;
    private AdditionItem cur_AdditionItem;
    private AdditionItem Max_AdditionItem;

    private bool Is_MaxLevel = false;
    #endregion

    #region Unity回调
    void Awake()
    {
        instance = this;
    }
    public override void OnEnable()
    {
        base.OnEnable();
        GameEventDispatcher.addListener("ItemUpgradeEvent", OnItemUpgrade);
    }
    public override void OnDisable()
    {
        base.OnDisable();
        GameEventDispatcher.removeListener("ItemUpgradeEvent", OnItemUpgrade);
    }
    /// <summary>
    /// Cancel also hides the panel through UIManager.
    /// </summary>
    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }
    #endregion

    #region 公有函数

    //!界面显示
    public static void Show()
    {
        // Places the panel 500 above the current top panel's Z. It then loads role data before
        // Refresh, because Refresh reads cur_RoleAttr and cur_RoleItem set there.
        UIManager.instance.ShowPanel(UIPanelNames.PushRoleUpgradeUI, UIManager.instance.GetTopPanelZ() + 500);
        instance.RefreshRoleData();
        instance.Refresh();
    }

    //! 刷新角色界面数据
    void RefreshRoleData()
    {
        // Uses the role currently selected in RoleManager; the cached item and attributes feed
        // Refresh and both pay buttons.
        cur_RoleItem = ItemManager.instance.GetItem(RoleManager.instance.curRoleID);
        cur_RoleAttr = RoleManager.instance.getRoleAttr(cur_RoleItem.itemId);
        textRoleName.text = cur_RoleItem.name;
    }

    //!刷新界面
    void Refresh()
    {
        // At or above max level both upgrade buttons are hidden and no prices are set. Otherwise
        // the prices shown are for the next single level and for the one-key upgrade to full.
        Is_MaxLevel = cur_RoleAttr.Iitem.Level >= cur_RoleAttr.maxLevel;
        if (Is_MaxLevel)
        {
            objMaxLevel.SetActive(true);
            objUpgradeBtn.SetActive(false);
            objOneKeyUpgradeBtn.SetActive(false);
        }
        else
        {
            objMaxLevel.SetActive(false);
            objUpgradeBtn.SetActive(true);
            objOneKeyUpgradeBtn.SetActive(true);
            m_UpgradePrice.setPayCost(cur_RoleAttr.getUpgradePayConfigID(cur_RoleItem.Level), false);
            m_OneKeyUpgrdePrice.setPayCost(cur_RoleAttr.getPayConfigIDQuickUpgrade(), false);
        }
        // Current-level bonus texts fill the cur_ row, full-level bonus texts the Max_ row.
        cur_AdditionItem = AdditionManager.instance.GetAddition(cur_RoleAttr.getAdditionIDByLevel(cur_RoleItem.Level));
        cur_textScoreAdd.text = cur_AdditionItem.scoreAdd;
        cur_textCoinAdd.text = cur_AdditionItem.coinAdd;

        Max_AdditionItem = AdditionManager.instance.GetAddition(cur_RoleAttr.getFullLevelAddition());
        Max_textScoreAdd.text = Max_AdditionItem.scoreAdd;
        Max_textCoinAdd.text = Max_AdditionItem.coinAdd;

        // Counts become last zero-based indices, e.g. 3 blood lights indices 0..2. The current
        // counts light both the cur_ and Max_ rows as the static base.
        int numBlood = cur_RoleAttr.getBlood(false) - 1;
        int numStar = cur_AdditionItem.GetScoreAddCount() - 1;
        int numCoin = cur_AdditionItem.GetCoinAddCount() - 1;
        //非动态 显示设置
        ShowGameActive(cur_Bloods, numBlood);
        ShowGameActive(cur_Stars, numStar);
        ShowGameActive(cur_Coins, numCoin);

        ShowGameActive(Max_Bloods, numBlood);
        ShowGameActive(Max_Stars, numStar);
        ShowGameActive(Max_Coins, numCoin);
        //动态获得加成  直接获得加成后的对应加成
        AdditionItem ai = AdditionManager.instance.GetAddition(cur_RoleAttr.getAdditionID(true));
        //图标动态
        ShowImageAnim(cur_Bloods, cur_RoleAttr.getBlood(true) - 1, numBlood + 1);
        // The icons between the current count and a target count fade in. For the cur_ row the
        // target comes from the true-flag blood and addition lookups, for the Max_ row from the
        // full-level values. E.g. 2 current stars and 5 at max give ShowImageAnim(arr, 4, 2),
        // which animates indices 2..4.
        ShowImageAnim(cur_Stars, ai.GetScoreAddCount() - 1, numStar + 1);
        ShowImageAnim(cur_Coins, ai.GetCoinAddCount() - 1, numCoin + 1);
        ShowImageAnim(Max_Bloods, cur_RoleAttr.getFullLevelBlood() - 1, numBlood + 1);
        ShowImageAnim(Max_Stars, Max_AdditionItem.GetScoreAddCount() - 1, numStar + 1);
        ShowImageAnim(Max_Coins, Max_AdditionItem.GetCoinAddCount() - 1, numCoin + 1);

        //人物
        m_UIModelHelper.init(cur_RoleItem.itemId, false, false, true, -100);
    }

    /// <summary>
    /// Activates _startIndex.._showNum inclusive and never deactivates. A negative count shows
    /// nothing, and an index past the array end or a start beyond the end logs and returns.
    /// </summary>
    void ShowGameActive(ImageFadeInOut[] _arry, int _showNum, int _startIndex = 0)
    {
        if (_showNum < 0)
        {
            return;
        }
        int length = _arry.Length;
        if (length <= _showNum)
        {
            Debug.LogError("wrong");
            return;
        }
        if (_startIndex > _showNum)
        {
            Debug.LogError("wrong");
            return;
        }
        for (int i = _startIndex; i <= _showNum; i++)
        {
            _arry[i].gameObject.SetActive(true);
        }
    }

    //显示动画
    void ShowImageAnim(ImageFadeInOut[] _arry, int _endNum, int _startNum)
    {
        int length = _arry.Length;
        if (length < _endNum)
        {
            Debug.LogError("wrong");
            return;
        }
        // When the start exceeds the end, no icon is in range: fading is switched off for the
        // first _startNum icons and their active state is kept.
        if (_startNum > _endNum)
        {
            //说明是升级了 容错处理
            for (int i = 0; i < _startNum; i++)
            {
                _arry[i].enabled = false;
            }
        }
        else
        {
            // Icons inside [_startNum, _endNum] are activated with fading on. All others only lose
            // fading, so icons lit by ShowGameActive stay visible but static.
            for (int i = 0; i < length; i++)
            {
                if (i >= _startNum && i <= _endNum)
                {
                    _arry[i].gameObject.SetActive(true);
                    _arry[i].enabled = true;
                }
                else
                {
                    _arry[i].enabled = false;
                }
            }
        }
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.PushRoleUpgradeUI, true);
    }

    /// <summary>
    /// Both buttons log the click and pass the role to GameHelper.dealPay. The panel changes only
    /// when an ItemUpgradeEvent later arrives.
    /// </summary>
    public void OnClickUpgradeBtn()
    {
        //升级推送
        AldeniaManager.instance.logSender.SendPageLog(false, "推送角色升级界面", "升级按钮", "");
        GameHelper.dealPay(this.cur_RoleAttr, DealReason.Upgrade, PayPosCustom.Upgrade, null);
    }
    public void OnClickOneKeyUpgrade()
    {
        //一键满级推送
        AldeniaManager.instance.logSender.SendPageLog(false, "推送角色升级界面", "一键满级按钮", "");
        GameHelper.dealPay(this.cur_RoleAttr, DealReason.OnekeyToMaxLevel, PayPosCustom.Upgrade, null);
    }

    /// <summary>
    /// Registered in OnEnable and removed in OnDisable. Events for other items are ignored; for
    /// this role the data is reloaded before Refresh, then the model's upgrade effect plays.
    /// </summary>
    void OnItemUpgrade(object sender, GameEvent evt)
    {
        ItemUpgradeEvent itemUpgradeEvent = (ItemUpgradeEvent)evt;
        if (itemUpgradeEvent.itemId == this.cur_RoleItem.itemId)
        {
            this.RefreshRoleData();
            this.Refresh();
            this.m_UIModelHelper.PlayRoleUpgradeEffect();
        }
    }
    #endregion
}
