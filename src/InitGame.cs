/*
 * Keeps one persistent object whose Inspector context-menu actions open the main UI, reset pets,
 * roles, weapons and riders to starting values, force the push panel, and grant items or levels
 * taken from the two serialized fields.
 */
using UnityEngine;

internal class InitGame : MonoBehaviour
{
    public int item;
    public int LevelNum;
    public void Awake()
    {
        // Survives scene loads, so the actions stay available after the first scene.
        DontDestroyOnLoad(gameObject);
    }

    public void Start()
    {
    }

    [ContextMenu("show")]
    public void ShowMainUI()
    {
        UIManager.instance.ShowPanel("currentUI/MainUI");

    }

    [ContextMenu("重置宠物参数")]
    void resetPetAttribute()
    {
        // Covers ids 31 to 35, and the shown pet is cleared again on every pass.
        for (int i = 31; i < 36; ++i)
        {
            ItemManager.instance.UseItem(i, 1);
            PlayerUtils.Save("feedExp" + i, 0);
            ItemManager.instance.UpgradeItemTo(i, 0);
            PlayerUtils.Save("showPetId", -1);
            PetManager.instance.curPetId = -1;
        }
    }
    [ContextMenu("重置人物参数")]
    void resetRole()
    {
        // Role ids start at 100, so with three roles this visits 100, 101 and 102, and role 100
        // ends up selected.
        for (int i = 100; i < RoleManager.instance.getRoleCount() + 100; ++i)
        {
            ItemManager.instance.UpgradeItemTo(i, 1);
            PlayerUtils.Save("Strength" + i, "1,1,1");
            ItemManager.instance.UseItem(i, 1);
            RoleManager.instance.curRoleID = 100;
        }
    }
    [ContextMenu("重置武器参数")]
    void resetWeapon()
    {
        // Weapon ids are offset by the Weapon base value, just as role ids are offset by 100.
        for (int i = (int)ItemIDCustom.Weapon; i < WeaponManager.instance.getWeaponCount() + (int)ItemIDCustom.Weapon; ++i)
        {
            ItemManager.instance.UpgradeItemTo(i, 1);
            ItemManager.instance.UseItem(i, 1);
            WeaponManager.instance.curWeaponId = -1;
        }
    }

    [ContextMenu("重置坐骑参数")]
    void resetRider()
    {
        for (int i = (int)ItemIDCustom.Rider; i < RiderManager.instance.RiderCount + (int)ItemIDCustom.Rider; ++i)
        {
            ItemManager.instance.UpgradeItemTo(i, 1);
            ItemManager.instance.UseItem(i, 1);
            PlayerUtils.Save("feedExp" + i, 0);
            RiderManager.instance.curRiderId = -1;
        }
    }

    [ContextMenu("推送")]
    public void showPush()
    {
        // Sets the push-coins value to 1 before requesting the panel.
        GameDataManager.setVal(G_DataType.PUSH_COINS, 1);
        PushUI.TryShowPushPanel(true);
    }

    [ContextMenu("获取物品")]
    public void getItem()
    {
        // Adds 50 of whatever id is set in the item field.
        ItemManager.instance.AddItem(item, 50);
    }

    [ContextMenu("解锁关卡")]
    public void unlock()
    {
        ItemManager.instance.AddItem(ItemIDCustom.GameLevel, LevelNum);
    }
}
