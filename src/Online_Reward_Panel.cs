using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel of the next online gift of an Online_Reward_Mananger: its reward items, claimed once
/// the manager's timer has run out, plainly or doubled.
/// </summary>
public class Online_Reward_Panel : MonoBehaviour {

    public const string Name = "Online_Reward_Panel";

    static Online_Reward_Panel instance;

    Online_Reward_Mananger manager;

    public ShowItemCount[] items;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A negative depth puts the panel 500 above the current top panel.
    /// </summary>
    public static void Show(Online_Reward_Mananger manager, int depth)
    {
        if (depth < 0)
        {
            depth = UIManager.instance.GetTopPanelZ() + 500;
        }
        UIManager.instance.ShowPanel(Name, depth);
        instance.manager = manager;
        instance.Refresh();
    }

    /// <summary>
    /// The next gift is number count + 1 of today; it uses the same entry as the manager's timer.
    /// </summary>
    List<Item> GetRewards()
    {
        int count = PlayerUtils.GetInt(Online_Reward_Mananger.GetTime(), 0) + 1;
        List<OnlineRewardData> datas = manager.rewardDatas;
        return count < datas.Count ? datas[count - 1].rewardItems : datas[datas.Count - 1].rewardItems;
    }

    void Refresh()
    {
        List<Item> rewards = GetRewards();
        int mul = manager.isGetDouble() ? 2 : 1;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(i < rewards.Count);
            if (i < rewards.Count)
            {
                items[i].ShowItem(rewards[i].itemId, 0, rewards[i].Count * mul, "", false);
            }
        }
    }

    /// <summary>
    /// The manager's effect is on once its timer has run out.
    /// </summary>
    bool CanGet()
    {
        manager.RefreshTime();
        if (!manager.effect.activeSelf)
        {
            UIManager.instance.showAlertTip("时间未到");
            return false;
        }
        return true;
    }

    public void OnClickGet()
    {
        if (CanGet())
        {
            GiveRewards();
        }
    }

    public void OnClickDouble()
    {
        if (CanGet())
        {
            manager.TryeGetDoubleReward();
            GiveRewards();
        }
    }

    /// <summary>
    /// The double flag is read before TrueGetNormalReward moves the count on to the next gift.
    /// </summary>
    void GiveRewards()
    {
        List<Item> rewards = GetRewards();
        int mul = manager.isGetDouble() ? 2 : 1;
        for (int i = 0; i < rewards.Count; i++)
        {
            ItemManager.instance.AddItem(rewards[i].itemId, rewards[i].Count * mul);
        }
        manager.TrueGetNormalReward();
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(Name, false);
    }
}
