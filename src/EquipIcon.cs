/*
 * Shows one selectable item in a list of equippable items (roles, pets, riders, weapons or
 * packages), with a lock image while it cannot be equipped. Init must run first: it stores the
 * item ID and EquipType that every handler reads, spawns the surround effect and sets sprite,
 * scale, lock and name. Awake wires the click, package-purchase and item-count events, and
 * OnDestroy removes them. A click on an unlocked icon writes the ID to its manager, raises
 * LevelDetailUI.OnEquipIconChangedEvent and hides the parent EquipIconsList; a locked one goes to
 * a skill, purchase, download or hatch-state prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ValbeVo.FF;
using ValbeVo;

public class EquipIcon : MonoBehaviour
{
	public static string EquipIconPrefabPath;
    public Image IconImage;
    public Image LockImage;
    public Button button;
	public Text iconName;
    int ItemID;
    EquipType type;

	public GameObject surroundEffectObj;
	GameObject Effect;
    
	/// <summary>
	/// Item IDs that get the surround effect; IsShowSurroundEffect matches against this list one
	/// entry at a time.
	/// </summary>
	int[] ShowItemId = new int[]{105,122,35,39,123,34,130,131,1103};
    public void Init(int ID,EquipType equipType)
    {

        type = equipType;
        this.ItemID = ID;

		// Each Init makes a fresh effect copy under this icon; OnDisable destroys it and nothing
		// recreates it on enable, so a re-enabled icon has no effect until Init runs again.
		Effect = GameObject.Instantiate(surroundEffectObj);

		GameHelper.SetLayer(Effect , LayerMask.NameToLayer("UI"));

		Effect.SetActive(IsShowSurroundEffect(ID));

		// Setting parent directly keeps the world position, so localPosition is reset right after
		// to center the effect on the icon.
		Effect.transform.parent = transform;
		Effect.transform.localPosition = Vector3.zero;

        ImageUtil.SetSprite(IconImage, ItemManager.instance.GetItem(ID).spriteName);
        // Items tagged "ballonpackage" never show the lock and are drawn 1.33 times larger; any
        // other item is locked whenever TryEquip fails.
        if (ItemManager.instance.GetItem(ID).tag != "ballonpackage")
        {
            IconImage.transform.localScale = Vector3.one;
            LockImage.gameObject.SetActive(!TryEquip(ID));
        }
        else
        {
            LockImage.gameObject.SetActive(false);
            IconImage.transform.localScale = Vector3.one * 1.33f;
        }
       
		iconName.text = ItemManager.instance.GetItem(ID).name;
		iconName.gameObject.SetActive(true);
    }

    /// <summary>
    /// Listeners are added in Awake and removed in OnDestroy, so they stay live while the icon is
    /// disabled; the handlers read ItemID and LockImage, which Init must already have set.
    /// </summary>
    protected void Awake()
    {
        PackageManager.instance.OnGetPackage.AddListener(OnGetPcakage);
		button.onClick.AddListener(OnClick);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemChange);
    }

    public void OnDisable()
    {
		if(Effect != null)
			UnityEngine.Object.Destroy(Effect);
		Effect = null;
    }

    protected void OnDestroy()
    {
        PackageManager.instance.OnGetPackage.RemoveListener(OnGetPcakage);
        button.onClick.RemoveListener(OnClick);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemChange);
    }

    /// <summary>
    /// Any count change for this icon's item hides the lock without rechecking TryEquip; events for
    /// other items are ignored.
    /// </summary>
    void OnItemChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent Event = evt as ItemCountChangeEvent;
        if (Event.itemId == ItemID)
        {
            if (LockImage != null)
            {
                LockImage.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Destroy is deferred to the end of the frame, so the checks below still run in this call.
    /// Each listed package ID unlocks icons of one EquipType, and 132 reruns TryEquip for
    /// non-"ballonpackage" items; for example a EquipType.宠物 icon receiving 123 hides its lock,
    /// while receiving 130 leaves it as it was.
    /// </summary>
    private void OnGetPcakage(int packageID, bool isTimeLimited)
    {
        if (packageID == ItemID)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        if (type == EquipType.人物 && packageID == 122)
        {
            LockImage.gameObject.SetActive(false);
        }
        else if (type == EquipType.宠物 && packageID == 123)
        {
            LockImage.gameObject.SetActive(false);
        }
        else if(type == EquipType.坐骑 && packageID == 130)
        {
           	LockImage.gameObject.SetActive(false);
        }
        else if (type == EquipType.装备 && packageID == 131)
        {
           	LockImage.gameObject.SetActive(false);
        }
        else if(packageID == 132)//时限礼包
        {
           if (ItemManager.instance.GetItem(ItemID).tag != "ballonpackage")
           {
               LockImage.gameObject.SetActive(!TryEquip(ItemID));
           }
        }
    }

    /// <summary>
    /// Clicks are ignored while the shared EquipIconsList tween plays. A locked item branches by
    /// tag: roles get no skill type and reach the unlock dialog, pets pass egg, download and
    /// purchase checks first, riders and weapons show SkillMessageShowUI, and any other tag is
    /// handled as a package.
    /// </summary>
    private void OnClick()
    {
        if (EquipIconsList.playingTween != null && EquipIconsList.playingTween.IsPlaying())
            return;

        // Only the package fallback sets this; the payment callback uses it to choose between
        // removing the icon and just unlocking it.
        bool isPackage = false;
        {
            Item item = ItemManager.instance.GetItem(ItemID);
            AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面", "装备物品按钮", item.name);
        }
        SkillShowType skillType = SkillShowType.NONE;
        if (!TryEquip(ItemID))
        {
            IPayData payData;
            if (ItemManager.instance.GetItem(ItemID).tag == "role")
            {
                payData = RoleManager.instance.getRoleAttr(ItemID);
            }
            else if (ItemManager.instance.GetItem(ItemID).tag == "pet")
            {
                skillType = SkillShowType.PET;
                PetConfig config = PetManager.instance.GetPetAttribute(ItemID).m_Config;
                payData = config;

                // An owned pet (Iitem.Count > 0) whose egg is not hatched only gets a tip naming
                // its egg state, and the click stops here.
                if (payData.Iitem.Count > 0 && config.getPetEggState() != EggState.Hatched)
                {
                    switch (config.getPetEggState())
                    {
                        case EggState.Egg:
                            UIManager.instance.showAlertTip("宠物尚未开始孵化");
                            break;
                        case EggState.BrokenEgg:
                            UIManager.instance.showAlertTip("宠物尚未完成喂养");
                            break;
                        case EggState.Hatching:
                            UIManager.instance.showAlertTip("宠物尚未完成孵化");
                            break;
                        case EggState.Hatched:
                            break;
                    }
                    return;
                }

                // An owned, hatched pet without a downloaded model is downloaded first; the
                // completion callback calls OnClick again so the click continues once the model is
                // present.
                if (payData.Iitem.Count > 0 && config.getPetEggState() == EggState.Hatched && PetManager.instance.IsPetHasModel(ItemID) == false)
                {
                    PetManager.instance.PetDownloadPos = PayPosCustom.宠物Icon点中;
                    PetManager.instance.DownloadPet(ItemID,
                        (pID) => { OnClick(); });
                    return;
                }
                // An unowned pet without a model asks to buy at its unlock pay config's annotated
                // price; an unowned pet that already has its model falls through to
                // SkillMessageShowUI below.
                if (payData.Iitem.Count <= 0 && PetManager.instance.IsPetHasModel(ItemID) == false)
                {

                    FFGameHelper.ShowNeedBuyRoleDialogPanel(UIManager.instance,
                        string.Format("尚未购买{0:%s},是否花费{1:%s}立即购买？", payData.Iitem.name,
                            DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(payData.getPayConfigIDUnlock()), true)),
                        (b) =>
                        {
                            if (b)
                            {
                                PetManager.instance.PetDownloadPos = PayPosCustom.宠物Icon点中;
                                GameHelper.dealPay(payData,DealReason.解锁,PayPosCustom.宠物Icon点中,null);
                            }
                        }
                        , payData.getPayConfigIDUnlock());
                    return;
                }
            }
            else if (ItemManager.instance.GetItem(ItemID).tag == "rider")
            {
                skillType = SkillShowType.RIDER;
                payData = RiderManager.instance.getRider(ItemID);
            }
            else if (ItemManager.instance.GetItem(ItemID).tag == "weapon")
            {
                skillType = SkillShowType.WEAPON;
                payData = WeaponManager.instance.getWeapon(ItemID);
            }
            else
            {
                isPackage = true;
                payData = PackageManager.instance.getPackageConfig(ItemID);
            }

            // Pets, riders and weapons show the skill panel instead of a payment prompt; roles and
            // packages get the unlock hint dialog.
            if (skillType != SkillShowType.NONE)
            {
                SkillMessageShowUI.Show(ItemID, skillType);
            }
            else
            {
                UnLockItemHintUI.Show(ItemManager.instance.GetItem(ItemID), payData.getPayConfigIDUnlock(), (isConfirm) =>
                {
                    if (isConfirm)
                    {
                        AldeniaManager.instance.logSender.SendPageLog(false, "推送物品界面_选择头像界面", "购买按钮", payData.Iitem.name);
                        // After payment a package icon removes itself, while other items drop the
                        // lock and call CheckIsClosePackage on the EquipIconsList found on this
                        // icon's direct parent.
                        GameHelper.dealPay(
                            payData,
                            DealReason.解锁,PayPosCustom.装备Icon点中, () =>
                            {
                                if (isPackage)
                                    Destroy(gameObject);
                                else
                                {
                                    LockImage.gameObject.SetActive(false);
                                    transform.parent.GetComponent<EquipIconsList>().CheckIsClosePackage();
                                }
                            }
                            );
                    }
                    else
                        return;
                },PayPosCustom.装备Icon点中, null, true);
            }
        }
        else
        {
            // The manager written is chosen by this icon's EquipType, not by the item's tag.
            switch (type)
            {
                case EquipType.人物:
                    RoleManager.instance.curRoleID = ItemID;
                    break;
                case EquipType.宠物:
                    PetManager.instance.curPetId = ItemID;
                    break;
                case EquipType.坐骑:
                    RiderManager.instance.curRiderId = ItemID;
                    break;
                case EquipType.装备:
                    WeaponManager.instance.curWeaponId = ItemID;
                    break;
            }
            //装备
			LevelDetailUI.OnEquipIconChangedEvent.Invoke(ItemID);
            if (transform.gameObject.activeInHierarchy)
            {
                transform.parent.GetComponent<EquipIconsList>().Hide();
            }
        }
    }
    /// <summary>
    /// Decides by item tag whether the item can be equipped now. Roles and riders pass when owned
    /// (Count &gt; 0) or inside their try time; pets need an owned hatched egg or try time and also
    /// a downloaded model; weapons need ownership only; any other tag, packages included, fails.
    /// Example: a rider with Count 0 still in its try time returns true, a pet in try time without
    /// its model returns false.
    /// </summary>
    private bool TryEquip(int id)
    {
        Item item = ItemManager.instance.GetItem(id);
        bool result = false;
        switch (item.tag)
        {
            case "role":
                if (!(ItemManager.instance.GetItem(id).Count <= 0 && !RoleManager.instance.getRoleAttr(id).isInTryTime()))
                {
                    result = true;
                }
                break;
            case "pet":
                PetAttribute tpet = PetManager.instance.GetPetAttribute(id);
                if ((ItemManager.instance.GetItem(id).Count > 0 && tpet.m_Config.getPetEggState() == EggState.Hatched) ||
                      PetManager.instance.GetPetAttribute(id).m_Config.isInTryTime())
                {
                    if (PetManager.instance.IsPetHasModel(id))
						result = true;
                }
                break;
            case "rider":
                if (!(ItemManager.instance.GetItem(id).Count <= 0 && !RiderManager.instance.getRider(id).isInTryTime()))
                {
                    result = true;
                }
                break;
            case "weapon":
                if (ItemManager.instance.GetItem(id).Count > 0)
                {
                    result = true;
                }
                break;
            default:
                result = false;
                break;
        }
        return result;
    }

   
	/// <summary>
	/// Returns true only when pId appears in ShowItemId; Init uses it to switch the effect on or
	/// off.
	/// </summary>
	public bool IsShowSurroundEffect(int pId)
	{
		for(int i = 0 ;i < ShowItemId.Length; i++){
			if(pId == ShowItemId[i])
				return true;
		}
		return false;
	}



}
