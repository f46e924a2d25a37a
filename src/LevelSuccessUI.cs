/*
 * Shows the result panel after a level and offers one role, pet, rider or weapon for sale or full
 * upgrade. The static Show stores the result number and then calls two methods in a fixed order.
 * RefreshPage settles the level and fills in the picture, stars, score, drop rewards and button
 * layout. RefreshPreviewWindow then chooses the item to preview, from the level's push, from
 * PushManager or at random. The chosen item is kept in m_itemID and m_ShowType, which the buy and
 * upgrade handlers read; their payment callbacks call RefreshPreviewWindow again. Listeners are
 * attached in OnEnable and detached in OnDisable, and Update mutes or unmutes the preview's audio
 * depending on which panel is on top.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using ValbeVo;

public class LevelSuccessUI : IptvPanel
{
    /// <summary>
    /// Assigned in Awake and read by the static Show and openChooseLevel, so a panel instance must
    /// have woken before Show is called; the last instance to wake replaces any earlier one.
    /// </summary>
    public static LevelSuccessUI instance;

    public Button RestartButton;
    public Button CloseButton;
    public Button NextLevelButton;
    public Button ActivetyButton;
    public Button BuyButton;    
    /// <summary>
    /// The Button fields carry the click listeners and the PayCostTip components, while these
    /// GameObjects are what gets shown or hidden for the buy and full-upgrade offers.
    /// </summary>
    public GameObject objBuyButton;
    public Button OnFullUpgradeButton;
    public GameObject objFullUpgradeButton;

    /// <summary>
    /// Slot 0 always shows the drop score; slots 1 to 3 show up to three reward items from the
    /// game-over message.
    /// </summary>
    public ShowItemCount[] DropItemsObject;
    /// <summary>
    /// Set by ShowPreview each time an item is previewed; read every frame by
    /// RefreshPreviewWindowAudio and checked by OnDestroy before the preview is destroyed.
    /// </summary>
    private SkillPreviewControl skillPreviewControl;


    public ShowNumberWithPicComponent showNumber;
    public Image img_successOrFailed;
    [HowinInspectorLabel("过关图片名")]
    public string successSpriteName;
    [HowinInspectorLabel("失败图片名")]
    public string failedSpriteName;

    /// <summary>
    /// On success the first starNum entries are shown and the rest hidden; on failure every failed
    /// star is shown and every success star hidden. OnDisable also turns off each success star's
    /// "FX" child.
    /// </summary>
    public Transform[] successLevelStars;
    public Transform[] failedLevelStars;

    /// <summary>
    /// Stored by Show and passed both to getResultStarNum and to gameOverAndGetReward.
    /// </summary>
    private int ResultNum;
    /// <summary>
    /// Any value above zero counts as a success everywhere in this class.
    /// </summary>
    private int starNum;

    private PushResult push;
    private ModelLevelMessage _levelMessage;

    public GameObject obj_dropItems;
    public Text t_failedDes;

    public float StarAniDuration = 0.8F;
    public float StartAniDelay = 0.8F;

    private int m_itemID;
    private SkillShowType m_ShowType;

    public Text titleName;
    /// <summary>
    /// If a template contains 'x', the text before the first 'x' and after the last 'x' wraps the
    /// item name, e.g. "axbxc" with name N gives "aNc", and the middle part is dropped. Without an
    /// 'x' the template is shown unchanged.
    /// </summary>
    public string pushRoleString;
    public string pushPetString;
    public string pushRiderString;
    public string pushWeaponString;
    /// <summary>
    /// ActivetyButtonPos, RestartButtonPos and MiddleButtonPos are local positions that
    /// CheckActivityBtn assigns to the buttons' parent transforms.
    /// </summary>
    public Vector3[] StartAniFromPos;
    public Vector3 ActivetyButtonPos;
    public Vector3 RestartButtonPos;
    public Vector3 MiddleButtonPos;


    public void Awake()
    {
        instance = this;
        ShowCommentView();
    }

    public void ShowCommentView()
    {
        // The server parameter defaults to "0". When it equals "0" nothing happens; any other
        // value is passed to ShowCommentView.
        string CommentaryText = ServerData.GetStringParam("commentCount", "0");
        if (CommentaryText.CompareTo("0") == 0)
        {
            return;
        }

        IOSSDKManager.instance.ShowCommentView(CommentaryText);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Each AddListener here has a matching RemoveListener in OnDisable, so disabling and
        // re-enabling the panel does not stack duplicate handlers.
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
        NextLevelButton.onClick.AddListener(OnNextLevelButtonClicked);
        RestartButton.onClick.AddListener(OnRestartButtonClicked);
        ActivetyButton.onClick.AddListener(OnActivetyButtonClicked);
        OnFullUpgradeButton.onClick.AddListener(OnClickOneKeyUpgrade);
        BuyButton.onClick.AddListener(OnClickBuyItem);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemCountChange);

        // Runs on every enable, after the listeners are attached.
        ForcePlayVideo();
    }

    void OnItemCountChange(object sender, GameEvent evt)
    {
        // The cast throws InvalidCastException if an event sent under this name is not an
        // ItemCountChangeEvent.
        ItemCountChangeEvent countChangeEvent = (ItemCountChangeEvent)evt;
        // Both checks run on every count change. A change to item 1105 grants one Role6 if none is
        // held, and a change to Hammer grants one 1105 if none is held. Each grant is made only
        // when the count is zero or less.
        if (countChangeEvent.itemId == 1105)
        {
            if (ItemManager.instance.GetItem(ItemIDCustom.Role6).Count <= 0)
            {
                ItemManager.instance.AddItem(ItemIDCustom.Role6, 1);
            }
        }
        if (countChangeEvent.itemId == (int)ItemID.Hammer)
        {
            if (ItemManager.instance.GetItem(1105).Count <= 0)
            {
                ItemManager.instance.AddItem(1105, 1);
            }
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
        NextLevelButton.onClick.RemoveListener(OnNextLevelButtonClicked);
        RestartButton.onClick.RemoveListener(OnRestartButtonClicked);
        ActivetyButton.onClick.RemoveListener(OnActivetyButtonClicked);
        OnFullUpgradeButton.onClick.RemoveListener(OnClickOneKeyUpgrade);
        BuyButton.onClick.RemoveListener(OnClickBuyItem);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemCountChange);

        // Find returns null when a star has no "FX" child, and the empty catch swallows the
        // resulting exception, so stars without that child are skipped.
        for (int i = 0; i < successLevelStars.Length; i++)
        {
            try{
                successLevelStars[i].Find("FX").gameObject.SetActive(false);
            }catch{}
        }
    }

    public override void Cancel()
    {
        // Cancel leaves the panel the same way the close button does, through
        // OnCloseButtonClicked.
        base.Cancel();
        OnClose();
    }

    public void OnDestroy()
    {
        // The preview is destroyed through the manager only if ShowPreview ran at least once on
        // this instance.
        if (skillPreviewControl != null)
        {
            SkillPreviewManager.instance.DestroySkillPreview();
        }
    }

    public static void Show( int ResultNum )
    {
        // RefreshPage must run before RefreshPreviewWindow, because the preview logic reads
        // _levelMessage and starNum, which RefreshPage sets.
        UIManager.instance.ShowPanel(UIPanelNames.LevelSuccessUI, 0);
        instance.ResultNum = ResultNum;
        instance.RefreshPage();
        instance.RefreshPreviewWindow();
    }

    private void RefreshPage()
    {
        // Called before the level is settled by gameOverAndGetReward below.
        GameRunTargetUI.getCollectionOnGame();

        _levelMessage = ModelLevelManager.instance.getModelLevelMessage();

        // The star count decides success, and starNum > 0 is passed as the success flag. The
        // returned message supplies starNumber and rewardItems for the success branch.
        starNum = _levelMessage.getResultStarNum(ResultNum);
        GameOverMessage message = ModelLevelManager.instance.gameOverAndGetReward(ResultNum, true, starNum > 0);

        if (starNum > 0)
        {
            ImageUtil.SetSprite(img_successOrFailed, successSpriteName);
            NextLevelButton.gameObject.SetActive(true);
            RestartButton.gameObject.SetActive(false);
            // On level 30 the next-level button is hidden even after a success, which leaves
            // neither the next nor the restart button visible.
            if (GameDataManager.getVali(G_DataType.CurLevelID, false) == 30)
            {
                NextLevelButton.gameObject.SetActive(false);
            }

            // Saves the starNumber reported by the game-over message, not the local starNum.
            GameDataManager.setVal(G_DataType.SkillUnlockStarCount, message.starNumber);
            AldeniaManager.instance.logSender.sendPlayLog(true);

            obj_dropItems.SetActive(true);
            setDropItem(message.rewardItems);
            t_failedDes.gameObject.SetActive(false);

            // The flag is only ever set to true here, so once the first level has been cleared it
            // stays set.
            if (GameDataManager.getVali(G_DataType.CurLevelID, false) == 1)
            {
                //触发满足条件则不再更改
                if (!PromotionManager.instance.Is_ShowPromotion)
                {
                    PromotionManager.instance.Is_ShowPromotion = true;
                }
            }
        }
        else
        {
            ImageUtil.SetSprite(img_successOrFailed, failedSpriteName);
            NextLevelButton.gameObject.SetActive(false);
            RestartButton.gameObject.SetActive(true);
            AldeniaManager.instance.logSender.sendPlayLog(false);

            obj_dropItems.SetActive(false);
            t_failedDes.gameObject.SetActive(true);
        }

        // Stars, score and the activity button are refreshed for both outcomes.
        setStar(starNum);

        ShowScore();

        CheckActivityBtn();
    }

    /// <summary>
    /// 刷新预览界面
    /// </summary>
    private void RefreshPreviewWindow()
    {
        // When pushes are blocked, a random item is shown without creating a PushResult.
        if (!DataController.instance.isBlockPushOnOperator())
        {
            push = new PushResult();
            // The level's own push id is used only if it is neither 0 nor -1 and the player holds
            // none of it. Its category is then found by range, checking pet, rider, weapon and
            // role in that order, and the server control must allow the id. If no range matches,
            // pushType keeps the value that new PushResult() gave it.
            if (_levelMessage.levelFinishPushId != 0 && _levelMessage.levelFinishPushId != -1 && ItemManager.instance.GetItem(_levelMessage.levelFinishPushId).Count <= 0)
            {
                push.itemId = _levelMessage.levelFinishPushId;
                // With a PetCount of 5, for instance, ids from Pet to Pet + 4 qualify as pets.
                if (push.itemId >= (int)ItemIDCustom.Pet && push.itemId < (int)ItemIDCustom.Pet + PetManager.instance.PetCount && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.宠物, push.itemId))
                {
                    push.pushType = PushGiftType.Pet;
                }
                else if (push.itemId >= (int)ItemIDCustom.Rider && push.itemId < (int)ItemIDCustom.Rider + RiderManager.instance.RiderCount && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.坐骑, push.itemId))
                {
                    push.pushType = PushGiftType.Rider;
                }
                else if (push.itemId >= (int)ItemIDCustom.Weapon && push.itemId < (int)ItemIDCustom.Weapon + WeaponManager.instance.WeaponCount  && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.武器,push.itemId))
                {
                    push.pushType = PushGiftType.Weapon;
                }
                else if (push.itemId >= (int)ItemIDCustom.Role && push.itemId < (int)ItemIDCustom.Role + RoleManager.instance.getRoleCount() && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.角色, push.itemId))
                {
                    push.pushType = PushGiftType.Role;
                }
            }
            else
            {
                // Without a usable level push id, PushManager chooses one for the current level id
                // and the success flag at the LEVELSUCCESSUI position.
                push = PushManager.getPushItem(GameDataManager.getVali(G_DataType.CurLevelID, false), starNum > 0, false)
                                                      .getPushResult(PushPos.LEVELSUCCESSUI);
            }

            // A result that has no gift type but asks for a one-key upgrade is discarded, and a
            // random item is shown instead.
            if (push.pushType == PushGiftType.NULL && push.isPushOneKeyUpgrade)
            {
                push = null;
                RandomShowItem();
            }
            else
            {
                SkillShowType skillType = SkillShowType.NONE;
                if (push != null)
                {
                    IPayData pay = null;
                    // Any pushType not listed here leaves pay null, which falls through to
                    // RandomShowItem.
                    switch (push.pushType)
                    {
                        case PushGiftType.Role:
                            skillType = SkillShowType.ROLE;
                            pay = RoleManager.instance.getRoleAttr(push.itemId);
                            break;
                        case PushGiftType.Pet:
                            skillType = SkillShowType.PET;
                            pay = PetManager.instance.GetPetAttribute(push.itemId).m_Config;
                            break;
                        case PushGiftType.Rider:
                            skillType = SkillShowType.RIDER;
                            pay = RiderManager.instance.getRider(push.itemId);
                            break;
                        case PushGiftType.Weapon:
                            skillType = SkillShowType.WEAPON;
                            pay = WeaponManager.instance.getWeapon(push.itemId);
                            break;
                    }

                    if (pay != null)
                    {
                        // The preview uses the item id from the pay data's Iitem, not push.itemId.
                        RefreshUI(pay.Iitem.itemId, skillType);
                    }
                    else
                    {
                        RandomShowItem();
                    }
                }
                else
                {
                    RandomShowItem();
                }
            }
        }
        else
        {
            RandomShowItem();
        }
    }

    private void RandomShowItem()
    {
        // Random.Range with int bounds excludes the upper bound, so this gives 1 to 4. The loop
        // then wraps with randomNum % 4 + 1, so a start of 3 tries 3, 4, 1 and 2, stopping at the
        // first id that is not -1.
        int randomNum = UnityEngine.Random.Range(1, 5);   //1 角色 2 宠物 3 坐骑 4 武器
        SkillShowType showType = SkillShowType.NONE;
        int randomId = -1;
        int idCount = 0;
        // Each category is tried in turn, starting from the random one, until a showable ID is
        // found.
        for (int t = 0; t < 4 && randomId == -1; t++, randomNum = randomNum % 4 + 1)
        switch (randomNum)
        {
            case 1:     //角色
                idCount = RoleManager.instance.getRoleCount();
                // Each category yields -1 when the server control hides all of its IDs. Roles
                // draw from offset 1, so with idCount 4 this gives 101 to 103, while the other
                // categories start at offset 0.
                randomId = PushShowUI.PickShowableId((int)ItemIDCustom.Role, 1, idCount, ServerSpecialControlType.角色);
                showType = SkillShowType.ROLE;
                break;
            case 2:     //宠物
                idCount = PetManager.instance.PetCount;
                randomId = PushShowUI.PickShowableId((int)ItemIDCustom.Pet, 0, idCount, ServerSpecialControlType.宠物);
                showType = SkillShowType.PET;
                break;
            case 3:    //坐骑
                idCount = RiderManager.instance.getRiderCount();
                randomId = PushShowUI.PickShowableId((int)ItemIDCustom.Rider, 0, idCount, ServerSpecialControlType.坐骑);
                showType = SkillShowType.RIDER;
                break;
            case 4:    //武器
                 idCount = WeaponManager.instance.getWeaponCount();
                randomId = PushShowUI.PickShowableId((int)ItemIDCustom.Weapon, 0, idCount, ServerSpecialControlType.武器);
                showType = SkillShowType.WEAPON;
                break;
        }
        // Logs the chosen id, -1 included, through the error log channel.
        Debug.LogError("random id =" + randomId);
        // If every category is hidden by the server control, no item is shown and the buy and
        // upgrade buttons are hidden.
        if (randomId == -1)
        {
            // Storing -1 and NONE makes OnClickBuyItem and OnClickOneKeyUpgrade do nothing until
            // another item is chosen.
            m_itemID = randomId;
            m_ShowType = SkillShowType.NONE;
            objBuyButton.SetActive(false);
            objFullUpgradeButton.SetActive(false);
            return;
        }
        RefreshUI(randomId, showType);
    }

    /// <summary>
    /// Stores the id and type that the buy and upgrade handlers read, creates the 3D preview and
    /// then fills in the title, text and offer buttons. NONE creates the preview only.
    /// </summary>
    private void RefreshUI(int id, SkillShowType type)
    {
        m_itemID = id;
        m_ShowType = type;
        ShowPreview(id);
        switch (type)
        {
            case SkillShowType.NONE:

                break;
            case SkillShowType.RIDER:
                ShowRiderSkill();
                break;
            case SkillShowType.PET:
                ShowPetSkill();
                break;
            case SkillShowType.WEAPON:
                ShowWeaponSkill();
                break;
            case SkillShowType.ROLE:
                ShowRole();
                break;
        }

    }
    private void ShowPreview(int id)
    {
        skillPreviewControl = SkillPreviewManager.instance.ShowSkillPreview(id);
    }

    /// <summary>
    /// t_failedDes receives the push text, but RefreshPage shows that text only after a failure. An
    /// owned role offers the quick-upgrade price, hidden at max level, while a role not yet owned
    /// offers the unlock price.
    /// </summary>
    private void ShowRole()
    {
        RoleAttr role = RoleManager.instance.getRoleAttr(m_itemID);
        titleName.text = role.Iitem.name;
        if (pushRoleString.Contains("x"))
        {
            string[] strArr = pushRoleString.Split('x');
            t_failedDes.text = strArr[0] + role.Iitem.name + strArr[strArr.Length - 1];
        }
        else
        {
            t_failedDes.text = pushRoleString;
        }
        if (role.isGet())
        {
            // The charge id is set before setPayCost, on the same PayCostTip component.
            OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.LevelSuccessUIRole;
            OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(role.getPayConfigIDQuickUpgrade(), false);
            objFullUpgradeButton.SetActive(!role.isMaxLevel());
            objBuyButton.SetActive(false);
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(role.getPayConfigIDUnlock(), false);
            objBuyButton.SetActive(true);
            objFullUpgradeButton.SetActive(false);

        }
    }

    //显示坐骑技能
    private void ShowRiderSkill()
    {
        Rider rider = RiderManager.instance.getRider(m_itemID);
        SkillV2 skill = rider.getSkill();
        titleName.text = rider.Iitem.name;
        if (pushRiderString.Contains("x"))
        {
            string[] strArr = pushRiderString.Split('x');
            t_failedDes.text = strArr[0] + rider.Iitem.name + strArr[strArr.Length - 1];
        }
        else
        {
            t_failedDes.text = pushRiderString;
        }
        if (rider.isGet())
        {
            OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.LevelSuccessUIRider;
            OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(rider.getPayConfigIDQuickUpgrade(), false);
            // A rider not yet at isMaxExp gets the upgrade offer; one that is already at max shows
            // no offer at all.
            objFullUpgradeButton.SetActive(!rider.isMaxExp);
            objBuyButton.gameObject.SetActive(false);
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(rider.getPayConfigIDUnlock(), false);
            objBuyButton.gameObject.SetActive(true);
            objFullUpgradeButton.SetActive(false);
        }
    }

    //显示宠物技能
    private void ShowPetSkill()
    {
        PetConfig petConfig = PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config;
        SkillV2 skill = petConfig.getSkill();
        titleName.text = petConfig.Iitem.name;
        if (pushPetString.Contains("x"))
        {
            string[] strArr = pushPetString.Split('x');
            t_failedDes.text = strArr[0] + petConfig.Iitem.name + strArr[strArr.Length - 1];
        }
        else
        {
            t_failedDes.text = pushPetString;
        }
        if (petConfig.isGet())
        {
            // An owned pet whose egg has not hatched gets neither offer; only a hatched pet can be
            // upgraded.
            if (petConfig.getPetEggState() == EggState.Hatched)
            {
                OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.LevelSuccessUIPet;
                OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(petConfig.getPayConfigIDQuickUpgrade(), false);
                objFullUpgradeButton.SetActive(!petConfig.isMaxExp);
                objBuyButton.gameObject.SetActive(false);
            }
            else
            {
                objFullUpgradeButton.SetActive(false);
                objBuyButton.gameObject.SetActive(false);
            }
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(petConfig.getPayConfigIDUnlock(), false);
            objBuyButton.gameObject.SetActive(true);
            objFullUpgradeButton.SetActive(false);
        }
    }


    //显示武器
    private void ShowWeaponSkill()
    {
        Weapon weapon = WeaponManager.instance.getWeapon(m_itemID);
        titleName.text = weapon.Iitem.name;
        if (pushWeaponString.Contains("x"))
        {
            string[] strArr = pushWeaponString.Split('x');
            t_failedDes.text = strArr[0] + weapon.Iitem.name + strArr[strArr.Length - 1];
        }
        else
        {
            t_failedDes.text = pushWeaponString;
        }
        // A weapon follows the same rule: if owned, upgrade until isMaxExp; if not owned, unlock.
        if (weapon.isGet())
        {
            OnFullUpgradeButton.GetComponent<PayCostTip>().chargeid = ChargeIDCustom.LevelSuccessUIWeapon;
            OnFullUpgradeButton.GetComponent<PayCostTip>().setPayCost(weapon.getPayConfigIDQuickUpgrade(), false);
            objFullUpgradeButton.SetActive(!weapon.isMaxExp);
            objBuyButton.gameObject.SetActive(false);
        }
        else
        {
            BuyButton.GetComponent<PayCostTip>().setPayCost(weapon.getPayConfigIDUnlock(), false);
            objBuyButton.gameObject.SetActive(true);
            objFullUpgradeButton.SetActive(false);
        }
    }

    public void ResetClosePos()
    {
    }

    private void setDropItem(List<Item> items)
    {
        // The loop bound is Math.Min(count + 1, 4). Five rewards fill slots 1 to 3 with items 0 to
        // 2, two rewards fill slots 1 and 2, and an empty list fills only slot 0. Slots that are
        // not reached keep whatever they showed before.
        DropItemsObject[0].ShowItem((int)ItemID.TargetScore, 0, GameDataManager.getVali(G_DataType.DropScore, false), "", false);
        for (int i = 1; i < Mathf.Min(items.Count + 1, 4); i++)
        {
            DropItemsObject[i].ShowItem(items[i - 1].itemId, 0, items[i - 1].Count,"",false);
        }
    }

    private void ShowScore()
    {
        float score =  DynamicData.RunScore;

        // The float score is truncated toward zero, so 1234.9 is shown as 1234.
        showNumber.ShowNum((int)score);
        return;
    }


    /// <summary>
    /// A StarNum larger than the array simply shows every success star.
    /// </summary>
    private void setStar(int StarNum)
    {
        int SuccessAmount = successLevelStars.Length;
        int FailedAmount = failedLevelStars.Length;
        if(StarNum > 0)
        {
            for (int i = 0; i < FailedAmount; i++)
            {
                failedLevelStars[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < SuccessAmount; i++)
            {
                if (i < StarNum)
                {
                    successLevelStars[i].gameObject.SetActive(true);
                }
                else
                {
                    successLevelStars[i].gameObject.SetActive(false);
                }
            }
        }
        else {
            for (int i = 0; i < SuccessAmount; i++)
            {
                successLevelStars[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < FailedAmount; i++)
            {
                failedLevelStars[i].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Each navigation helper hides the game panel and this panel, then starts a scene load through
    /// LoadingUI.
    /// </summary>
    private void OpenChooseLevel()
    {
        UIManager.instance.HidePanel(UIPanelNames.GameUI, true);
        UIManager.instance.HidePanel(UIPanelNames.LevelSuccessUI, true);
        LoadingUI.StartLoadScene(LoadingType.SelectLevelUI, "");
    }

    private void OpenChooseCharacter()
    {
        UIManager.instance.HidePanel(UIPanelNames.GameUI, true);
        UIManager.instance.HidePanel(UIPanelNames.LevelSuccessUI, true);
        LoadingUI.StartLoadScene(LoadingType.ChooseCharacterUI, "");
    }

    private void OpenMainUI()
    {
        UIManager.instance.HidePanel(UIPanelNames.GameUI, true);
        UIManager.instance.HidePanel(UIPanelNames.LevelSuccessUI, true);
        LoadingUI.StartLoadScene(LoadingType.CustomUI, "MainUI");
    }

    /// <summary>
    /// Unlike OpenChooseLevel, this sets LevelChooseUI.isPush first whenever DataController reports
    /// a random package on returning to the map.
    /// </summary>
    static void openChooseLevel()
    {
        if (DataController.instance.isRandomPackageOnReturnMap())
        {
            LevelChooseUI.isPush = true;
        }
        UIManager.instance.HidePanel(UIPanelNames.GameUI, true);
        UIManager.instance.HidePanel(UIPanelNames.LevelSuccessUI, true);
        LoadingUI.StartLoadScene(LoadingType.SelectLevelUI, "");
    }

    /// <summary>
    /// 点击立即购买主题使用按钮
    /// </summary>
    public void OnClickBuyItem()
    {
        switch (m_ShowType)
        {
            case SkillShowType.NONE:

                break;
            case SkillShowType.RIDER:
                AldeniaManager.instance.logSender.SendPageLog(false, "结算推送界面", "购买按钮", m_itemID.ToString());
                Rider rider = RiderManager.instance.getRider(m_itemID);
                // The callback refreshes the preview, so after an unlock the same item switches
                // from the buy offer to the upgrade offer or a new item is chosen.
                GameHelper.dealPay(RiderManager.instance.getRider(m_itemID), DealReason.Unlock, PayPosCustom.LevelSuccess
                    , () =>
                    {
                        RefreshPreviewWindow();
                    }
                );
                break;
            case SkillShowType.PET:
                AldeniaManager.instance.logSender.SendPageLog(false, "结算推送界面", "购买按钮", m_itemID.ToString());
                PetConfig petConfig = PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config;
                GameHelper.dealPay(PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config, DealReason.Unlock, PayPosCustom.LevelSuccess
                   , () =>
                   {
                       RefreshPreviewWindow();
                   }
               );
                break;
            case SkillShowType.WEAPON:
                AldeniaManager.instance.logSender.SendPageLog(false, "结算推送界面", "购买按钮", m_itemID.ToString());

                Weapon weapon = WeaponManager.instance.getWeapon(m_itemID);
                GameHelper.dealPay(weapon, DealReason.Unlock, PayPosCustom.LevelSuccess
                    , () =>
                    {
                        RefreshPreviewWindow();
                    }
                );
                break;
            case SkillShowType.ROLE:
                AldeniaManager.instance.logSender.SendPageLog(false, "结算推送界面", "购买按钮", m_itemID.ToString());
                RoleAttr roleAttr = RoleManager.instance.getRoleAttr(m_itemID);
                GameHelper.dealPay(roleAttr, DealReason.Unlock, PayPosCustom.LevelSuccess
                    , () =>
                    {
                        RefreshPreviewWindow();
                    }
                );
                break;
        }
    }
    /// <summary>
    /// 一键满级
    /// </summary>
    public void OnClickOneKeyUpgrade()
    {

        switch (m_ShowType)
        {
            case SkillShowType.NONE:

                break;
            case SkillShowType.RIDER:
                AldeniaManager.instance.logSender.SendPageLog(false, "结算推送界面", "一键满级按钮", m_itemID.ToString());
                Rider rider = RiderManager.instance.getRider(m_itemID);
                GameHelper.dealPay(RiderManager.instance.getRider(m_itemID), DealReason.MaxLevel, PayPosCustom.LevelSuccess
                    , () =>
                    {
                        // A tip is shown first, then the preview is refreshed so that an item now
                        // at max level loses its upgrade button.
                        UIManager.instance.showAlertTip("升级成功！");
                        RefreshPreviewWindow();
                    }
                );
                break;
            case SkillShowType.PET:
                AldeniaManager.instance.logSender.SendPageLog(false, "结算推送界面", "一键满级按钮", m_itemID.ToString());
                PetConfig petConfig = PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config;
                GameHelper.dealPay(PetManager.instance.getPetAttributeByItemID(m_itemID).m_Config, DealReason.MaxLevel, PayPosCustom.LevelSuccess
                   , () =>
                   {
                       UIManager.instance.showAlertTip("升级成功！");
                       RefreshPreviewWindow();
                   }
               );
                break;
            case SkillShowType.WEAPON:
                AldeniaManager.instance.logSender.SendPageLog(false, "结算推送界面", "一键满级按钮", m_itemID.ToString());
                Weapon weapon = WeaponManager.instance.getWeapon(m_itemID);
                GameHelper.dealPay(weapon, DealReason.MaxLevel, PayPosCustom.LevelSuccess
                    , () =>
                    {
                        UIManager.instance.showAlertTip("升级成功！");
                        RefreshPreviewWindow();
                    }
                );
                break;
            case SkillShowType.ROLE:
                AldeniaManager.instance.logSender.SendPageLog(false, "结算推送界面", "一键满级按钮", m_itemID.ToString());
                RoleAttr roleAttr = RoleManager.instance.getRoleAttr(m_itemID);
                GameHelper.dealPay(roleAttr, DealReason.MaxLevel, PayPosCustom.LevelSuccess
                    , () =>
                    {
                        UIManager.instance.showAlertTip("升级成功！");
                        RefreshPreviewWindow();
                    }
                );
                break;
        }

    }

    private void OnClose()
    {
        OnCloseButtonClicked();
    }

    public void OnNextLevelButtonClicked()
    {
        // Next level and restart use the same routing: character selection when the flag is set,
        // otherwise level selection with the push flag.
        if (DataController.instance.isChangeContinueOnLevelEnd())
        {
            OpenChooseCharacter();
            return;
        }

        openChooseLevel();

    }

    public void OnCloseButtonClicked()
    {
        // Returns 0 for character selection, 1 for level selection and 2 for the main UI; any
        // other value leaves the panel open.
        int type = DataController.instance.isChangeBackOnLevelEnd();
        if (type == 0)
        {
            OpenChooseCharacter();
        }
        if (type == 1)
        {
            OpenChooseLevel();
        }
        if (type == 2)
        {
            OpenMainUI();
        }
    }

    public void OnActivetyButtonClicked()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "关卡结算界面", "优惠活动按钮", "");
        if (PackageManager.instance != null)
        {
            int index = PackageManager.instance.RandomPush();
            // A negative index stops here, unless it equals AssignItem.MechaBear, which is handled
            // separately below.
            if (index < 0 && index != (int)AssignItem.MechaBear)
            {
                return;
            }

            if (index == (int)AssignItem.MechaBear)
            {
                PushMechaBear.Show(RefreshPreviewWindow);
            }
            else
            {
                // The package panel is anchored at the activity button's viewport position. When
                // the purchase reports true, the preview and the activity button are refreshed.
                PackagePushUI.showPackagePushUI(index, UIHelpGetCanvas.GetCanvas().worldCamera.WorldToViewportPoint(ActivetyButton.transform.position), PayPosCustom.LevelSuccessActivity, true,
                (bool result) =>
                {
                    if (result)
                    {
                        RefreshPreviewWindow();
                        CheckActivityBtn();
                    }
                }, true);

            }
        }
    }

    /// <summary>
    /// This overload takes the purchase result as a bool and is the callback handed to
    /// PushMechaBear.Show; a false result changes nothing.
    /// </summary>
    public void RefreshPreviewWindow(bool isBuy)
    {
        if (isBuy)
        {
            RefreshPreviewWindow();
            CheckActivityBtn();
        }
    }

    public void Update()
    {
        RefreshPreviewWindowAudio();
    }

    /// <summary>
    /// 控制预览界面的音效
    /// </summary>
    private void RefreshPreviewWindowAudio()
    {
        // Audio is enabled only while UIManager reports this panel's object as the top panel, so
        // opening another panel over it mutes the preview. GetComponentsInChildren runs every
        // frame, so bullet and monster sources that appear later are included; inactive children
        // are not returned by that call.
        if (skillPreviewControl._skillPreviewAudio != null)
        {
            if (UIManager.instance.GetTopPanel() == this.gameObject)
            {
                skillPreviewControl._skillPreviewAudio.enabled = true;
            }
            else
            {
                skillPreviewControl._skillPreviewAudio.enabled = false;
            }
        }
        if (skillPreviewControl.bulletAudiosParent != null)
        {
            AudioSource[] tempAudios = skillPreviewControl.bulletAudiosParent.GetComponentsInChildren<AudioSource>();
            int length = tempAudios.Length;
            if (UIManager.instance.GetTopPanel() == this.gameObject)
            {
                for (int i = 0; i < length; i++)
                {
                    tempAudios[i].enabled = true;
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    tempAudios[i].enabled = false;
                }
            }
        }
        if (skillPreviewControl.monsterAudiosParent != null)
        {
            AudioSource[] tempAudios = skillPreviewControl.monsterAudiosParent.GetComponentsInChildren<AudioSource>();
            int length = tempAudios.Length;
            if (UIManager.instance.GetTopPanel() == this.gameObject)
            {
                for (int i = 0; i < length; i++)
                {
                    tempAudios[i].enabled = true;
                }
            }
            else
            {
                for (int i = 0; i < length; i++)
                {
                    tempAudios[i].enabled = false;
                }
            }
        }

    }

    private void CheckActivityBtn()
    {
        if (PackageManager.instance != null)
        {
            // This RandomPush call is separate from the one in OnActivetyButtonClicked, so the
            // button's visibility and the package pushed on click come from two different draws.
            int index = PackageManager.instance.RandomPush();
            if (index < 0)
            {
                ActivetyButton.gameObject.SetActive(false);
                // With no activity button, restart and next move to the middle slot. They can
                // share a slot because RefreshPage shows at most one of them.
                RestartButton.transform.parent.localPosition = MiddleButtonPos;
                NextLevelButton.transform.parent.localPosition = MiddleButtonPos;
            }
            else
            {
                ActivetyButton.gameObject.SetActive(true);
                // Even level ids swap the two slots. Level 4 puts the activity button at
                // RestartButtonPos and restart and next at ActivetyButtonPos, while level 5 keeps
                // each button at its own named position.
                if (_levelMessage.levelID % 2 == 0 )
                {
                    ActivetyButton.transform.parent.localPosition = RestartButtonPos;
                    RestartButton.transform.parent.localPosition = ActivetyButtonPos;
                    NextLevelButton.transform.parent.localPosition = ActivetyButtonPos;
                }
                else
                {
                    ActivetyButton.transform.parent.localPosition = ActivetyButtonPos;
                    RestartButton.transform.parent.localPosition = RestartButtonPos;
                    NextLevelButton.transform.parent.localPosition = RestartButtonPos;
                }
            }
        }
    }

    private void OnRestartButtonClicked()
    {
        if (DataController.instance.isChangeContinueOnLevelEnd())
        {
            OpenChooseCharacter();
            return;
        }

        openChooseLevel();
        
    }
    
    /// <summary>
    /// Runs on every OnEnable and calls AndroidPlayVideo with fixed arguments and a null callback.
    /// </summary>
    private void ForcePlayVideo()
    {
        ModelLevelMessage levelMessage = ModelLevelManager.instance.getModelLevelMessage(ModelLevelManager.instance.CurLevelID);
        GMGSDKAssist.AndroidPlayVideo(8, 0, 0, null);
    }
}
