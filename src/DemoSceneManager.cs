/*
 * Drives a scene that stays loaded across scene changes and shows the selected role, weapon, pet,
 * rider or flying equipment as 3D models. It turns the camera between a role view and a fight
 * view. MoveCameraToFightUI passes an item ID to SetShowModel, which picks a display path from the
 * item's tag and loads the model through m_UIModelHelper. The role path then hangs the current
 * weapon on a named bone through m_WeaponModelHelp. The flying-equipment path loads a rider role
 * into m_FlyEquipmentModelHelp and mounts the equipment on it.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine.UI;

public class DemoSceneManager : MonoBehaviour {

    public  float m_RotateTime = 1f;

    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject, so every
    /// caller reaches the same manager across scene loads.
    /// </summary>
    public static DemoSceneManager instance;

    public GameObject m_Camera;

    public Transform m_ModelFather;
    public UIModelHelper m_UIModelHelper;
    public Vector3 m_ModelFatherPos = new Vector3(0f, 0.08f, 5.46f);
    public Vector3 m_RotateTarget;
    public Vector3 m_RotateStart;

    public DOTweenAnimation m_WeaponAnim;
    public UIModelHelper m_WeaponModelHelp;
    /// <summary>
    /// Indexed by the current role ID minus ItemIDCustom.Role; each entry gives the weapon's local
    /// position, uniform size and Euler rotation on that role.
    /// </summary>
    public PosInfo[] m_WeaponPosInfo;

    public GameObject objContent;

    public UIModelHelper m_FlyEquipmentModelHelp;

    //飞机展示的角色ID 下标：飞机Id - 2500， 值：对应角色Id
    public List<int> m_FlyShowRoleId = new List<int>();
    [DortanorInspectorLabel("熊模型的武器父节点")]
    string WeaponBoneOnRole1 = "weaponParent";
    [DortanorInspectorLabel("老虎的武器父节点")]
    string WeaponBoneOnRole2 = "Bone_fazhang_zuoshou2";

    /// <summary>
    /// Bone name searched for by ShowWeaponModel; CheckWeaponFatherName fills it from one of the
    /// two fields above before each search, so role 102 uses the second name and every other role
    /// the first.
    /// </summary>
    string WeaponBonOnRole = "";
    int cur_WeaponId = -1;

    int cur_RoleId = -1;

    FightUIShowType m_FightUIShowType = FightUIShowType.RoleWithWeapon;
    #region public function

    void Awake()
    {
        if(instance!=null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

	//设置模型容器和下载按钮
    public void SetObject(Image _defaultImage, Button _downLoadButton)
    {
        // Each call adds DownloadCurModel to the button's click listeners again, so calling twice
        // with one button runs it twice per click.
        m_UIModelHelper.defaultSprite = _defaultImage;
        m_UIModelHelper.downloadButton = _downLoadButton.gameObject;
        m_UIModelHelper.Download = _downLoadButton;
        m_UIModelHelper.Download.onClick.AddListener(m_UIModelHelper.DownloadCurModel);
    }

	/// <summary>
    /// 镜头移动到fight界面
	/// </summary>
    public void MoveCameraToFightUI(int _showId)
    {

        SetShowModel(_showId);

        // DOTween rotates to the Euler angles in m_RotateTarget over m_RotateTime seconds; the
        // model is chosen first, before the turn begins.
        m_Camera.transform.DORotate(m_RotateTarget, m_RotateTime);
    }

    /// <summary>
    /// 镜头还原到角色Ui界面
    /// </summary>
    public void MoveCameraToRoleUI()
    {
        // The flying-equipment model is removed before the camera turns back to m_RotateStart.
        HideFlyEquipment();
        m_Camera.transform.DORotate(m_RotateStart, m_RotateTime);
    }

    public void StartPlayWeaponAnim()
    {
        m_WeaponAnim.DOPlay();
    }

    public void StopPlayWeaponAnim()
    {
        m_WeaponAnim.DOPause();
        // Pausing leaves the tween where it stopped, so the model container is put back at
        // m_ModelFatherPos.
        m_ModelFather.transform.localPosition = m_ModelFatherPos;
    }

    //重新默认展示模型
    public void ShowRoleModel()
    {
        cur_RoleId = RoleManager.instance.curRoleID;

        m_UIModelHelper.init(cur_RoleId, false, false, false, -100);
        ShowWeaponModel();
    }

    public void HideWeapon()
    {
        cur_RoleId = RoleManager.instance.curRoleID;
        if (m_UIModelHelper.m_model != null)
        {
            // The message argument is the role ID, then "_0_0_", then the role's 1-based offset
            // from ItemIDCustom.Role; a role ID of ItemIDCustom.Role + 1 ends in "_0_0_2".
            // Receivers are optional.
            m_UIModelHelper.m_model.SendMessage("playSelectRoleAni", cur_RoleId + "_0_0_" + (cur_RoleId - (int)ItemIDCustom.Role + 1), SendMessageOptions.DontRequireReceiver);
        }
        if (m_WeaponModelHelp.m_model != null)
        {
            Destroy(m_WeaponModelHelp.m_model);
        }
    }
    void ShowWeaponModel()
    {
        cur_WeaponId = WeaponManager.instance.curWeaponId;
        CheckWeaponFatherName();
        // Weapon IDs of zero or less, including the starting -1, mean no weapon, and mounting is
        // skipped.
        if (cur_WeaponId > 0)
        {
            Transform[] AllTans = m_UIModelHelper.m_modelParent.GetComponentsInChildren<Transform>();
            for (int i = 0; i < AllTans.Length; i++)
            {
                if (AllTans[i].name == WeaponBonOnRole)
                {
                    m_WeaponModelHelp.m_modelParent = AllTans[i];
                    break;
                }
            }
            // Logs an error and stops before creating the weapon when no parent transform is set.
            if (m_WeaponModelHelp.m_modelParent == null)
            {
                Debug.LogError("dont find weapon father");
                return;
            }
            m_WeaponModelHelp.init(cur_WeaponId, false, false, false, 0);
            // Placement comes from m_WeaponPosInfo at the role's offset from ItemIDCustom.Role;
            // size is one number turned into an even scale, so size 2 gives (2, 2, 2).
            m_WeaponModelHelp.m_model.transform.localPosition = m_WeaponPosInfo[RoleManager.instance.curRoleID - (int)ItemIDCustom.Role].pos;
            m_WeaponModelHelp.m_model.transform.localScale = m_WeaponPosInfo[RoleManager.instance.curRoleID - (int)ItemIDCustom.Role].size * Vector3.one;
            m_WeaponModelHelp.m_model.transform.localRotation = Quaternion.Euler(m_WeaponPosInfo[RoleManager.instance.curRoleID - (int)ItemIDCustom.Role].rotate);
            m_UIModelHelper.m_model.SendMessage("PlayEquipWeaponRoleIdle",SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// 检查武器父节点是哪个
    /// </summary>
    void CheckWeaponFatherName()
    {
        int roleId = RoleManager.instance.curRoleID;
        if (roleId == 102)
        {
            WeaponBonOnRole = WeaponBoneOnRole2;
        }
        else
        {
            WeaponBonOnRole = WeaponBoneOnRole1;
        }
    }
    //界面切换显示/隐藏
    public void IsShowDemoScene(bool _isShow)
    {
        objContent.SetActive(_isShow);
    }

    #endregion

    #region private function

    private Item cur_PushItem = null;

    //设置展示模型
    void SetShowModel(int _id)
    {
        // The item's tag picks the display path: role, flyequipment, pet or rider; any other tag
        // logs an error yet still loads the item model the way pet and rider do.
        cur_PushItem = ItemManager.instance.GetItem(_id);
        if (cur_PushItem.tag.CompareTo("role") == 0)
        {
            ShowRoleModel();
            m_FightUIShowType = FightUIShowType.RoleWithWeapon;
        }
        else if (cur_PushItem.tag.CompareTo("flyequipment") == 0)
        {
            ShowFlyEquipment(_id, m_FlyShowRoleId[_id - (int)ItemIDCustom.FlyEquipment]);
            
            m_FightUIShowType = FightUIShowType.RoleWithFly;
        }
        else
        {
            if (cur_PushItem.tag.CompareTo("pet") == 0)
            {
                m_FightUIShowType = FightUIShowType.Pet;
            }
            else if (cur_PushItem.tag.CompareTo("rider") == 0)
            {
                m_FightUIShowType = FightUIShowType.Rider;
            }
            else
            {
                Debug.LogError("wrong");
            }
            m_UIModelHelper.init(_id, false, false, true, -100);
        }
    }

    //展示角色飞行装备
    public void ShowFlyEquipment(int _flyEquipmentId, int _roleId)
    {
        // The rider role model loads into its own helper first, because the equipment's mount node
        // and animator are taken from it below.
        m_FlyEquipmentModelHelp.init(_roleId, false, false, false, -100);

        FlyEquipmentFatherControl animFather = m_FlyEquipmentModelHelp.m_model.transform.GetComponentInChildren<FlyEquipmentFatherControl>();
        // IDs below 2500 are moved into the 2500 range first, for example 3 becomes 2503.
        if(_flyEquipmentId<(int)ItemIDCustom.FlyEquipment)
        {
            _flyEquipmentId = _flyEquipmentId + (int)ItemIDCustom.FlyEquipment;
        }
        // The animation number is the ID minus 2499, so ID 2500 plays animation 1.
        m_FlyEquipmentModelHelp.PlayRoleUIFlyAnimation(_flyEquipmentId - (int)ItemIDCustom.FlyEquipment + 1);

        // After the ID is moved into range, it loads the equipment model into the main helper;
        // that model's first child must carry FlyEquipmentModelControl.
        m_UIModelHelper.init(_flyEquipmentId, false, false, true, -100);

        Transform local = m_UIModelHelper.m_model.transform.GetChild(0);
        FlyEquipmentModelControl control = local.gameObject.GetComponent<FlyEquipmentModelControl>();

		control.Is_Game = false;
	    Transform flyTrans = m_UIModelHelper.m_model.transform;

		// The Animator comes from the first child of the rider model, and the rider's role type
		// comes from RoleManager.
		control.PlayFlyEquipmentUIAnim(m_FlyEquipmentModelHelp.m_model.transform.GetChild(0).GetComponent<Animator>(), RoleManager.instance.getRoleAttr(_roleId).roleType);

        Transform t_FlyTrans = animFather.GetFlyEquipmentPosAndScale(control.equipNodeName);
        // With a node name, the equipment becomes a sibling of that node and copies its local
        // position and rotation, while the mesh takes its scale; without one, it sits directly
        // under the returned transform with zero offsets.
        if (!string.IsNullOrEmpty(control.equipNodeName))
        {
            flyTrans.parent = t_FlyTrans.parent;
            flyTrans.localPosition = t_FlyTrans.localPosition;
            flyTrans.localRotation = t_FlyTrans.localRotation;
            flyTrans.localScale = Vector3.one;
            if(control.transModelMesh != null)
            {
                control.transModelMesh.localScale = t_FlyTrans.localScale;
            }
        }
        else
        {
            flyTrans.parent = t_FlyTrans;
            flyTrans.localPosition = Vector3.zero;
            flyTrans.localEulerAngles = Vector3.zero;
            flyTrans.localScale = Vector3.one;
            if (control.transModelMesh != null)
            {
                control.transModelMesh.localScale = Vector3.one;
            }
        }
    }

    public void HideFlyEquipment()
    {
        if(m_FlyEquipmentModelHelp.m_model != null)
        {
            Destroy(m_FlyEquipmentModelHelp.m_model);
            // Destroy takes effect at frame end, so the reference is cleared here to let later
            // checks see no model at once.
            m_FlyEquipmentModelHelp.m_model = null;
        }
    }
    #endregion
}
