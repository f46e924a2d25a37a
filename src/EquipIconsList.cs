/*
 * Builds a panel of selectable icons for one EquipType, creating one EquipIcon per ID from a base
 * custom ID up to the matching manager's count. Every built list goes into a static registry so
 * HideOther can hide lists of other types. show builds icons only on its first call; later calls
 * only toggle visibility through ShowAni. ShowAni keeps an active count shared by all instances,
 * and Hide also closes the EquipIconsListUI panel while it is active.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class EquipIconsList : MonoBehaviour
{
    public GameObject EquipIconPrefab;

    public Text titleText;

    private EquipType type;

    private List<GameObject> IconList;

    public DOTweenAnimation ShowTweenAni;

    public DOTweenAnimation HideTweenAni;

	/// <summary>
	/// Registry of lists built at least once; entries join in show and leave in OnDestroy.
	/// </summary>
	private static List<EquipIconsList> IconlistList= new List<EquipIconsList>();

	private Tween tween;

	public static Tween playingTween;

	/// <summary>
	/// Shared by all instances: raised on each show through ShowAni and lowered on each hide that
	/// isHiding does not block.
	/// </summary>
	public static int curActiveCount;
				
	protected bool isHiding=false;

    public void show(EquipType type)
    {
		// A null IconList marks the first call, and only then are icons built and the type
		// recorded. A later call with another type keeps the first type's icons and only shows the
		// list if it is inactive or hides it if it is active.
		if(IconList == null){
			IconList = new List<GameObject> ();
			ShowAni (true);
			IconlistList.Add (this);
		}else{
			ShowAni (!gameObject.activeInHierarchy);
			return;
		}

        this.type = type;
        // IDs run from LowID to LowID + HighID - 1, so a base of 100 and a count of 3 gives icons
        // 100, 101 and 102. ItemID selects the item checked below and offered by the push panel.
        int LowID = 0;
        int HighID = 0;
        int ItemID = 0;
        titleText.text = "请选择" + type;
        switch (type)
        {
            case EquipType.人物:
                LowID = (int)ItemIDCustom.Role;
                ItemID = 122;
                HighID = RoleManager.instance.getRoleCount();
                break;
            case EquipType.宠物:
                LowID = (int)ItemIDCustom.Pet;
                ItemID = 123;
                HighID = PetManager.instance.getPetAttributeCount();
                break;
            case EquipType.坐骑:
                LowID = (int)ItemIDCustom.Rider;
                ItemID = 130;
                HighID = RiderManager.instance.getRiderCount();
                break;
            case EquipType.装备:
                LowID = (int)ItemIDCustom.Weapon;
                ItemID = 131;
                HighID = WeaponManager.instance.getWeaponCount();
                break;
        } 
        GameObject oj;
        for (int i = 0; i < HighID; i++)
        {
            // For pets, ID 35 gets no icon, so the pet list holds one icon fewer than the count
            // whenever 35 falls in range.
            if (type == EquipType.宠物 && (LowID + i) == 35)
                continue;
            oj = Instantiate(EquipIconPrefab);
            // The parent is set before scale and position are reset, so both values apply in the
            // list's local space.
            oj.transform.parent = this.transform;
            oj.transform.localScale = Vector3.one;
            oj.transform.localPosition = Vector3.zero;
            oj.GetComponent<EquipIcon>().Init(LowID+i,type);
            IconList.Add(oj);
        }

        // flag is true when at least one of the type's item is held or every entry of the type is
        // owned. The push panel is initialised with ItemID only when both checks fail; otherwise
        // it is hidden.
        bool flag = false;
        switch (type)
        {
            case EquipType.人物:
                flag = (ItemManager.instance.GetItem(ItemID).Count > 0) || (RoleManager.instance.isAllRoleGot());
                break;
            case EquipType.宠物:
                flag = (ItemManager.instance.GetItem(ItemID).Count > 0) || (PetManager.instance.IsAllPetGot());
                break;
            case EquipType.坐骑:
                flag = (ItemManager.instance.GetItem(ItemID).Count > 0) || (RiderManager.instance.isAllRiderGot());
                break;
            case EquipType.装备:
                flag = (ItemManager.instance.GetItem(ItemID).Count > 0) || (WeaponManager.instance.isAllWeaponGot());
                break;
        } 
        if (!flag)
        {
            EquipIconsListUI.instacne.HorizontalPackagePushItem.InitPackage(ItemID);
        }
        else
        {
            EquipIconsListUI.instacne.HorizontalPackagePushItem.Hide();
        }
    }

    public static void HideOther(EquipType type)
    {
        // Only registered lists are visited, so a list that was never shown is untouched.
        foreach(EquipIconsList item in IconlistList){
            if(item.type != type)
                item.Hide();
        }
    }

    public void Hide()
    {
        // Returning early for an inactive list stops curActiveCount from being lowered again for a
        // list that is already hidden.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (EquipIconsListUI.instacne != null && EquipIconsListUI.instacne.gameObject.activeInHierarchy)
        {
            EquipIconsListUI.instacne.OnClose();
        }
        ShowAni(false);
    }

	public void ShowAni(bool isShow){
		if(isShow){
			curActiveCount += 1;
			isHiding = false;
			gameObject.SetActive(true);
			playingTween = tween;
		}else{
			// isHiding blocks a second decrement while a hide is already counted. It is cleared on
			// the next show, or at once when other lists remain active.
			if(isHiding)	return;
			isHiding = true;
			curActiveCount -= 1;
			if(curActiveCount > 0){
				isHiding = false;
                gameObject.SetActive(false);
			}
            gameObject.SetActive(false);
			playingTween = tween;
		}
	}

    /// <summary>
    /// 检查是否要关闭界面
    /// </summary>
    public void CheckIsClosePackage()
    {
        // When the icon count reaches the manager's count and every entry of the type is owned,
        // the last icon's object is destroyed, and its entry stays in IconList.
        switch (type)
        {
            case EquipType.人物:
                if (IconList.Count >= RoleManager.instance.getRoleCount())
                {
                    if (RoleManager.instance.isAllRoleGot())
                    {
                        Destroy(IconList[IconList.Count - 1]);
                    }
                }
                break;
            case EquipType.宠物:
                if (IconList.Count >= PetManager.instance.getPetAttributeCount())
                {
                    if (PetManager.instance.IsAllPetGot())
                    {
                        Destroy(IconList[IconList.Count - 1]);
                    }
                
                }
                break;
            case EquipType.坐骑:
                if (IconList.Count >= RiderManager.instance.getRiderCount())
                {
                    if (RiderManager.instance.isAllRiderGot())
                    {
                        Destroy(IconList[IconList.Count - 1]);
                    }
                
                }
                break;
            case EquipType.装备:
                if (IconList.Count >= WeaponManager.instance.getWeaponCount())
                {
                    if (WeaponManager.instance.isAllWeaponGot())
                    {
                        Destroy(IconList[IconList.Count - 1]);
                    }
                
                }
                break;
        }  
    }

	public void OnDestroy(){
		// Removing the entry on destroy keeps HideOther from calling Hide on a destroyed list.
		if(IconlistList.Contains(this)){
			IconlistList.Remove(this);
		}
	}
}
