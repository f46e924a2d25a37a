/*
 * Displays one shop mission as a reward slot, a row of required-item slots and a submit button
 * whose label shows whether every requirement is met. ShowMission plays a scale animation, stores
 * the mission and fills the slots. A click on the button consumes the required items, asks
 * ShopModeManger for a replacement mission id, grants the rewards and invokes the shared
 * ShopModeUI event so every enabled item refreshes. The replacement mission appears only after the
 * reward popup's callback fires.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class ShopMissionUIItem : MonoBehaviour
{
    public int Index;

    public ShowItemCount RewardItem;

    public ShowItemCount[] NeedCollectItems;

    public UnityEngine.UI.Button SubmitButton;

    public UnityEngine.UI.Text ButtonText;

    public string[] Texts;

    public float ScaleDuration;

    public float ScaleDelay;

    public DG.Tweening.Ease ScaleEase;

    public float ScaleStrength;

    public float ScaleOutTime;

    ShopMission _mission;

    /// <summary>
    /// Stays null until the first ShowMission; once it is set, later calls take the
    /// shrink-then-grow path instead of the delayed grow.
    /// </summary>
    DG.Tweening.Tweener ScaleTween;


    public void ShowMission(int MissionID)
    {
        ShopMission mission = ShopMissionManager.getShopMission(MissionID);
        //缩小变大
        if (ScaleTween != null)
        {
            // On a repeat show the item shrinks to zero over ScaleOutTime, then grows back with no
            // ScaleDelay.
            DG.Tweening.Tweener outTween = base.transform.DOScale(0, ScaleOutTime).OnComplete(() =>
            {
                ScaleTween = base.transform.DOScale(1, ScaleDuration).SetEase(ScaleEase).OnStart(() =>
                {
                    // Moves the grow tween's start to 1 - ScaleStrength, so with ScaleStrength 0.3
                    // the item jumps from zero to 0.7 and eases up to 1.
                    ScaleTween.ChangeStartValue(Vector3.one * (1 - ScaleStrength));
                });
            });
        }
        else
        {
            base.transform.localScale = Vector3.zero;
            ScaleTween = base.transform.DOScale(1, ScaleDuration).SetEase(ScaleEase).SetDelay(ScaleDelay).OnStart(() =>
            {
                ScaleTween.ChangeStartValue(Vector3.one * (1 - ScaleStrength));
            });
        }
        // The mission is stored at once, so the slots and label update before the animation ends.
        _mission = mission;
        RefreshMessage();
    }

    void RefreshMessage()
    {
        bool IsEnough = true;
        List<Item> reward = _mission.RewardItemList;
        List<Item> collectItems = _mission.CollectItemList;
        // Only the first reward is shown, so RewardItemList needs at least one entry.
        RewardItem.ShowItem(reward[0].itemId, 0, reward[0].Count);
        // Loops over the UI slots, so CollectItemList needs at least NeedCollectItems.Length
        // entries, and any extra entries are not shown.
        for (int i = 0; i < NeedCollectItems.Length; ++i)
        {
            if (!NeedCollectItems[i].ShowItem(collectItems[i].itemId, collectItems[i].Count))
            {
                IsEnough = false;
            }
        }
        // The label doubles as the claim state: OnRewardButtonClicked compares it against
        // Texts[0].
        ButtonText.text = IsEnough ? Texts[0] : Texts[1];
    }

    public void OnEnable()
    {
        // Paired with the removals in OnDisable, so hidden items ignore the event.
        ShopModeUI.OnGetRewardItemsEvent.AddListener(RefreshMessage);
        SubmitButton.onClick.AddListener(OnRewardButtonClicked);
    }

    public void OnDisable()
    {
        ShopModeUI.OnGetRewardItemsEvent.RemoveListener(RefreshMessage);
        SubmitButton.onClick.RemoveListener(OnRewardButtonClicked);
    }

    public void OnRewardButtonClicked()
    {
        if (ButtonText.text == Texts[0])
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "小卖部界面", "领取奖励按钮", this._mission.MissionId.ToString());
            // Items are consumed before the slot is reset, and the rewards still come from the old
            // _mission, because _mission changes only in ShowNewMission.
            ItemManager.instance.UseItems(_mission.CollectItemList);
            int newMissionID = ShopModeManger.instance.resetShopMission(Index);
            foreach (var item in _mission.RewardItemList)
            {
                ValbeVo.FF.FFGameHelper.AddItemWithTimeLimitedRole(ItemManager.instance, item);
            }
            // The new mission is shown only after the reward popup completes.
            CustomRewardItemUI.ShowRewardItems(this._mission.RewardItemList, () => this.ShowNewMission(newMissionID));
            // Fired after the items are consumed, so every enabled item, this one included,
            // recounts its requirements.
            ShopModeUI.OnGetRewardItemsEvent.Invoke();
        }
        else
        {
            ItemLackTipDialog.ShowLackItemTipDialog(0, false, "ShopModeUI", true);
        }
    }

    void ShowNewMission(int index)
    {
        this.ShowMission(index);
    }
}
