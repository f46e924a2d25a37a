/*
 * Shows the pause screen over a running game: time, score, collected coins, the current role's
 * model, and a one-key upgrade offer that previews full-level life, score bonus and coin bonus.
 * OnEnable refreshes time and score and wires the buttons and the role quick-upgrade event. Start
 * runs Init once to fill in the coins, the model and the previews. Continue resumes the game, and
 * exit loads character selection. The upgrade button buys the role first if it is not owned, then
 * pays for the quick upgrade. OnekeyUpgradeCallback shows the new values and resets player health.
 */
using UnityEngine.Events;

using UnityEngine.UI;
using UnityEngine;

public class GamePauseUI : IptvPanel
{
    public Button ContinueButton;

    public Button ExitButton;

    [HowinInspectorLabel("只有退出按钮时，退出按钮位置")]
    public Vector3 m_ExitButtonPos1;

    [HowinInspectorLabel("有退出和一键满级时，退出按钮位置")]
    public Vector3 m_ExitButtonPos2;

    public Text TimeText;

    public Text ScoreText;

    public Text CollectCoinCountText;



    public UIModelHelper uiModel;
    public Button OnekeyUpgradeButton;
    /// <summary>
    /// Stays -1 until Init copies the current role id.
    /// </summary>
    private int curRoleid = -1;

    public ShowPlayerLife life;
    public ShowPlayerLife scoreAdd;
    public ShowPlayerLife coinAdd;

    public GameObject OnekeyArea;
    public Text scoreAddText;
    public Text coinAddText;
    /// <summary>
    /// One highlight effect per pip; ShowPicEffect enables only the pips that a full-level upgrade
    /// would add.
    /// </summary>
    public ImageFadeInOut[] FullBlood;
    public ImageFadeInOut[] FullScoreAdd;
    public ImageFadeInOut[] FullCoinAdd;
    public override void OnEnable()
    {
        base.OnEnable();

        // Time and score are refreshed on every enable. The coin count, model and previews come
        // from Init, which Start runs only once per object.
        TimeText.text = BRAREDORInterface.instance.GetPlayerRunTime();
        ScoreText.text = BRAREDORInterface.instance.GetPlayerRunScoreWithAdd().ToString();

        // Paired with the removals in OnDisable so that each handler is attached only once while
        // the panel is enabled.
        ContinueButton.onClick.AddListener(OnContinueButtonClicked);
        ExitButton.onClick.AddListener(OnExitButtonClicked);
        OnekeyUpgradeButton.onClick.AddListener(OnOnekeyUpgradeButtonClick);
        RoleManager.instance.OnRoleQuikUpgradeEvent.AddListener(OnekeyUpgradeCallback);
        GMGSDKAssist.AndroidPlayVideo(7, 0);
    }

    public override void OnDisable()
    {
        base.OnDisable();

        ContinueButton.onClick.RemoveListener(OnContinueButtonClicked);
        ExitButton.onClick.RemoveListener(OnExitButtonClicked);
        OnekeyUpgradeButton.onClick.RemoveListener(OnOnekeyUpgradeButtonClick);
        RoleManager.instance.OnRoleQuikUpgradeEvent.RemoveListener(OnekeyUpgradeCallback);
    }

    void OnExitButtonClicked()
    {
        // Collection results are gathered before the game panels close and the character selection
        // scene loads.
        GameRunTargetUI.getCollectionOnGame();

        UIManager.instance.HidePanel(UIPanelNames.GameUI,true);
        UIManager.instance.HidePanel(UIPanelNames.GamePauseUI, true);

        LoadingUI.StartLoadScene(LoadingType.ChooseCharacterUI);
    }

    void OnContinueButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.GamePauseUI, true);
        BRAREDORInterface.instance.ResumeGame();
    }

    public void Start()
    {
        Init();
    }

    void Init()
    {

        curRoleid = RoleManager.instance.curRoleID;
        // The coin result is cast to int, which drops any fraction.
        CollectCoinCountText.text = ((int)AdditionManager.instance.CalcCoinResult(GameDataManager.getVali(G_DataType.GameCoinCount))).ToString();
        uiModel.init(curRoleid, false);

        ShowPicEffect(RoleManager.instance.getRoleAttrsByItemID(curRoleid));
        Refresh();
    }

    void OnClose()
    {
        OnContinueButtonClicked();
    }

    public void ShowPicEffect(RoleAttr ra)
    {
        AdditionItem at = AdditionManager.instance.GetAddition(ra.getAdditionID());
        AdditionItem at2 = AdditionManager.instance.GetAddition(ra.getFullLevelAddition());
        int current = ra.getBlood() - 1;
        int full = ra.getBlood(true) - 1;
        
        
        // These are zero-based pip indices. A role with 2 blood whose full level has 4 gives
        // current 1 and full 3, so FullBlood[2] and FullBlood[3] are enabled.
        current = ra.getBlood() - 1;
        full = ra.getFullLevelBlood() - 1;
        for (int i = 0; i < FullBlood.Length; i++)
        {
            FullBlood[i].enabled = false;
            if (current < i && i <= full)
            {
                FullBlood[i].enabled = true;
            }
        }

        // Coin and score pips follow the same rule, using the bonus counts of the current and
        // full-level additions; the loop bound skips indices past the array length.
        current = at.GetCoinAddCount() - 1;
        full = at2.GetCoinAddCount() - 1;
        for (int i = 0; i < FullCoinAdd.Length; i++)
        {
            FullCoinAdd[i].enabled = false;
            if ( i > current && i <= full)
            {
                FullCoinAdd[i].enabled = true;
            }
        }


        full = at2.GetScoreAddCount() - 1;
        current = at.GetScoreAddCount() - 1;
        for (int i = 0; i < FullScoreAdd.Length; i++)
        {
            FullScoreAdd[i].enabled = false;
            if (i > current && i <= full)
            {
                FullScoreAdd[i].enabled = true;
            }
        }
    }



    void Refresh()
    {
        RoleAttr ra = RoleManager.instance.getRoleAttrsByItemID(curRoleid);
        // Refresh previews the full-level values, while OnekeyUpgradeCallback later shows the
        // role's actual values.
        AdditionItem at = AdditionManager.instance.GetAddition(ra.getFullLevelAddition());
        life.setLifeNum(ra.getFullLevelBlood());
        scoreAdd.setLifeNum(at.GetScoreAddCount());
        coinAdd.setLifeNum(at.GetCoinAddCount());
        scoreAddText.text = at.scoreAdd ?? "";
        coinAddText.text = at.coinAdd ?? "";

        // The upgrade area is hidden when pushes are blocked for the operator or the role is
        // already at max level, and the exit button moves to the matching position.
        OnekeyArea.SetActive(DataController.instance.isBlockPushOnOperator() == false &&  !ra.isMaxLevel());
        // activeInHierarchy is also false while a parent is inactive, and in that case the
        // single-button position is chosen.
        if (OnekeyArea.activeInHierarchy)
        {
            ExitButton.transform.localPosition = m_ExitButtonPos2;
        }
        else
        {
            ExitButton.transform.localPosition = m_ExitButtonPos1;
        }

        OnekeyUpgradeButton.GetComponent<PayCostTip>().setPayCost(ra.getPayConfigIDQuickUpgrade());

    }

    /// <summary>
    /// 一键升级确认
    /// </summary>
    void OnekeyUpgradeCallback()
    {
        // Runs when RoleManager raises its quick-upgrade event, and reads the role again so that
        // the upgraded blood and bonuses are shown.
        RoleAttr ra = RoleManager.instance.getRoleAttrsByItemID(curRoleid);
        AdditionItem at = AdditionManager.instance.GetAddition(ra.getAdditionID());
        life.setLifeNum(ra.getBlood());
        scoreAdd.setLifeNum(at.GetScoreAddCount());
        coinAdd.setLifeNum(at.GetCoinAddCount());
        scoreAddText.text = at.scoreAdd ?? "";
        coinAddText.text = at.coinAdd ?? "";

        OnekeyArea.SetActive(DataController.instance.isBlockPushOnOperator() == false && !ra.isMaxLevel());
        if (OnekeyArea.activeInHierarchy)
        {
            ExitButton.transform.localPosition = m_ExitButtonPos2;
        }
        else
        {
            ExitButton.transform.localPosition = m_ExitButtonPos1;
        }

        OnekeyUpgradeButton.GetComponent<PayCostTip>().setPayCost(ra.getPayConfigIDQuickUpgrade());

        // The player health in the running game is reset to the new blood value.
        BRAREDORInterface.instance.mInf.ResetPlayerHealty(ra.getBlood());
        ShowPicEffect(ra);
    }

    void OnOnekeyUpgradeButtonClick()
    {
        Item itemData = ItemManager.instance.GetItem(curRoleid);
        // The page log is sent before any ownership check, so every press is logged.
        AldeniaManager.instance.logSender.SendPageLog(false,"暂停界面", "一键满级按钮", itemData.name);

        RoleAttr ra = RoleManager.instance.getRoleAttrsByItemID(curRoleid);
        // A role that is not owned must be bought first. Outside its trial time the dialog quotes
        // the unlock price; inside it, the discount dialog is used.
        if (ra.isGet() == false)
        {
            if (ra.isInTryTime() == false)
            {
                ValbeVo.FF.FFGameHelper.ShowNeedBuyRoleDialogPanel(UIManager.instance, string.Format("尚未购买{0:%s},是否花费{1:%s}立即购买？", ra.Iitem.name, DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock()))), (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        GameHelper.dealPay(ra, DealReason.Normal, PayPosCustom.RoleFull, () =>
                        {
                            // The callback given to dealPay calls this method again, which reaches
                            // the quick upgrade payment if the role is now owned.
                            OnOnekeyUpgradeButtonClick();
                        });
                    }
                }, ra.getPayConfigIDUnlock());
                return;
            }
            else
            {
                showDiscountUnlockDialog(ra);
                return;
            }
        }
        // No callback is passed here; the panel updates in OnekeyUpgradeCallback when RoleManager
        // raises OnRoleQuikUpgradeEvent.
        GameHelper.dealPay(RoleManager.instance.getRoleAttrsByItemID(curRoleid), DealReason.Quik, PayPosCustom.RoleFull);
    }

    void showDiscountUnlockDialog(RoleAttr ra)
    {
        // Uses the RoleBuy pay position, not RoleFull, and re-enters the upgrade flow through the
        // same kind of callback.
        GameHelper.ShowDialogPanel(UIManager.instance, string.Format("{0:%s}即可永久获得{1:%s},是否立即购买？", DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(ra.getPayConfigIDUnlock())), ra.Iitem.name), (isConfirm) =>
        {
            if (isConfirm)
            {
                GameHelper.dealPay(ra, DealReason.Normal, PayPosCustom.RoleBuy, () =>
                {
                    OnOnekeyUpgradeButtonClick();
                });
            }
        }, true);
    }
}
