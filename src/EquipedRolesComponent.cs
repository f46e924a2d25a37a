/*
 * Shows the currently equipped item for one EquipType as an icon slot, or a pulsing get image when
 * nothing is equipped. Refresh takes the ID from OverrideID or from the matching manager's current
 * ID, with -1 meaning empty. The pulse is a DOTween fade looping as a yoyo and held for TweenDelay
 * after each full cycle. Depending on FunctionType the button either opens the full selection
 * panel for the type or shows EquipIconsListUI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using DG;
using ValbeVo;

public enum EquipedRolesComponetsFunction
{
    返回界面选择, 出现列表选择
}
public class EquipedRolesComponent : MonoBehaviour
{
    public EquipedRolesComponetsFunction FunctionType = EquipedRolesComponetsFunction.返回界面选择;
    public static EquipType EquipFrom;

    public EquipType type;
    public Button GetButton;
    public Image RoleIcon;
    public Image GetImage;
    public Ease TweenEase;
    public float TweenDelay = 1;
    public float TweenDuration = 1;
    public float TweenFadeToValue = 0.2f;
    /// <summary>
    /// When not -1, Refresh shows this ID instead of the manager's current one; OnGetPcakage resets
    /// it to -1 when the type's package arrives.
    /// </summary>
    [HideInInspector]
    public int OverrideID = -1;



    public void Start()
    { 	
        Refresh();
    }

    private Tweener tween;
    /// <summary>
    /// Counts finished yoyo steps of the tween; reset to 0 each time the empty state is shown.
    /// </summary>
    private int i = 0;

    private void Refresh()
    {
        int id;
        if (OverrideID != -1)
            id = OverrideID;
        else
            switch (type)
            {
                case EquipType.人物:
                    id = RoleManager.instance.curRoleID;
                    break;
                case EquipType.宠物:
                    id = PetManager.instance.curPetId;
                    break;
                case EquipType.坐骑:
                    id = RiderManager.instance.curRiderId;
                    break;
                case EquipType.装备:
                    id = WeaponManager.instance.curWeaponId;
                    break;
                default:
                    id = -1;
                    break;
            }
        // An ID of -1, from nothing equipped or an EquipType with no case above, switches to the
        // pulsing get image.
        if (id == -1)
        {
            RoleIcon.gameObject.SetActive(false);
            GetImage.gameObject.SetActive(true);
            i = 0;
            
            // The tween is built once and reused, so later empty refreshes only resume it.
            if (tween != null)
            {
                tween.Play();
            }
            else
            {
                // Fades from alpha 1 to TweenFadeToValue and back forever; every second step, one
                // fade-out plus one fade-in, starts pauseAni. Example: steps raise i to 1, 2, 3,
                // 4, and the hold happens after 2 and 4.
                tween = GetImage.DOFade(TweenFadeToValue, TweenDuration)
                    .SetLoops(-1, LoopType.Yoyo)
                    .SetEase(TweenEase)
                    .OnStepComplete(() => { if (++i % 2 == 0) StartCoroutine(pauseAni()); })
                    .ChangeStartValue(1);
            }
        }
        else
        {
            GetImage.gameObject.SetActive(false);
            RoleIcon.gameObject.SetActive(true);
            ImageUtil.SetSprite(RoleIcon, ItemManager.instance.GetItem(id).spriteName);
        }
    }
    /// <summary>
    /// Holds the fade for TweenDelay seconds between cycles; it runs as a coroutine on this
    /// component, so deactivating the GameObject stops it mid-wait.
    /// </summary>
    private IEnumerator pauseAni()
    {
        tween.Pause();
        yield return new WaitForSeconds(TweenDelay);
        tween.Play();
    }

    /// <summary>
    /// Listeners follow enable and disable, so package events refresh this slot only while it is
    /// active.
    /// </summary>
    public void OnEnable()
    {
        PackageManager.instance.OnGetPackage.AddListener(OnGetPcakage);
        GetButton.onClick.AddListener(OnButtonClicked);
        
    }
    public void OnDisable()
    {
        PackageManager.instance.OnGetPackage.RemoveListener(OnGetPcakage);
        tween.Pause();
        GetButton.onClick.RemoveListener(OnButtonClicked);
    }

    /// <summary>
    /// Each listed package ID clears any override for the matching EquipType and redraws from the
    /// manager's current ID.
    /// </summary>
    private void OnGetPcakage(int packageID, bool isTimeLimited)
    {
        if (type == EquipType.人物 && packageID == 122)
        {
            OverrideID = -1;
            Refresh();
        }
        if (type == EquipType.宠物 && packageID == 123)
        {
            OverrideID = -1;
            Refresh();
        }
        if (type == EquipType.坐骑 && packageID == 130)
        {
            OverrideID = -1;
            Refresh();
        }
        if (type == EquipType.装备 && packageID == 131)
        {
            OverrideID = -1;
            Refresh();
        }
    }

    /// <summary>
    /// Draws the item's sprite only when its tag matches this slot's EquipType, leaving OverrideID
    /// and the tween untouched; tags other than the four shown change nothing.
    /// </summary>
    private void RefreshEquip(int ItemID)
    {
        switch (ItemManager.instance.GetItem(ItemID).tag)
        {
            case "role":
                if (type == EquipType.人物)
                {
                    GetImage.gameObject.SetActive(false);
                    RoleIcon.gameObject.SetActive(true);
                    ImageUtil.SetSprite(RoleIcon, ItemManager.instance.GetItem(ItemID).spriteName);
                }
                break;
            case "pet":
                if (type == EquipType.宠物)
                {
                    GetImage.gameObject.SetActive(false);
                    RoleIcon.gameObject.SetActive(true);
                    ImageUtil.SetSprite(RoleIcon, ItemManager.instance.GetItem(ItemID).spriteName);
                }
                break;
            case "rider":
                if (type == EquipType.坐骑)
                {
                    GetImage.gameObject.SetActive(false);
                    RoleIcon.gameObject.SetActive(true);
                    ImageUtil.SetSprite(RoleIcon, ItemManager.instance.GetItem(ItemID).spriteName);
                }
                break;
            case "weapon":
                if (type == EquipType.装备)
                {
                    GetImage.gameObject.SetActive(false);
                    RoleIcon.gameObject.SetActive(true);
                    ImageUtil.SetSprite(RoleIcon, ItemManager.instance.GetItem(ItemID).spriteName);
                }
                break;
        }
    }
    public void OnDestroy()
    {
        tween.Kill(false);
    }

    public void OnButtonClicked()
    {
        if (FunctionType == EquipedRolesComponetsFunction.返回界面选择)
        {
            BackToChoose();
            return;
        }
        if (FunctionType == EquipedRolesComponetsFunction.出现列表选择)
        {
            ShowEquipList();
        }
    }

    public static bool isBackToChoose = false;

    /// <summary>
    /// EquipFrom and isBackToChoose are static and are set before the panel opens, so the opened
    /// panel can read which slot sent the player there.
    /// </summary>
    private void BackToChoose()
    {
        isBackToChoose = true;
        UIManager.instance.HidePanel(UIPanelNames.FightPrepareUI, false);
        EquipFrom = type;
        switch (type)
        {
            case EquipType.人物:
				{
					AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面","人物按钮","");
                    UIManager.instance.ShowPanel(UIPanelNames.RoleUI);
                    break;
				}
            case EquipType.宠物:
				{
					AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面","宠物按钮","");
                    UIManager.instance.ShowPanel(UIPanelNames.PetUI);
                    break;
				}
			case EquipType.坐骑:
				{
					AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面","坐骑按钮","");
                    UIManager.instance.ShowPanel(UIPanelNames.RiderUI);
                    break;
				}
			case EquipType.装备:
				{
					AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面","武器按钮","");
                    UIManager.instance.ShowPanel(UIPanelNames.WeaponUI);
                    break;
				}
        }
    }

    /// <summary>
    /// Like EquipIcon.OnClick, ignores the click while the shared EquipIconsList tween is playing,
    /// then logs the same events as BackToChoose before showing the list.
    /// </summary>
    private void ShowEquipList()
    {
        if (EquipIconsList.playingTween != null && EquipIconsList.playingTween.IsPlaying())
            return;
        switch (type)
        {
            case EquipType.人物:
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面","人物按钮","");
                    break;
                }
            case EquipType.宠物:
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面","宠物按钮","");
                    break;
                }
            case EquipType.坐骑:
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面","坐骑按钮","");
                    break;
                }
            case EquipType.装备:
                {
                    AldeniaManager.instance.logSender.SendPageLog(false, "关卡详情界面","武器按钮","");
                    break;
                }
        }
        EquipIconsListUI.Show(type);
    }
}
