using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using AnimationState = Spine.AnimationState;
using DG.Tweening;

#if DORTANOR_USE_MUNION
using MUNION;
#else
#endif

#if DORTANOR_USE_360
using cpsdk.developer;
#endif


public class VipRewardUI : IptvPanel
{
    public ShowItemCount[] RewardItems;
    public Button GetRewardButton;
    public Button CloseButton;

    private Item[] rewards;

    private VipMessage message;


    void Start()
    {
        Init();
    }

    private void Init()
    {
        message = VIPManager.getMessage(-1);
        rewards = message.getRewards().ToArray();
        for (int i = 0; i < RewardItems.Length; i++)
        {
            RewardItems[i].ShowItem(rewards[i].itemId, 0, rewards[i].Count);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        GetRewardButton.onClick.AddListener(this.OnGetRewardButtonClicked);
        CloseButton.onClick.AddListener(this.OnClose);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        GetRewardButton.onClick.RemoveListener(this.OnGetRewardButtonClicked);
        CloseButton.onClick.RemoveListener(this.OnClose);
    }

    public void OnGetRewardButtonClicked()
    {
        VIPManager.setTodayHasCollected();

        List<Item> addItems = message.getRewards();
        Item item = new Item();
        item.itemId = UnityEngine.Random.Range(2101, 2110);
        item.Count = UnityEngine.Random.Range(1, 6);
        addItems.Add(item);
        ValbeVo.FF.FFGameHelper.AddItems(ItemManager.instance,addItems);
        CustomRewardItemUI.ShowRewardItems(addItems, delegate ()
        {
            this.OnClose();
        }
        );
    }

    private void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.VIPRewardUI);
    }
}
