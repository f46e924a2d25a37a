/*
 * Shows one of two skins, with matching effects, for the weapon in WeaponId, refreshing each time
 * the object is enabled. The first skin is for an owned weapon not yet fully fed; the second is
 * for an unowned or fully fed one. Without DataController.instance the first skin is shown, and
 * ShowMaxLevelSkin forces the second.
 */
using UnityEngine;
using System.Collections;

public class WeaponSkinSet : MonoBehaviour {
	public GameObject SkinOne;
	public GameObject SkinTwo;
    public GameObject EffectOne;
    public GameObject EffectTwe;
	public int WeaponId;
    private Animator ani;
	
	public void OnEnable()
	{
		Refresh();
	}

	public void Refresh()
	{
		//如果存在数据管理器的话，则使用新系统进行判断
		if(DataController.instance != null)
		{
			Weapon tmpWeaponAttribute = WeaponManager.instance.getWeapon(WeaponId);
			if (SkinOne != null)
			{
                // Each object asks IsShowOneSkin again, so skins and effects all follow the same
                // ownership and feed state.
                SkinOne.SetActive(IsShowOneSkin());
			}
			else
			{
				// A missing skin is only logged; the remaining objects still update.
				Debug.LogError("没有SkinOne");
			}
			
			if (SkinTwo != null)
			{
                SkinTwo.SetActive(!IsShowOneSkin());
            }
			else
			{
				Debug.LogError("没有SkinTwo");
			}
			
			if (EffectOne != null)
			{
                EffectOne.SetActive(IsShowOneSkin());
			}
			if (EffectTwe != null)
			{
                EffectTwe.SetActive(!IsShowOneSkin());
			}
		}
		else
		{
			if (SkinOne)
			{
				SkinOne.SetActive(true);
			}
			if (SkinTwo)
			{
				SkinTwo.SetActive(false);
			}
			if (EffectOne)
			{
				EffectOne.SetActive(true);
			}
			if (EffectTwe)
			{
				EffectTwe.SetActive(false);
			}
		}
	}

    /// <summary>
    /// Holds the Start parameter at 1 for one frame, then resets it to 0.
    /// </summary>
    IEnumerator ShowWeaponAni()
    {
        ani.SetInteger("Start", 1);
        yield return 1;
        ani.SetInteger("Start", 0);
    }

    /// <summary>
    /// Missing config logs and returns true, showing the first skin; an unowned weapon shows the
    /// second; an owned one switches to the second only once isMaxExp is true.
    /// </summary>
    public bool IsShowOneSkin()
    {
        Weapon tmpWeaponAttribute = WeaponManager.instance.getWeapon(WeaponId);
        if (tmpWeaponAttribute == null)
        {
            Debug.LogError("未获取到武器ID为" + WeaponId + "的数据");
            return true;
        }
        else
        {
            if (tmpWeaponAttribute.isGet())
            {
                if (tmpWeaponAttribute.isMaxExp)
                    return false;
                else
                    return true;
            }
            else
            {
                return false;
            }
        }
    }

	#region 对象池调用方法集

	public void ShowMaxLevelSkin()
	{
		if (SkinOne)
		{
			SkinOne.SetActive(false);
		}
		if (SkinTwo)
		{
			SkinTwo.SetActive(true);
		}
		if (EffectOne)
		{
			EffectOne.SetActive(false);
		}
		if (EffectTwe)
		{
			EffectTwe.SetActive(true);
		}
	}

	#endregion
}
