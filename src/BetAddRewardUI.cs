/*
 * Shows a popup for an extra reward item. ShowUI opens the panel through UIManager, then fills it
 * through the static instance that Awake sets, so the panel's Awake must have run before RefreshUI
 * is reached. RefreshUI hides every preview, turns on the one that matches the item's tag and
 * builds the caption. Closing hides the panel and passes BigWheelManager's current items and type
 * on to LotteryRewardUI.Show.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BetAddRewardUI : IptvPanel
{
    public static BetAddRewardUI instance;
    public Text description;
    public UIModelHelper uiRoleModel;
    public UIModelHelper uiPetModel;
    public UIModelHelper uiRiderModel;
    public UIModelHelper uiWeaponModel;
    public GameObject diamondImg;
    private Item item;

    public void Awake()
    {
        instance = this;
    }

    public static void ShowUI(Item pItem)
    {
        UIManager.instance.ShowPanel(UIPanelNames.BetAddRewardUI);
        // instance is assigned only in Awake, so if the panel's Awake has not run yet, this call
        // fails on a null instance.
        instance.RefreshUI(pItem);
    }

    public void RefreshUI(Item pItem)
    {
        item = pItem;
        string wStr = "恭喜你获得额外奖励\n" + pItem.name;

        // Every preview is hidden first so one from an earlier item does not stay visible; an
        // unknown tag leaves them all hidden and shows only the name.
        uiPetModel.gameObject.SetActive(false);
        uiRoleModel.gameObject.SetActive(false);
        uiWeaponModel.gameObject.SetActive(false);
        uiRiderModel.gameObject.SetActive(false);
        diamondImg.SetActive(false);

        switch (item.tag)
        {
            case "role":
                uiRoleModel.gameObject.SetActive(true);
                uiRoleModel.init(item);
                break;
            case "pet":
                uiPetModel.gameObject.SetActive(true);
                uiPetModel.init(item);
                break;
            case "rider":
                uiRiderModel.gameObject.SetActive(true);
                uiRiderModel.init(item);
                break;
            case "weapon":
                uiWeaponModel.gameObject.SetActive(true);
                uiWeaponModel.init(item);
                break;
            case "diamond":
                diamondImg.SetActive(true);
                // Only diamonds show a count, for example the name followed by "  x5" when Count
                // is 5.
                wStr += "  x" + item.Count;
                break;
            default:
                break;
        }

        description.text = wStr;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.BetAddRewardUI);
        // The results screen is reopened with the curTenItems and curTenType still held on
        // BigWheelManager.
        List<Item> sSimpleList = BigWheelManager.instance.curTenItems;
        Activity_LotteryType sType = BigWheelManager.instance.curTenType;
        LotteryRewardUI.Show(sSimpleList, sType, LotterySpecialConfigManager.instance.getDialogString());
    }
}
