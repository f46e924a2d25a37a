/*
 * Drives the level detail panel: while enabled it listens for package purchases, equipment-icon
 * changes and its two buttons, and it keeps one pending promoted item in push. Buying the package
 * that matches the pending item's type equips that item on its manager and hides the promotion
 * text, while a change of equipment of another type drops the pending item.
 * RefreshRoleWithEquipment builds preview models for pet, rider, role and weapon and gathers
 * owned, equipped items that are below their maximum level. It hands them to PushUpgrade for a
 * quick-upgrade pay prompt, then waits for the role model's weapon bone so it can parent the
 * weapon model there. Disabling records the pushed type's current ID in PreID before
 * unsubscribing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;
using ValbeVo;

public class LevelDetailUI : MonoBehaviour
{
    #region Members
    /// <summary>
    /// Static level ID, written into the start-game page log in loadLevel.
    /// </summary>
    public static int ShowLevelId;
    public Button StartButton;
    public Button CloseButton;
    public Image MaskImage;

    public Text LevelText;
    public Text LevelTarget;
    public Image LevelMissionIcon;
    public Image LevelCollectIconContainImage;
    public Image[] LevelDrops;
    [HowinInspectorLabel("人物拿武器的骨骼名称")]
    public string WeaponBoneOnRole;
    /// <summary>
    /// Preview slots by index as used in RefreshRoleWithEquipment: 0 role, 1 pet, 2 rider, 3
    /// weapon; slot 3 is re-parented onto the role's weapon bone.
    /// </summary>
    public UIModelHelper[] uiModels;
    public EquipedRolesComponent[] EquipedIcons;
    public Text PushText;
    public Vector3 pushTextOffset;
    /// <summary>
    /// Pending promoted item; null means none. RefreshEquip clears it when equipment of another
    /// type changes, and OnGetPackage clears it after equipping it.
    /// </summary>
    private PushResult push=null;
    public static LevelDetailUI instance;
    int OverrideID = 0;
    bool firstInit = true;
    RoadType selectedLevelRoad;
    public PayCostTip upgradePushCost;
    /// <summary>
    /// Set in OnDisable to the manager's current ID for the pending item's type; it stays -100
    /// until then and is left unchanged for a Random push.
    /// </summary>
    int PreID = -100;
    /// <summary>
    /// Owned, equipped items below their max level, rebuilt from empty on each
    /// RefreshRoleWithEquipment call and read by PushUpgrade.
    /// </summary>
    List<IPayData> pushUpgradeList=new List<IPayData>();
    /// <summary>
    /// Tag of the item type the quick-upgrade prompt offers; empty means not chosen yet. Once
    /// PushUpgrade picks one, nothing here resets it, so later refreshes keep offering that same
    /// type.
    /// </summary>
    string preUpgradePushType="";
    #endregion

    #region Unity
    public void Awake()
    {
        // The most recently awoken instance is the one exposed statically.
        instance = this;
    }

    public void Start()
    {
        firstInit = true;
        this.Init();
    }
    #endregion

    #region Public
    private void Init()
    {
        // Hides the promotion container two levels above PushText; the same grandparent object is
        // hidden wherever a push ends.
        PushText.transform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each branch needs both its specific package ID and a pending push of the matching type, so
    /// any other purchase leaves push untouched. On a match the pushed item becomes the current
    /// item on its manager, and push is cleared so the same purchase cannot apply twice.
    /// </summary>
    void OnGetPackage(int packageID, bool isTimeLimit)
    {
        if(packageID == 122 && push != null && push.pushType==PushGiftType.Role){
            PushText.transform.parent.parent.gameObject.SetActive(false);

            RoleManager.instance.curRoleID = push.itemId;
            push = null;
        }
        else if (packageID == 123 && push != null && push.pushType == PushGiftType.Pet)
        {
            PushText.transform.parent.parent.gameObject.SetActive(false);

            PetManager.instance.curPetId = push.itemId;
            push = null;
        }
        else if(packageID == 130 && push != null && push.pushType==PushGiftType.Rider){
            PushText.transform.parent.parent.gameObject.SetActive(false);

            RiderManager.instance.curRiderId = push.itemId;
            push = null;
        }
        else if (packageID == 131 && push != null && push.pushType == PushGiftType.Weapon)
        {
            PushText.transform.parent.parent.gameObject.SetActive(false);

            WeaponManager.instance.curWeaponId = push.itemId;
            push = null;
        }
    }

    void RefreshEquip(int ItemID)
    {
        // The item's tag picks the branch; a tag other than role, pet, rider or weapon changes
        // nothing.
        string tag = ItemManager.instance.GetItem(ItemID).tag;
        switch(tag){
            case "role":
                // A pending push survives only if it has the same type as the equipment that
                // changed; otherwise it is dropped and the promotion hidden.
                if(push == null || push.pushType != PushGiftType.Role)
                {
                    push = null;
                    PushText.transform.parent.parent.gameObject.SetActive(false);
                }
                break;
            case "pet":
                if (push == null || push.pushType != PushGiftType.Pet)
                {
                    push = null;
                    PushText.transform.parent.parent.gameObject.SetActive(false);
                }
                break;
            case "rider":
                if (push == null || push.pushType != PushGiftType.Rider)
                {
                    push = null;
                    PushText.transform.parent.parent.gameObject.SetActive(false);
                }
                break;
            case "weapon":
                if (push == null || push.pushType != PushGiftType.Weapon)
                {
                    push = null;
                    PushText.transform.parent.parent.gameObject.SetActive(false);
                }
                break;
        }
    }

    /// <summary>
    /// Subscriptions added here are removed in OnDisable, so repeated enable cycles do not stack
    /// handlers.
    /// </summary>
    public void OnEnable()
    {
        PackageManager.instance.OnGetPackage.AddListener(OnGetPackage);
        OnEquipIconChangedEvent.AddListener(RefreshEquip);
        this.StartButton.onClick.AddListener(this.OnStartButtonClicked);
        this.CloseButton.onClick.AddListener(this.OnCloseButtonClicked);
    }

    public void OnDisable()
    {
        // Captures the current equipped ID for the pending push's type before unsubscribing; with
        // no push, PreID keeps its old value.
        if(push!=null){
            switch(push.pushType){
                case PushGiftType.Random:
                    break;
                case PushGiftType.Role:
                    PreID = RoleManager.instance.curRoleID;
                    break;
                case PushGiftType.Pet:
                    PreID = PetManager.instance.curPetId;
                    break;
                case PushGiftType.Rider:
                    PreID = RiderManager.instance.curRiderId;
                    break;
                case PushGiftType.Weapon:
                    PreID = WeaponManager.instance.curWeaponId;
                    break;
            }
        }

        PackageManager.instance.OnGetPackage.RemoveListener(OnGetPackage);
        OnEquipIconChangedEvent.RemoveListener(RefreshEquip);
        this.StartButton.onClick.RemoveListener(this.OnStartButtonClicked);
        this.CloseButton.onClick.RemoveListener(this.OnCloseButtonClicked);
        // Resets the shared active-icon counter each time the panel is disabled.
        EquipIconsList.curActiveCount = 0;
    }
    #endregion

    #region Logic
    private void OnClose()
    {
        this.OnCloseButtonClicked();
    }

    /// <summary>
    /// The parameter push shadows the field of the same name, so inside this coroutine push is only
    /// what the caller passes; with the default null, every slot shows the currently equipped item.
    /// Only items that are also the equipped ones are checked for the upgrade list, so a previewed
    /// promoted item is never offered an upgrade.
    /// </summary>
    IEnumerator RefreshRoleWithEquipment(PushResult push=null)
    {
        pushUpgradeList.Clear();

        // pet
        int itemID = push!=null&&push.pushType==PushGiftType.Pet?push.itemId:PetManager.instance.curPetId;
        // A pushed pet replaces the equipped one in the preview. For example, push itemId 5 with
        // equipped pet 2 previews 5 and skips the upgrade check because 5 != 2; a negative ID
        // skips both.
        if(itemID>=0){
            uiModels[1].init(itemID, false, false, true);
            if (itemID == PetManager.instance.curPetId)
            {
                PetAttribute petAttr = PetManager.instance.GetPetAttribute(itemID);
                // Eligible only when the pet is owned, its egg state is 0 and its feed level is
                // below the maximum.
                if (petAttr.m_Config.isGet() && petAttr.m_Config.getPetEggState() == 0 && petAttr.m_Config.petFeedLevel < petAttr.m_Config.PetFeedMaxLeve)
                {
                    pushUpgradeList.Add(petAttr.m_Config);
                }
            }
        }

        // rider
        itemID = push!=null&&push.pushType==PushGiftType.Rider?push.itemId:RiderManager.instance.curRiderId;
        if(itemID >= 0){
            uiModels[2].init(itemID, false, false, true);
            if (itemID == RiderManager.instance.curRiderId)
            {
                Rider userRider = RiderManager.instance.getRider(itemID);
                // Rider eligibility follows the pet pattern: owned and feed level below the
                // maximum.
                if (userRider.isGet() && userRider.riderFeedLevel < userRider.RiderFeedMaxLeve)
                {
                    pushUpgradeList.Add(userRider);
                }
            }
        }

        //角色
        if (push != null && push.pushType == PushGiftType.Role)
        {
            // The mount id is passed as the equipped-rider state, so the mount must be resolved before
            // the character model is initialised.
            uiModels[0].init(push.itemId, false, false, true, itemID);
        }
        else
        {
            // Without a role push the equipped role is shown and, if it is owned and below
            // maxLevel, added to the upgrade list; a pushed role is never checked.
            uiModels[0].init(RoleManager.instance.curRoleID, false, false, true, itemID);
            RoleAttr roleAttr = RoleManager.instance.getRoleAttr();
            if (roleAttr.isGet() && roleAttr.Iitem.Level < roleAttr.maxLevel)
            {
                pushUpgradeList.Add(roleAttr);
            }
        }

        // weapon
        itemID = push!=null&&push.pushType==PushGiftType.Weapon?push.itemId:WeaponManager.instance.curWeaponId;
        // itemID now holds the weapon ID and is reused after the frame waits to build the weapon
        // model.
        if (itemID == WeaponManager.instance.curWeaponId){
            Weapon userWeapon = WeaponManager.instance.getWeapon(itemID);
            if (userWeapon.isGet() && userWeapon.weaponFeedLevel < userWeapon.WeaponFeedMaxLeve){
                pushUpgradeList.Add(userWeapon);
            }
        }

        // The pay prompt is set up before the frame waits, so it does not depend on the weapon
        // bone being found.
        PushUpgrade();

        // Four frames pass before the bone search starts.
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        // Weapon placement is skipped for a negative weapon ID.
        if(itemID >= 0){
            while (true)
            {
                // Scans the role model's hierarchy by name and takes the first transform named
                // WeaponBoneOnRole as the weapon model's parent.
                Transform[] transforms = this.uiModels[0].m_modelParent.GetComponentsInChildren<Transform>();
                for (int index = 0; index < transforms.Length; index++)
                {
                    if (transforms[index].name == this.WeaponBoneOnRole)
                    {
                        this.uiModels[3].m_modelParent = transforms[index];
                        break;
                    }
                }
                // The loop ends once m_modelParent is non-null, which includes a parent left from
                // an earlier call; otherwise it retries on the next frame.
                if (this.uiModels[3].m_modelParent != null)
                {
                    break;
                }
                yield return null;
            }
            // The weapon model is built only after its parent bone is assigned, so it attaches
            // under that bone.
            this.uiModels[3].init(itemID, false, false, true);
        }
    }

    /// <summary>
    /// With an empty list the prompt is hidden, and with no upgradePushCost it is left untouched.
    /// Otherwise it shows for the first list entry whose tag equals preUpgradePushType.
    /// </summary>
    void PushUpgrade(){
        if(pushUpgradeList.Count > 0){
            if (this.upgradePushCost == null)
            {
                return;
            }

            if(preUpgradePushType==""){
                // Random.Range with int bounds excludes the maximum, so a list of 2 yields index 0
                // or 1; the picked tag is stored for later calls.
                preUpgradePushType = pushUpgradeList[UnityEngine.Random.Range(0, pushUpgradeList.Count)].Iitem.tag;
            }

            //---play icon
            this.upgradePushCost.transform.parent.gameObject.SetActive(false);
            // The prompt was just hidden, so when no entry carries the stored tag it stays hidden.
            var payButton = this.upgradePushCost.GetComponent<UnityEngine.UI.Button>();
            foreach (IPayData paydata in pushUpgradeList)
            {
                if(paydata.Iitem.tag==preUpgradePushType){
                    // Maps the tag to ChargeIDCustom only when the enum has a member with exactly
                    // that name, else None; for example, tag pet maps only if a member named pet
                    // exists.
                    this.upgradePushCost.chargeid = System.Enum.IsDefined(typeof(ChargeIDCustom),preUpgradePushType)?(ChargeIDCustom)System.Enum.Parse(typeof(ChargeIDCustom),preUpgradePushType):ChargeIDCustom.None;
                    this.upgradePushCost.setPayCost(paydata.getPayConfigIDQuickUpgrade(),false);
                    // Clearing first keeps a single handler, so one click triggers one payment
                    // even after repeated refreshes.
                    payButton.onClick.RemoveAllListeners();
                    payButton.onClick.AddListener(() => {
                        // On a successful payment the prompt hides and a tip naming the upgraded
                        // item appears.
                        GameHelper.dealPay(paydata,DealReason.QuickUpgrade,PayPosCustom.LevelDetail,()=>{
                            this.upgradePushCost.transform.parent.gameObject.SetActive(false);
                            UIManager.instance.showAlertTip("恭喜一键满级"+paydata.Iitem.name);
                        });
                    });
                    this.upgradePushCost.transform.parent.gameObject.SetActive(true);
                    break;
                }
            }
        }
        else{
            if(this.upgradePushCost!=null)
            {
                this.upgradePushCost.transform.parent.gameObject.SetActive(false);
            }
            return;
        }
    }
    
    private void UnlockPushCallback(bool isConfirm)
    {
    }

    public void OnStartButtonClicked()
    {
        // Ignored while a payment is in progress.
        if (GameHelper.isInPay)
        {
            return;
        }
        // Opens the level chooser and hides this panel; it does not load a scene itself.
        UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI);
        UIManager.instance.HidePanel(UIPanelNames.LevelDetailUI);
    }

    void loadLevel()
    {
        // The road type, the log and the panel hiding happen only when StartLoadScene reports that
        // the load started.
        if (LoadingUI.StartLoadScene(LoadingType.LevelMode))
        {
            LoadingUI.roadType = this.selectedLevelRoad;
            AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "开始游戏按钮", LevelDetailUI.ShowLevelId.ToString());
            UIManager.instance.HidePanel(UIPanelNames.LevelChooseUI);
            UIManager.instance.HidePanel(UIPanelNames.LevelDetailUI);
        }
    }

    public void OnCloseButtonClicked()
    {
        // Closing returns to RoleUI.
        UIManager.instance.HidePanel(UIPanelNames.LevelDetailUI);
        UIManager.instance.ShowPanel(UIPanelNames.RoleUI);
    }
    #endregion

    /// <summary>
    /// Static and shared by every LevelDetailUI; it is raised with an item ID, which RefreshEquip
    /// uses to look up the item's tag.
    /// </summary>
    public static OnEquipIconChangedEventHandler OnEquipIconChangedEvent = new OnEquipIconChangedEventHandler();
}

public class OnEquipIconChangedEventHandler : UnityEvent<int> { }//事件对象需要一个泛型参数（参数数据类型） 
