/*
 * Works as a pass-through panel: enabling it hides it at once and shows the level-choose panel.
 * Its handlers switch to other panels, and the mode buttons store the chosen index in saved
 * settings.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ModeChooseUI : MonoBehaviour
{
    public Button[] ModeButtons;
    public Button CloseButton;
    public Button StartButton;
    public Button LotteryActivityButton; //转盘活动入口
    public Button SavePartnerActivityButton;//点击进入救伙伴
    // Use this for initialization
    public void OnEnable()
    {
        // Because of this redirect, the panel never stays visible on its own.
        UIManager.instance.HidePanel(UIPanelNames.ModeChooseUI, true);
        UIManager.instance.ShowPanel(UIPanelNames.LevelChooseUI);
    }

    public void OnDisable()
    {
    }

    /*
    * <summary>
    * 取消按钮点击
    * </summary>
    */
    public void OnCloseButtonClicked()
    {
        ChangeToUI(UIPanelNames.RoleUI);
    }

    public void OnStartButtonClicked()
    {
        TryChangeToUI(getSelectedMode());
    }

    /// <summary>
    /// Only indexes 0 and 2 change panel, to level choose and to shop. Indexes 1 and 3 only record
    /// the selection, and any other index does nothing.
    /// </summary>
    public void TryChangeToUI(int ModeIndex) //关卡选择
    {
        if (ModeIndex == 0) //闯关模式
        {
            setSelectedMode(0);
            ChangeToUI(UIPanelNames.LevelChooseUI);
        }

        if (ModeIndex == 1) //开发时奖励模式
        {
            setSelectedMode(1);
        }

        if (ModeIndex == 2) //商店模式
        {
            setSelectedMode(2);
            ChangeToUI(UIPanelNames.ShopModeUI);
        }

        if (ModeIndex == 3) //离开闯关模式
        {
            setSelectedMode(3);
        }
    }

    public void onSavePartnerButtonClicked()
    {
        ChangeToUI(UIPanelNames.Activity_SavePartnerUI);
    }

    public void onLotteryButtonClicked()
    {
        ChangeToUI(UIPanelNames.Activity_LotteryUI);
    }

    private void ChangeToUI(string panelName)
    {
        UIManager.instance.HidePanel(UIPanelNames.ModeChooseUI, true);
        UIManager.instance.ShowPanel(panelName);
    }

    private void setSelectedMode(int index,bool isInit = false)
    {
        // The selected button tweens to white and the rest to gray over 0.5 seconds, or at once
        // when isInit is true. The index is then saved as selectedMode.
        float duration = isInit ? 0 : 0.5f;
        for (int i = 0; i < ModeButtons.Length; ++i)
        {
            if (i == index)
                ModeButtons[i].GetComponent<Image>().DOColor(Color.white, duration);
            else
                ModeButtons[i].GetComponent<Image>().DOColor(Color.gray, duration);
        }
        PlayerUtils.Save("selectedMode", index);
    }

    private int getSelectedMode()
    {
        // Returns mode 0 when nothing has been saved.
        return PlayerUtils.GetInt("selectedMode", 0);
    }

    private void OnClose()
    {
        OnCloseButtonClicked();
    }
}
