using UnityEngine;

/// <summary>
/// Shared model view of the legacy menus (UIMain, UIBackpack, EquipmentUI, UIShip). It is its own
/// panel behind the menu that uses it; the menus hand it the item to show and the effects to play.
/// </summary>
public class UIModelShow : MonoBehaviour
{
    private const string c_name = "UIModelShow";
    private static UIModelShow s_instance;

    public UIModelHelper m_modelHelper;

    public static UIModelShow instance
    {
        get { return s_instance; }
    }

    public void Awake()
    {
        s_instance = this;
    }

    /// <summary>
    /// priority is the UIManager priority; -1 puts the view behind the menus shown at 0.
    /// </summary>
    public static void Show(int priority)
    {
        UIManager.instance.ShowPanel(c_name, priority);
    }

    public static void Hide()
    {
        UIManager.instance.HidePanel(c_name);
    }

    public void init(Item item)
    {
        m_modelHelper.init(item, false, EggState.Hatched);
    }

    public void PlayTreasureAnimation(CallBack_Void callback)
    {
        m_modelHelper.PlayTreasureAnimation(callback);
    }

    public void PlayRoleUpgradeEffect()
    {
        m_modelHelper.PlayRoleUpgradeEffect();
    }
}
