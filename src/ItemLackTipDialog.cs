/*
 * Tells the player which items they lack and sends them to level selection to collect them. The
 * static ShowLackItemTipDialog overloads store the item list and flags in static fields and then
 * open the panel. Start builds the tip text from those fields, and confirm hands the list to
 * LevelChooseUI before hiding the shop, pet, rider, weapon and role panels.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ItemLackTipDialog : IptvPanel {

    public Button ConfirmButton;
    public Button CancleButton;
    public Text TipText;
    
    /// <summary>
    /// Set by ShowLackItemTipDialog and cleared in OnDisable, so each display needs a fresh call to
    /// provide items.
    /// </summary>
    private static List<int> _LackItemsBackup;
	private static bool isShowLackText;
	private static bool isAllLevelCanCollect;
	public void Start () 
    {
		// When every level can collect the item, a fixed message is shown and the item list is not
		// read.
		if (isAllLevelCanCollect) {
			TipText.text = "所有关卡均可收集该物品。";
		} else {
			string text = "";
			// The lack wording goes before the item names with an extra collect phrase after them,
			// while the other mode puts only the collect phrase in front. Each name gets its own
			// color tag, and a final full stop is added.
			if (isShowLackText) {
				text = "缺少物品";
			} else {
				text = "立即去收集";
			}


			foreach (int item in _LackItemsBackup) {
				text += "<color=#39A4FDFF> " + ItemManager.instance.GetItem (item).name + " </color>";
			}
			if (isShowLackText) {
				text += " 立即去收集";
			}
			TipText.text = text + "。";
		}
    }

    public override void OnEnable()
    {
        base.OnEnable();
        ConfirmButton.onClick.AddListener(OnConfirmButtonClicked);
        CancleButton.onClick.AddListener(OnCloseButtonClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        _LackItemsBackup = null;
        ConfirmButton.onClick.RemoveListener(OnConfirmButtonClicked);
        CancleButton.onClick.RemoveListener(OnCloseButtonClicked);
    }

    private void OnConfirmButtonClicked()
    {
		// In the all-levels case HightLightCollectItems is left unchanged.
		if (!isAllLevelCanCollect) {
			LevelChooseUI.HightLightCollectItems = _LackItemsBackup;
		}
        UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI, 0);
        UIManager.instance.HidePanel(UIPanelNames.ItemLackTipDialog, true);
        UIManager.instance.HidePanel(UIPanelNames.ShopModeUI, true);
        UIManager.instance.HidePanel(UIPanelNames.PetUI, true);
        UIManager.instance.HidePanel(UIPanelNames.RiderUI, true);
        UIManager.instance.HidePanel(UIPanelNames.WeaponUI, true);
        UIManager.instance.HidePanel(UIPanelNames.RoleUI, true);
    }

    private void OnCloseButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.ItemLackTipDialog, true);
    }

    void OnClose()
    {
        OnCloseButtonClicked();
    }

	public static void ShowLackItemTipDialog(List<int> items,  bool isShowLackItems = true,string FormPage = "", bool isAllLevelCanCollect = false)
    {
		LevelChooseUI.FromPage = FormPage;
        _LackItemsBackup = items;
		ItemLackTipDialog.isAllLevelCanCollect = isAllLevelCanCollect;
		isShowLackText = isShowLackItems;
        UIManager.instance.ShowPanel(UIPanelNames.ItemLackTipDialog, 0);
    }

    /// <summary>
    /// Wraps the single item in a one-element list and uses the list overload.
    /// </summary>
    public static void ShowLackItemTipDialog(int item, bool isShowLackItems = true, string FromPage = "", bool isAllLevelCanCollect = false)
    {
        List<int> items = new List<int>();
        items.Add(item);
		ShowLackItemTipDialog(items, isShowLackItems, FromPage, isAllLevelCanCollect);
    }
}
