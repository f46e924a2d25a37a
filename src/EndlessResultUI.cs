/*
 * Fills the endless-mode result panel when it is enabled. It shows the final score, gives the
 * run's coins and diamonds to the player, lists them in the item slots and shows the current
 * role's picture. OnClose hides the game and result panels and loads the character-selection
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EndlessResultUI : MonoBehaviour {
    public Text RunTime;
    public Image RoleImamge;
    public ShowNumberWithPicComponent showNumber;

    public ShowItemCount[] showItems;

    private int curRoleid;

    public void Awake()
    {
    }

	public void OnEnable () 
    {
        RefreshUI();
	}

    public void RefreshUI()
    {
        float tScore =  (int)AdditionManager.instance.CalcScoreResult(DynamicData.RunScore);
        showNumber.ShowNum((int)tScore);

        string tCheatScore = SimpleLanguageManager.Instance.GetContentByKey("MLKey364");
        tCheatScore = SimpleLanguageManager.Instance.GetContentByKey("MLKey38");

        // Coins pass through AdditionManager before they are granted, while diamonds are granted
        // exactly as counted during the run.
        int tCoinCount = (int)AdditionManager.instance.CalcCoinResult(GameDataManager.getVali(G_DataType.COIN_COUNT_IN_GAME, false));
        int tDiamondCount = GameDataManager.getVali(G_DataType.DIAMOND_COUNT_ENDLESS, false);

        List<Item> tRewardList = new List<Item>();


	    if(tCoinCount > 0)
        {
	        Item tCoinItem = new Item();
		    tCoinItem.itemId = (int)ItemID.Coin;
		    tCoinItem.Count = tCoinCount;
		    tRewardList.Add(tCoinItem);
		    // Each RefreshUI call adds these rewards to the inventory rather than only showing
		    // them.
		    ItemManager.instance.AddItem(ItemID.Coin,tCoinCount);
	    }

        //加入游戏中获得的钻石
        if (tDiamondCount > 0)
        {
            Item tDiamondItem = new Item();
            tDiamondItem.itemId = (int)ItemID.Diamond;
            tDiamondItem.Count = tDiamondCount;
            tRewardList.Add(tDiamondItem);
            ItemManager.instance.AddItem(ItemID.Diamond, tDiamondCount);

            // This raises the daily total that EndlessManager checks against its daily cap.
            UnitySingleton<EndlessManager>.Instance.diamondTodayCount += tDiamondCount;
        }

        // Slots fill in list order, coins before diamonds, and extra slots are hidden; with only
        // diamonds earned, slot 0 shows diamonds and slot 1 is hidden.
        for(int i = 0 ; i < showItems.Length ; i++)
        {
            if(i < tRewardList.Count)
            {
                showItems[i].gameObject.SetActive(true);
                showItems[i].ShowItem(tRewardList[i].itemId, 0, tRewardList[i].Count, "",false);
            }
            else
            {
                showItems[i].gameObject.SetActive(false);
            }
        }


        curRoleid = RoleManager.instance.curRoleID;
        // The sprite name is "role" plus the role id's offset from ItemIDCustom.Role plus one, so
        // the first role id gives "role1".
        string roleImgName = "role" + (curRoleid - (int)ItemIDCustom.Role + 1);
        ImageUtil.SetSprite(RoleImamge,roleImgName);

	}


    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/GameUI", true);
        UIManager.instance.HidePanel("currentUI/EndlessResultUI", true);
        LoadingUI.StartLoadScene(LoadingType.ChooseCharacterUI, "");
    }


   

}
