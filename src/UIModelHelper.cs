/*
 * Shows a preview of one item in the UI. If the item's 3D model can be loaded through
 * GameModelHelper, that model is placed under m_modelParent; if not, a fallback sprite and a
 * download button are shown. Both init overloads store the item and display flags and then call
 * Refresh. Refresh rebuilds the model, labels, grade badge and background only when something
 * relevant changed, then sends animation messages to the model by tag. OnDisable destroys the
 * model and sets isDisabled, so the next OnEnable runs init again with the stored values. A
 * separate chest path chains getPackageModel, PlayTreasureAnimation and a timed getPackage that
 * runs a stored callback.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class UIModelHelper : MonoBehaviour {

	/// <summary>
	/// Callback stored by PlayTreasureAnimation and run by getPackage when the chest clip has
	/// finished.
	/// </summary>
	private CallBack_Void m_callback;
    /// <summary>
    /// The model currently shown. The paths that show a new model, sprite or package image destroy
    /// the previous one first.
    /// </summary>
    public GameObject m_model;
    protected Item m_item;
    /// <summary>
    /// m_EggStateBackup holds the egg state from before the last init(Item, ...), so Refresh can
    /// detect an egg state change. The int overload of init touches neither field.
    /// </summary>
    protected EggState m_EggState,m_EggStateBackup;
    /// <summary>
    /// The item shown before the latest init. Refresh compares it with m_item to decide whether to
    /// rebuild.
    /// </summary>
    protected Item m_itemOld;
    public Transform m_modelParent;
    /// <summary>
    /// The parent that Refresh last saw. When m_modelParent no longer matches it, Refresh rebuilds
    /// the model under the new parent.
    /// </summary>
    private Transform m_modelParentBackup;
    /// <summary>
    /// Gates the animation messages sent from Refresh and RefreshAnim. Only the int overload of
    /// init sets it.
    /// </summary>
    private bool m_withAni = true;
    /// <summary>
    /// Fallback image for items without a loaded model. hide, getPackageModel and the sprite
    /// overload of SetModelInfo use it directly, so it must be assigned.
    /// </summary>
    public Image defaultSprite;

    /// <summary>
    /// Shown together with the fallback sprite, and hidden whenever a model or package image is
    /// shown.
    /// </summary>
    public GameObject downloadButton;

    /// <summary>
    /// Its click listener is added in OnEnable and removed in OnDisable, so enabling the component
    /// repeatedly does not stack listeners.
    /// </summary>
    public Button Download;
    /// <summary>
    /// Each category has two PosInfo values: one for a loaded model and one for the fallback
    /// sprite. Their pos, rotate and size become local position, local Euler angles and uniform
    /// local scale.
    /// </summary>
    public PosInfo rolePos;
    public PosInfo defaultRolePos;

    public PosInfo petPos;
    public PosInfo defaultPetPos;

    public PosInfo riderPos;
    public PosInfo defaultRiderPos;

    public PosInfo weaponPos;
    public PosInfo defaultWeaponPos;

    public PosInfo flyEquipmentPos;
    public PosInfo defaultFlyEquipmentPos;

    public PosInfo packagePos;
    /// <summary>
    /// Parent for the chest model from getPackageModel. Refresh hides it, so it is visible only
    /// after getPackageModel runs.
    /// </summary>
    public Transform giftParent;



    public PosInfo texturePos;

    public Text m_labelDescription;

    public Text m_labelName;

    public Image m_spriteItem;

    public Image m_spriteGrade;

	/// <summary>
	/// RefreshBackGround sets this image's sprite and local position from the matching sprite and
	/// vector pair for the item's tag.
	/// </summary>
	public Image m_textureBackground;
	public Sprite m_backgroundRole;
	public Vector3 m_vec3Role;

	public Sprite m_backgroundEquipment;
	public Vector3 m_vec3Equipment;

	public Sprite m_backgroundHat;
	public Vector3 m_vec3Hat;

	public Sprite m_backgroundBackpack;
	public Vector3 m_vec3Backpck;

	public Sprite m_backgroundPet;
	public Vector3 m_vec3Pet;


    /// <summary>
    /// Chooses the touch animation instead of the selection animation in RefreshAnimation.
    /// </summary>
    private bool m_isTouch;

    public GameObject roleUpgradeEffect;
    public PosInfo roleUpgradePosInfo;

    public GameObject petUpgradeEffect;
    public PosInfo petUpgradePosInfo;

    public GameObject riderUpgradeEffect;
    public PosInfo riderUpgradePosInfo;

    public GameObject weaponUpgradeEffect;
    public PosInfo weaponUpgradePosInfo;

    public GameObject petHatchEffect;
    public PosInfo petHatchPosInfo;

    public GameObject flyEquipmentUpgradeEffect;
    public PosInfo flyEquipmentUpgradeInfo;

    [HowinInspectorButton("测试孵化特效", "PlayHatchEffect")]
    public bool Menu_TextHatch;

    /// <summary>
    /// Shown instead of a model for "ballonpackage" items. RefreshModel hides it before every
    /// rebuild and RefreshPackageImage shows it again.
    /// </summary>
    public Image PackageImage;



    /// <summary>
    /// Indexed by RefreshPackageImage, which can ask for any index from 0 to 4, so this array needs
    /// at least five entries.
    /// </summary>
    public Sprite[] PackageSprites;

    /// <summary>
    /// The WeaponSkinSet found on the last loaded weapon model, or null when the weapon fell back
    /// to a sprite. WeaponSkinRefresh forwards to it.
    /// </summary>
    private WeaponSkinSet skinSet;

    /// <summary>
    /// Replaces the current model with the gift prefab from GameModelHelper.loadModelGift and
    /// places it under giftParent with an identity local transform. The fallback sprite is hidden
    /// before loading, so when loading returns null nothing is shown.
    /// </summary>
    public void getPackageModel(){

        if (giftParent == null)
        {
            Debug.LogError("缺少礼包的父节点");
            return;
        }
        if (m_model != null){
            Destroy(m_model);
        }
        defaultSprite.gameObject.SetActive(false);

        GameObject prefab = GameModelHelper.loadModelGift();

        if (prefab == null) {
            return;
        }
        // This local is named gameObject but holds a Transform, and inside this method it hides
        // the component's own gameObject property.
        Transform gameObject = prefab.transform;
        m_model = gameObject.gameObject;
        giftParent.gameObject.SetActive (true);
        // Setting parent keeps the world pose, so the local position, scale and rotation are reset
        // afterwards to put the chest exactly at the parent's origin.
        gameObject.parent = giftParent.transform;
        gameObject.localPosition = Vector3.zero;
        gameObject.localScale = Vector3.one;
        gameObject.localRotation = Quaternion.identity;

    }


	/// <summary>
	/// Deactivates the gift parent, model, fallback sprite and download button. The model is kept,
	/// not destroyed.
	/// </summary>
	public void hide(){
        if (giftParent != null)
        {
            giftParent.gameObject.SetActive(false);
        }
		if (m_model != null)
			m_model.gameObject.SetActive (false);
		defaultSprite.gameObject.SetActive (false);
		if (downloadButton != null)
			downloadButton.SetActive (false);
	}
    /// <summary>
    /// Set by OnDisable. Once it is true, every later OnEnable rebuilds from the stored item,
    /// because OnDisable destroyed the model.
    /// </summary>
    private bool isDisabled = false;
    public void OnEnable()
    {
        if (isDisabled)
        {
            if(m_item != null)
            {
                // Goes through the itemID overload, which fetches the item again by ID and
                // reapplies the stored touch, next-level, animation and equip values. The egg
                // state stays as last set.
                init(m_item.itemId, m_isTouch, m_isNextLevel, m_withAni, m_isWithEquip);
            }
        }
        if (Download != null)
        {
            Download.onClick.AddListener(DownloadCurModel);
        }
    }

    private bool m_isNextLevel = false;
    /// <summary>
    /// The value -100 means "no equipped state". Any other value switches RefreshAnimation to the
    /// equipped idle messages; for roles it is also used as an offset from ItemIDCustom.Rider.
    /// </summary>
    private int m_isWithEquip = -100;
    /// <summary>
    /// Looks up the item through ItemManager and stores the display options before calling Refresh.
    /// m_itemOld keeps the previous item so that Refresh can detect a change.
    /// </summary>
    public void init(int itemID,bool isTouch = false,bool isNextLevel=false,bool withAnimation=true,int isEquipedRiderState = -100)
    {
        m_isNextLevel = isNextLevel;
        m_itemOld = m_item;
        m_item = ItemManager.instance.GetItem(itemID);
        m_isTouch = isTouch;
        m_withAni = withAnimation;
        m_isWithEquip = isEquipedRiderState;
        Refresh();
    }
    
    /// <summary>
    /// Shows an Item that is already resolved, with an egg state. m_isNextLevel, m_withAni and
    /// m_isWithEquip keep their previous values.
    /// </summary>
    public void init(Item item,bool isTouch = false, EggState state = EggState.Hatched)
    {
		m_itemOld = m_item;
		m_item = item;
        m_EggStateBackup = m_EggState;
        m_EggState = state;
        m_isTouch = isTouch;
        Refresh();
    }


    /// <summary>
    /// Proceeds only while no model is held and the payment SDK reports a connection. It picks a
    /// GameModelHelper by tag, starts the asset download and shows progress. If the progress
    /// callback reports a negative id it stops; otherwise the item is shown again as hatched and
    /// not touched.
    /// </summary>
    public void DownloadCurModel()
    {
        //已经下载了模型
        if (m_model != null)
        {
            return;
        }
        if (!PaymentManager.instance.paymentSdk.isHaveInternet)
        {
            UIManager.instance.showAlertTip("没有网络连接");
            return;
        }
        GameModelHelper game;
        // Any tag other than these four gets a new GameModelHelper instead of a category helper.
        switch (m_item.tag)
        {
            case "role":
                game =  GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Role);
                break;
            case "pet":
                game = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.PetStart);
                break;
            case "rider":
                game = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.AccessoryStart);
                break;
            case "weapon":
                game = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Weapon);
                break;
            default :
                 game =  new GameModelHelper();
                break;

        }
        game.DownloadAsset(m_item.itemId);
        DownloadModeUI.ShowDownloadProgress(game, (int id)=>
            {
                if(id < 0)
                {
                    return;
                }
                else
                {
                    // The Item reference is unchanged here, but Refresh still rebuilds when
                    // m_model is null.
                    init(m_item, false, EggState.Hatched);
                }
            });
    }
    
    /// <summary>
    /// The shared update step for both init overloads. It hides the gift parent and destroys the
    /// model when there is no item. It rebuilds model, info, grade and background only when the
    /// model is missing, the item reference changed, the parent changed or the egg state changed.
    /// Animation messages are resent on every call. Example: calling init twice with the same ID,
    /// where ItemManager returns the same Item and a model is loaded, only replays the animation.
    /// </summary>
    private void Refresh()
    {
        if (giftParent != null)
        {
            giftParent.gameObject.SetActive(false);
        }
        if (m_item == null)
        {
            if (m_model != null){
                Destroy(m_model);
            }
            return;
        }

        bool btempNew = false;
        // Catches m_modelParent being set or reassigned from outside. The first Refresh after the
        // parent is assigned counts as a change.
        if (m_modelParentBackup != m_modelParent){
            m_modelParentBackup = m_modelParent;
            btempNew = true;
        }

        if (m_model == null || m_item != m_itemOld || btempNew || m_EggStateBackup!= m_EggState)
        {
            RefreshModel();
            RefreshInfo();
            RefreshGrade();
            RefreshBackGround();
        }
        // Animation is skipped when no model object is held.
        if (m_model != null)
        {
            if (m_withAni)
                RefreshAnimation();
        }
    }

	/// <summary>
	/// The rider, weapon, flyequipment and ballonpackage tags leave the previous background sprite
	/// and position in place.
	/// </summary>
	private void RefreshBackGround(){
		
		if (m_textureBackground == null)
			return;
		switch (m_item.tag) {
		case "equipment":
			m_textureBackground.sprite = m_backgroundEquipment;
			m_textureBackground.transform.localPosition = m_vec3Equipment;
			break;
		case "role":
			m_textureBackground.sprite = m_backgroundRole;
			m_textureBackground.transform.localPosition = m_vec3Role;
			break;
		case "hat":
			m_textureBackground.sprite = m_backgroundHat;
			m_textureBackground.transform.localPosition = m_vec3Hat;
			break;
		case "pet":
			m_textureBackground.sprite = m_backgroundPet;
			m_textureBackground.transform.localPosition = m_vec3Pet;
			break;
		case "backpack":
			m_textureBackground.sprite = m_backgroundBackpack;
			m_textureBackground.transform.localPosition = m_vec3Backpck;
			break;
		}
	}

    /// <summary>
    /// For equipment, role, hat, pet and backpack it enables the grade badge and loads the grade
    /// sprite from that category's manager config; every other tag hides the badge. The configs are
    /// used without a null check, so an item with one of these tags needs a matching config.
    /// </summary>
    private void RefreshGrade()
    {
        if (m_spriteGrade == null)
            return;
        switch (m_item.tag)
		{
            case "equipment":
                m_spriteGrade.enabled = true;
                EquipmentConfig equipment = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId);
                ImageUtil.SetSprite(m_spriteGrade, equipment.gradeSprite);
			break;
            case "role":
                m_spriteGrade.enabled = true;
                RoleAttr role = RoleManager.instance.getRoleAttr(m_item.itemId);
                ImageUtil.SetSprite(m_spriteGrade, role.gradeSpriteName);
			break;
            case "hat":
                m_spriteGrade.enabled = true;
                HatConfig hat = HatManager.instance.getHatConfigByItemID(m_item.itemId);
                ImageUtil.SetSprite(m_spriteGrade, hat.gradeSprite);
			break;
            case "pet":
                m_spriteGrade.enabled = true;
                PetAttribute pet = PetManager.instance.getPetAttributeByItemID(m_item.itemId);
                ImageUtil.SetSprite(m_spriteGrade, pet.m_Config.gradeSpriteName);
                break;
            case "backpack":
				m_spriteGrade.enabled = true;
                BackpackConfig backpack = BackpackManager.instance.getBackpackConfigByItemID(m_item.itemId);
                ImageUtil.SetSprite(m_spriteGrade, backpack.gradeSprite);
                break;
            default:
                m_spriteGrade.enabled = false;
			break;
        }
    }

    private void RefreshModel()
    {
        if (m_modelParent == null)
        {
            // Falls back to this component's own transform as the model parent. The fallback is
            // stored in m_modelParent, so later calls reuse it.
            m_modelParent = transform;
        }
        
        if (PackageImage != null)
        {
            PackageImage.gameObject.SetActive(false);
        }
        // Equipment, hat and backpack items show the current role's model, not a model of the
        // item. Unknown tags leave the previous display unchanged.
        switch (m_item.tag)
		{
            case "equipment":
                RefreshEquipment();
			break;
            case "role":
                RefreshRole();
                break;
		    case "hat":
				RefreshHat();
                break;
		    case "pet":
				RefreshPet();
                break;
		    case "rider":
				RefreshRider();
                break;
		    case "weapon":
				RefreshWeapon();
                break;
		    case "backpack":
				RefreshBackpack();
                break;
                case "ballonpackage":
                    RefreshPackageImage();
                    break;
                case "flyequipment":
                    RefreshFlyEquipment();
                    break;
            default:
			break;
        }
    }

    /// <summary>
    /// Shows a fixed sprite instead of a model for package items, and hides the model, fallback
    /// sprite and download button.
    /// </summary>
    private void RefreshPackageImage()
    {

        if (m_model != null)
        {
            Destroy(m_model);
        }
        if (defaultSprite != null)
        {
            defaultSprite.gameObject.SetActive(false);
        }
        if (downloadButton != null)
        {
            downloadButton.gameObject.SetActive(false);
        }
        PackageImage.gameObject.SetActive(true);
        int spriteIndex = 0;
        // Maps five package item IDs to sprite indices 0 to 4; any other ID keeps index 0.
        // Example: itemId 130 gives index 2, so PackageSprites[2] is shown.
        switch (m_item.itemId)
        {
            case 122:
                spriteIndex = 0;
                break;
            case 123:
                spriteIndex = 1;
                break;
            case 130:
                spriteIndex = 2;
                break;
            case 131:
                spriteIndex = 3;
                break;
            case 132:
                spriteIndex = 4;
                break;
        }
        PackageImage.sprite = PackageSprites[spriteIndex];
    }

	

    /// <summary>
    /// Backpack, hat and equipment previews all reuse the currently selected role's model through
    /// RefreshCurRole.
    /// </summary>
    private void RefreshBackpack()
    {
        this.RefreshCurRole();
    }
    private void RefreshHat()
    {
        this.RefreshCurRole();
    }


    private void RefreshEquipment()
    {
        RefreshCurRole();
    }

    /// <summary>
    /// 停止宝箱播放动画
    /// </summary>
    protected void StopTreasureAnimation()
    {
        Animation aniClip = m_model.GetComponentInChildren<Animation>();
        aniClip.playAutomatically = false;
        aniClip[aniClip.clip.name].time = 0;
        aniClip.Sample();
        aniClip.Stop();
        ParticleSystem ps = m_model.GetComponentInChildren<ParticleSystem>();
        ps.gameObject.SetActive(false);
    }

    /// <summary>
    /// 播放宝箱动画
    /// </summary>
    /// <param name="callback">回调函数，播放结束后调用</param>
    public void PlayTreasureAnimation(CallBack_Void callback)
    {

        Animation aniClip = m_model.GetComponentInChildren<Animation>();
        aniClip.Play();
        ParticleSystem[] ip =  m_model.GetComponentsInChildren<ParticleSystem>(true);
        for(int i=0;i< ip.Length;i++) {
            ip[i].gameObject.SetActive(true);


        }

        m_callback = callback;

        CancelInvoke("getPackage");
        Invoke("getPackage", aniClip.clip.length);
    }
    /// <summary>
    /// Cancels the pending chest completion (so its callback does not run), stops the coroutine by
    /// name, destroys the model and marks the component to be rebuilt on the next enable.
    /// </summary>
    public void OnDisable()
    {

        CancelInvoke("getPackage");
        StopCoroutine("UpdateAnimation");

        isDisabled = true;
        if (m_model!=null)
        {
            Destroy(m_model);
        }
        if (Download != null)
        {
            Download.onClick.RemoveListener(DownloadCurModel);
        }
    }

    /// <summary>
    /// Invoked by name from PlayTreasureAnimation. It resets the chest to its first pose and then
    /// runs the stored callback.
    /// </summary>
    private void getPackage()
    {
        CancelInvoke("getPackage");
        StopTreasureAnimation();
        if (m_callback != null)
            m_callback();
    }

    /// <summary>
    /// Loads the chest and plays it with a callback that only prints.
    /// </summary>
    private void RefreshPackage()
    {
        this.getPackageModel();
        this.PlayTreasureAnimation(() => {
            print("callback");
        });
    }

    /// <summary>
    /// Loads by the pet ID from the pet's config instead of the item ID, and passes the egg state
    /// as the third argument, where other categories pass 0. A loaded model is placed with petPos
    /// under m_modelParent; otherwise the returned sprite is shown with defaultPetPos.
    /// </summary>
    private void RefreshPet()
    {
        PetAttribute attrLocalConfig = PetManager.instance.getPetAttributeByItemID(m_item.itemId);
        GameObject model = null;
        PosInfo posinfo;
        ModelInfoItem info = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.PetStart).loadModle(attrLocalConfig.m_Config.m_PetId, m_isNextLevel, (int)m_EggState);
        if (info .modelObj!= null)
        {
            model = info.modelObj;
            posinfo = petPos;
            SetModelInfo(model, posinfo, m_modelParent);
        }
        else
        {
            posinfo = defaultPetPos;
            SetModelInfo(info.spriteObj, posinfo);
        }
    }
    /// <summary>
    /// Follows the same load-or-fallback pattern as RefreshPet, keyed by item ID through the
    /// accessory helper.
    /// </summary>
    private void RefreshRider()
    {

        GameObject model = null;
        PosInfo posinfo;
        ModelInfoItem info = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.AccessoryStart).loadModle(m_item.itemId, m_isNextLevel, 0);
        if (info.modelObj != null)
        {
            model = info.modelObj;
            posinfo = riderPos;
            SetModelInfo(model, posinfo, m_modelParent);
        }
        else
        {
            posinfo = defaultRiderPos;
            SetModelInfo(info.spriteObj, posinfo);
        }
    }
    private void RefreshWeapon()
    {
        
        GameObject model =null;
        PosInfo posinfo;
        ModelInfoItem info = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Weapon).loadModle(m_item.itemId, m_isNextLevel, 0);
        // Stored before placement so WeaponSkinRefresh can reach the skin component. It is null
        // when only a sprite was returned.
        skinSet = info.modelObj != null ? info.modelObj.GetComponentInChildren<WeaponSkinSet>() : null;
        if (info.modelObj != null)
        {
            model = info.modelObj;
            posinfo = weaponPos;
            SetModelInfo(model, posinfo, m_modelParent);
        }
        else
        {
            posinfo = defaultWeaponPos;
            SetModelInfo(info.spriteObj, posinfo);
        }
    }
    /// <summary>
    /// Loads the role currently selected in RoleManager, not m_item. This is how equipment, hat and
    /// backpack items are displayed.
    /// </summary>
    private void RefreshCurRole()
    {
        GameObject model = null;
        PosInfo posinfo;
        ModelInfoItem info = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Role).loadModle(RoleManager.instance.getCurRoleItemID(), m_isNextLevel, 0);
        if (info.modelObj != null)
        {
            model = info.modelObj;
            posinfo = rolePos;
            SetModelInfo(model, posinfo, m_modelParent);
        }
        else
        {
            posinfo = defaultRolePos;
            SetModelInfo(info.spriteObj, posinfo);
        }
    }
	private void RefreshRole()
	{
		GameObject model = null;
		PosInfo posinfo;
		ModelInfoItem info = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.Role).loadModle(m_item.itemId, m_isNextLevel, 0);
		if (info.modelObj != null)
		{
			model = info.modelObj;
			posinfo = rolePos;
			SetModelInfo(model, posinfo, m_modelParent);
		}
		else
		{
			posinfo = defaultRolePos;
			SetModelInfo(info.spriteObj, posinfo);
		}
        // Asks Unity to unload assets that are no longer referenced. Among the refresh paths, only
        // RefreshRole does this.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Only logs; no effect is shown for equipment.
    /// </summary>
    public void PlayEquipmentUpgradeEffect()
    {
        Debug.Log("UIModelShow:PlayEquipmentUpgradeEffect");
    }

    /// <summary>
    /// Each label and image here is optional and is skipped when unassigned.
    /// </summary>
    private void RefreshInfo()
    {
        if (m_labelDescription != null)
            m_labelDescription.text = m_item.description;
        if (m_labelName != null)
            m_labelName.text = m_item.name;
        if (m_spriteItem != null)
            ImageUtil.SetSprite(m_spriteItem, m_item.spriteName);
    }

    /// <summary>
    /// Fallback display: shows defaultSprite and the download button, and destroys any current
    /// model. Size is applied as uniform scale, so size 1.5 gives a local scale of (1.5, 1.5, 1.5).
    /// </summary>
    protected void SetModelInfo(Sprite sprite,PosInfo posInfo)
    {
        defaultSprite.gameObject.SetActive(true);
        if (downloadButton != null)
            downloadButton.gameObject.SetActive(true);
        if (m_model!=null)
        {
            Destroy(m_model);
        }
        defaultSprite.sprite = sprite;
        defaultSprite.transform.localPosition = posInfo.pos;
        defaultSprite.transform.localEulerAngles = posInfo.rotate;
        defaultSprite.transform.localScale = Vector3.one * posInfo.size;
    }

    /// <summary>
    /// Takes over a loaded model: hides the fallback, destroys the previous model, moves the new
    /// one to the layer named UI, parents it, applies the PosInfo and moves it to the first sibling
    /// position.
    /// </summary>
    protected void SetModelInfo(GameObject model,PosInfo posInfo,Transform parent)
    {
        if (downloadButton != null)
            downloadButton.gameObject.SetActive(false);
        if (defaultSprite != null)
        {
            defaultSprite.gameObject.SetActive(false);
        }
        if (m_model!=null)
        {
            Destroy(m_model);
        }
        // With a null model nothing is shown, because the fallback is already hidden and the
        // previous model destroyed.
        if (model==null)
        {
            return;
        }
        
        m_model = model;
        GameHelper.SetLayer(m_model, LayerMask.NameToLayer("UI"));
        model.transform.parent = parent;
        model.transform.localPosition = posInfo.pos;
        model.transform.localEulerAngles = posInfo.rotate;
        model.transform.localScale = Vector3.one * posInfo.size;
        model.transform.SetAsFirstSibling();
    }

    /// <summary>
    /// Places the effect relative to the given parent and then reparents it to this component's
    /// transform. Reparenting keeps the world pose, so the effect stays where the parent-relative
    /// values put it; only the rotation is then reapplied, this time relative to this transform.
    /// </summary>
    protected void SetUpgradeEffectInfo(GameObject model, PosInfo posInfo, Transform parent)
    {

        GameHelper.SetLayer(model, LayerMask.NameToLayer("UI"));
        model.transform.parent = parent;
        model.transform.localPosition = posInfo.pos;
        model.transform.localEulerAngles = posInfo.rotate;
        model.transform.localScale = Vector3.one * posInfo.size;
        model.transform.parent = transform;
        model.transform.localEulerAngles = posInfo.rotate;
    }


    /// <summary>
    /// Each upgrade effect method does nothing when its prefab is unassigned, and otherwise adds a
    /// new instance.
    /// </summary>
    public void PlayRoleUpgradeEffect()
    {
        if (roleUpgradeEffect == null)
            return;

        SetUpgradeEffectInfo(Instantiate(roleUpgradeEffect), roleUpgradePosInfo, m_modelParent);
    }

    public void PlayPetUpgradeEffect()
    {
        if (petUpgradeEffect == null)
            return;

        SetUpgradeEffectInfo(Instantiate(petUpgradeEffect), petUpgradePosInfo, m_modelParent);
    }

    public void PlayHatchEffect()
    {
        if (petHatchEffect == null)
            return;

        SetHatchEffectInfo(Instantiate(petHatchEffect), petHatchPosInfo, m_modelParent);
    }

    /// <summary>
    /// Unlike SetUpgradeEffectInfo, the effect stays under the given parent. A ParticleSystem on
    /// the root object is required because it is played directly.
    /// </summary>
    protected void SetHatchEffectInfo(GameObject model, PosInfo posInfo, Transform parent)
    {
        GameHelper.SetLayer(model, LayerMask.NameToLayer("UI"));
        model.transform.parent = parent;
        model.GetComponent<ParticleSystem>().Play();
        model.transform.localPosition = posInfo.pos;
        model.transform.localEulerAngles = posInfo.rotate;
        model.transform.localScale = Vector3.one * posInfo.size;

    }

    public void PlayRiderUpgradeEffect()
    {
        if (riderUpgradeEffect == null)
            return;

        SetUpgradeEffectInfo(Instantiate(riderUpgradeEffect), riderUpgradePosInfo, m_modelParent);
    }

    public void PlayWeaponUpgradeEffect()
    {
        if (weaponUpgradeEffect == null)
            return;

        SetUpgradeEffectInfo(Instantiate(weaponUpgradeEffect), weaponUpgradePosInfo, m_modelParent);
    }

    public void WeaponSkinRefresh()
    {
        if (skinSet != null)
        {
            skinSet.Refresh();
        }
    }
    
    /// <summary>
    /// Replays the current animation and, like Refresh, respects m_withAni. m_model must be set.
    /// </summary>
    public void RefreshAnim()
    {
        if (m_withAni)
        {
            RefreshAnimation();
        }
    }

    /// <summary>
    /// Sends tag-specific animation messages to the model. Every message uses DontRequireReceiver,
    /// so a model without the handler simply ignores it.
    /// </summary>
    protected void RefreshAnimation()
    {
        StopCoroutine("UpdateAnimation");
        switch (m_item.tag)
        {

            case "role":
                string roleAniName = m_isTouch ? "playTouch" : "playSelectRoleAni";
                if (m_isWithEquip != -100)
                {
                    // Builds "roleIndex_riderOffset_weaponFlag". Example: with Role at R, itemId
                    // R+2, m_isWithEquip equal to Rider+3 and a weapon equipped, the argument is
                    // "3_3_1".
                    m_model.SendMessage("playEquipedRoleIdle", (m_item.itemId - (int)ItemIDCustom.Role + 1) + "_" + (m_isWithEquip - (int)ItemIDCustom.Rider) + "_" + (WeaponManager.instance.curWeaponId > 0 ? 1 : 0), SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    // The argument is the item ID, then "_0_0_", then the role index. Example:
                    // itemId R+2 gives "(R+2)_0_0_3".
                    m_model.SendMessage(roleAniName, m_item.itemId + "_0_0_" + (m_item.itemId - (int)ItemIDCustom.Role + 1), SendMessageOptions.DontRequireReceiver);
                }
                m_model.SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
                Debug.Log("RefreshAnimation:  playSelectRoleAni  hideWaterParticle");
                break;
            case "pet":
                m_model.SendMessage("stopAllParticle", SendMessageOptions.DontRequireReceiver);
                m_model.SendMessage("UpdateSkin", m_item.Level, SendMessageOptions.DontRequireReceiver);
                // stopAllParticle is sent again after UpdateSkin, so particles running after the
                // skin update are stopped as well.
                m_model.SendMessage("stopAllParticle", SendMessageOptions.DontRequireReceiver);
                if (m_isWithEquip != -100)
                {
                    m_model.SendMessage("playEquipedIdle", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    if (m_isTouch)
                    {
                        m_model.SendMessage("playTouch", SendMessageOptions.DontRequireReceiver);
                    }
                    else
                    {
                        m_model.SendMessage("PlaySelectAnima", SendMessageOptions.DontRequireReceiver);
                    }
                }
                Debug.Log("UIModelHelper : RefreshAnimation");

                break;
            case "rider":
                m_model.SendMessage("UpdateSkin", m_item.Level, SendMessageOptions.DontRequireReceiver);
                if (m_isWithEquip != -100)
                {
                    m_model.SendMessage("playEquipedIdle", SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    m_model.SendMessage("PlaySelectAnima", SendMessageOptions.DontRequireReceiver);
                }
                break;
            // Weapons receive no animation message.
            case "weapon":


                break;
            case "ballonpackage":
                Debug.Log("宝箱无动画");

                break;
            // The remaining tags, including equipment, hat and backpack, which display the current
            // role, animate that role using the old role ID that RoleManager derives from its
            // itemID.
            default:
                RoleAttr attrs = RoleManager.instance.getRoleAttrsByItemID(RoleManager.instance.getCurRoleItemID());
                string aniName1 = m_isTouch ? "playTouch" : "playSelectRoleAni";
                m_model.SendMessage(aniName1, RoleManager.instance.getOldRoleID(attrs.itemID), SendMessageOptions.DontRequireReceiver);
                m_model.SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
                break;
        }
    }


    /// <summary>
    /// Coroutine that runs every two frames. When BRAREDORInterface reports no idle playing on the
    /// model, it sends playIdleAni with a random variant from 1 to 3, since the int overload of
    /// Random.Range excludes 4. StopCoroutine by name affects it only if it was started by name.
    /// </summary>
    IEnumerator UpdateAnimation()
    {
        while (true)
        {
            if (m_model != null)
            {
                if (!BRAREDORInterface.instance.mInf.IsIdlePlaying(m_model))
                {
                    m_model.SendMessage("playIdleAni", Random.Range(1, 4), SendMessageOptions.DontRequireReceiver);
                    Debug.Log("UIModelHelper UpdateAnimation  playIdleAni");
                }
            }

            yield return null;
            yield return null;
        }
    }

    /// <summary>
    /// Sends the item's index within its category as the idle variant: itemId minus the category's
    /// first ID, plus one. Example: a pet at Pet+1 sends 2. Any other tag sends 0.
    /// </summary>
    public void PlayIdleAni()
    {
        if (m_model != null)
        {
            int idleAni = 0;
            switch (m_item.tag)
            {
                case "role":
                    idleAni = m_item.itemId - (int)ItemIDCustom.Role + 1;
                    break;
                case "pet":
                    idleAni = m_item.itemId - (int)ItemIDCustom.Pet + 1;
                    break;
                case "rider":
                    idleAni = m_item.itemId - (int)ItemIDCustom.Rider + 1;
                    break;
                case "weapon":
                    idleAni = m_item.itemId - (int)ItemIDCustom.Weapon + 1;
                    break;
            }
            m_model.SendMessage("playIdleAni", idleAni, SendMessageOptions.DontRequireReceiver);
            Debug.Log("UIModelHelper UpdateAnimation  playIdleAni" );
        }
    }

    /// <summary>
    /// Only pets and riders get the level-up message, and m_model must be set for those tags.
    /// </summary>
    public void playUpgradeAnimation()
	{
		if (m_item == null)
			return;

		switch (m_item.tag)
		{
			case "pet":
			case "rider":
				m_model.SendMessage ("playLevelUp", SendMessageOptions.DontRequireReceiver);
				break;
			default:
				break;
		}
	}

    /// <summary>
    /// Replays the selection animation, for pets only. m_model must be set.
    /// </summary>
    public void PlayPetSelectAni()
    {
        switch (m_item.tag)
        {

            case "pet":
                m_model.SendMessage("PlaySelectAnima", SendMessageOptions.DontRequireReceiver);
                break;
        }
    }

    /// <summary>
    /// Sends the resurrection animation only to role models.
    /// </summary>
    public void PlayRoleResurrectionUIAni()
    {
        if (m_model!=null)
        {
            if (m_item.tag == "role")
            {
                m_model.SendMessage("PlayResurrectionUIAni", SendMessageOptions.DontRequireReceiver);
                
            }
        }
    }

    /// <summary>
    /// Follows the same load-or-fallback pattern as RefreshRider, using the fly equipment helper
    /// and its PosInfo pair.
    /// </summary>
    private void RefreshFlyEquipment()
    {
        GameObject model = null;
        PosInfo posinfo;
        ModelInfoItem info = GameModelHelper.getGameModelHelperByItemIDStart(ItemIDCustom.FlyEquipment).loadModle(m_item.itemId, m_isNextLevel, 0);
        if (info.modelObj != null)
        {
            model = info.modelObj;
            posinfo = flyEquipmentPos;
            SetModelInfo(model, posinfo, m_modelParent);
        }
        else
        {
            posinfo = defaultFlyEquipmentPos;
            SetModelInfo(info.spriteObj, posinfo);
        }
    }

    public void PlayFlyEquipmentUpgradeEffect()
    {
        if (flyEquipmentUpgradeEffect == null)
            return;

        SetUpgradeEffectInfo(Instantiate(flyEquipmentUpgradeEffect), flyEquipmentUpgradeInfo, m_modelParent);
    }

    /// <summary>
    /// Forwards the value to the model's PlayRoleUIFly handler. m_model must be set.
    /// </summary>
    public void PlayRoleUIFlyAnimation(int _flyEquipment)
    {
        m_model.SendMessage("PlayRoleUIFly", _flyEquipment, SendMessageOptions.DontRequireReceiver);
    }
}
