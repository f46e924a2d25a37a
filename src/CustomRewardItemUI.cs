/*
 * Shows a list of reward items in a panel that closes on the first input. ShowRewardItems stores
 * the items and the close callback in static fields, then opens the panel 100 above the current
 * top panel's z. Init runs from Start and reads those fields, so they must be set before the panel
 * starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomRewardItemUI : IptvPanel 
{
    public LotteryRewardItem rewardItem;
	public float ScaleDuration;
	public float EachItemShowInterval;
	public float AniDelay;
    private List<LotteryRewardItem> rewardList;
    public static List<Item> RewardItems;
    public static CallBack_Void CloseCallback;

    public static void ShowRewardItems(List<Item> items, CallBack_Void callback)
    {
        RewardItems = items;
        CloseCallback = callback;
        UIManager.instance.ShowPanel(UIPanelNames.CustomRewardItemUI, UIManager.instance.GetTopPanelZ()+ 100);
    }

    public void Start () 
	{
        Init();
	}

    private void Init()
    {
        // The scene's template item fills slot 0. Any further slots are clones placed under the
        // same parent, with unit scale and z set to zero.
        rewardList = new List<LotteryRewardItem>();
        rewardList.Add(rewardItem);

        for (int i = 0; i < RewardItems.Count; i++)
        {
            if (i >= rewardList.Count)
            {
                LotteryRewardItem item = Instantiate(rewardItem);
                item.transform.parent = rewardItem.transform.parent;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
                rewardList.Add(item);
            }
            rewardList[i].duration = ScaleDuration;
            // This staggers the reveal. With an interval of 0.2, the fourth item (i = 3) starts
            // after 0.6 seconds.
            rewardList[i].delay = EachItemShowInterval * i;
            rewardList[i].aniDelay = AniDelay;
            rewardList[i].BindData(RewardItems[i]);

        }
    }

	public void Update ()
    {
        // On Android a new touch closes the panel, and on other platforms any key press does. The
        // callback runs before the panel is hidden.
        if(RuntimePlatform.Android == Application.platform)
        {
            foreach (Touch toch in Input.touches)
            {
                if (toch.phase == TouchPhase.Began)
                {
                    if (CloseCallback != null)
                    {
                        CloseCallback();
                    }
                    UIManager.instance.HidePanel(UIPanelNames.CustomRewardItemUI, true);
                }
            }
        }
        else
        {
            if (Input.anyKeyDown)
            {
                if (CloseCallback != null)
                {
                    CloseCallback();
                }
                UIManager.instance.HidePanel(UIPanelNames.CustomRewardItemUI, true); 
            }
        }
	}
}
