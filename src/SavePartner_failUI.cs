/*
 * Shows the failure screen of a rescue mission: the boss's remaining health, the mission's rewards
 * and a restart button whose price depends on the challenges left. Start stores the boss health
 * from the battle in the mode manager and fills the bar. Restart pays the challenge cost first and
 * loads the battle scene only after that.
 */
using ValbeVo.FF;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/*
 *拯救小片界面，挑战失败界面
 */
public class SavePartner_failUI : IptvPanel
{
    public Button CloseButton;

    public Button RestartButton;

    public ShowItemCount[] rewardItems;

    //boss剩余血量
    public ProgressBar BossBlood;

    public Color FlashColor;

    public float FlashDration;

    public Ease FlaseEase;

    private SavePartnerMission curMission;

    private static CallBack_Void_B ko;

    private void Start()
    {
        this.curMission = SavePartnerMissionManager.getMission(SavePartnerModeManager.CurMission);
        SavePartnerModeManager.CurBossLife = (int) GameUI_BossWar.BossBlood;
        // The fill is the remaining share of the mission's maximum; for example, 300 of 1000 gives
        // 0.3.
        BossBlood.CurrentValue = SavePartnerModeManager.CurBossLife * 1f / curMission.BossMaxBlood;
        // A damaged boss makes every image in the fill flash toward FlashColor and back, looping
        // without end.
        if (SavePartnerModeManager.CurBossLife < curMission.BossMaxBlood)
        {
            var images = BossBlood.Fill_Current.GetComponentsInChildren<Image>();
            foreach (var img in images)
            {
                img.DOColor(FlashColor, FlashDration).SetEase(FlaseEase).SetLoops(-1, LoopType.Yoyo);
            }
        }

        for (var i = 0; i < rewardItems.Length; i++)
        {
            rewardItems[i].ShowItem(curMission.RewardItemList[i].itemId, 0, curMission.RewardItemList[i].Count);
        }

        // With no challenges left, the button shows the mission's extra-time price; otherwise -1
        // is passed.
        if (SavePartnerModeManager.LeftChallengeTime <= 0)
        {
            RestartButton.GetComponent<PayCostTip>().setPayCost(SavePartnerMissionManager.getMission(SavePartnerModeManager.CurMission).AddTimePayConfig);
        }
        else
        {
            RestartButton.GetComponent<PayCostTip>().setPayCost(-1);
        }
        AldeniaManager.instance.logSender.sendPlayLog(false);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        RestartButton.onClick.AddListener(OnRestartButtonClicked);
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        RestartButton.onClick.RemoveListener(OnRestartButtonClicked);
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
    }

    private void OnCloseButtonClicked()
    {
        UIManager.instance.HidePanel(UIPanelNames.SavePartner_failUI, true);
        LoadingUI.StartLoadScene(LoadingType.SavePartnerUI);
    }

    private void OnRestartButtonClicked()
    {
        // The panels are hidden only when payment succeeds and the scene load reports that it has
        // started.
        SavePartnerModeManager.payChallengeCost(b =>
        {
            if (b)
                if (LoadingUI.StartLoadScene(LoadingType.SavePartner))
                {
                    UIManager.instance.HidePanel(UIPanelNames.GameUI, true);
                    UIManager.instance.HidePanel(UIPanelNames.SavePartner_failUI, true);
                }
        });
    }

    private void OnClose()
    {
        OnCloseButtonClicked();
    }
}
