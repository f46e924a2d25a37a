/*
 * Fills one trial-role entry with the role's item icon and its usable time in hours.
 */
using UnityEngine;
using UnityEngine.UI;

/*
 * @Description  角色试用道具显示类
 */
public class ShowRoleTimeItem : MonoBehaviour
{
    public Image RoleImage;//角色图标
    public Text RoleTime;//角色可使用时间（单位：小时）
    //初始化
    public void Init(int roleId, int canUseTime)
    {
        ImageUtil.SetSprite(RoleImage, ItemManager.instance.GetItem(roleId).spriteName);
        RoleTime.text = canUseTime + "小时";
    }
}
