/*
 * Opens the EquipIconsListUI panel through UIManager and hands the requested type to its
 * EquipIconsList. Awake stores the instance in a static field that EquipIconsList uses to reach
 * the push panel and to close this panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class EquipIconsListUI : IptvPanel 
{
    public static EquipIconsListUI instacne;


    public HorizontalPackagePush HorizontalPackagePushItem;

    public EquipIconsList list; 
    
    public PayPosCustom pos;

	public void Awake()
    {
        instacne = this;
    }
    public static void Show(EquipType type)
    {
        UIManager.instance.ShowPanel(UIPanelNames.EquipIconsListUI);      
        instacne.ShowList(type);
    } 
    
    public void ShowList(EquipType type)
    {
        list.show(type);
		Debug.Log(list);
    }

    private void OnCloseBtnClick()
    {
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.EquipIconsListUI);
    }

}
