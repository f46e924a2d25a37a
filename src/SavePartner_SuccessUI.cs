/*
 * Shows the rewards of a finished rescue mission and, once the player collects them, returns to
 * the rescue menu scene. Start completes the current mission to get the reward list, resets the
 * mission state and sends a success play log.
 */
using System.Collections.Generic;
using ValbeVo.FF;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/*
 *拯救小片界面，挑战成功界面
 */
public class SavePartner_SuccessUI : IptvPanel
{
    public Button getRewardButton;

    public ShowItemCount[] rewardItems;

    public SavePartnerMission curMission;

    public Sprite ChangeToImage;

    private List<Item> RewardItems;

    private void Start()
    {
        RewardItems = SavePartnerModeManager.ComplectCurrentMission();
        SavePartnerModeManager.resetMission(true, false);

        // Each slot reads the reward at the same index, so the list needs at least as many entries
        // as there are slots.
        for (var i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].ShowItem(RewardItems[i].itemId, 0, RewardItems[i].Count);
        }

        AldeniaManager.instance.logSender.sendPlayLog(true);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        getRewardButton.onClick.AddListener(OnGetRewardButtonClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        getRewardButton.onClick.RemoveListener(OnGetRewardButtonClicked);
    }

    public void OnGetRewardButtonClicked()
    {
        // Collecting opens the reward display, whose callback closes this panel and loads the
        // rescue menu scene.
        CustomRewardItemUI.ShowRewardItems(RewardItems, CallBack);
    }

    public void CallBack()
    {
        OnCloseButtonClicked();
    }

    private void OnCloseButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.SavePartner_SuccessUI, true);
        LoadingUI.StartLoadScene(LoadingType.SavePartnerUI);
    }

    private void OnClose()
    {
        OnCloseButtonClicked();
    }
}
