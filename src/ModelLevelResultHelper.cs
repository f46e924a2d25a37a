/*
 * Fills the result screen's reward slots with red paper rewards that CallsManager draws for the
 * current stored distance, and handles taps on the first three. When the stored distance has
 * reached a reward's goal, a tap subtracts that goal from it. Otherwise the tap opens the big
 * wheel panel with the reward. m_listRedPer is shared between refresh and the tap handlers, so
 * taps act on the rewards from the last refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class ModelLevelResultHelper : MonoBehaviour
{
    public List<RedPaperItemData> m_listItem;
    public List<RedPaperItem> m_listRedPer;
    public Button btnRefresh;


    public void OnEnable()
    {
        refresh();
    }

    private void refresh()
    {
        int distanceCur = GameDataManager.getVali(G_DataType.DistanceRedPaperCurrent);
        int refreshCount = 0;
        // refreshCount is filled by reference and decides below whether the refresh button is
        // shown.
        m_listRedPer = CallsManager.instance.getRandomRedPaperReward(distanceCur, ref refreshCount);

        // Only as many slots as both lists allow are filled. Example: 4 slots and 3 rewards fill
        // three slots, and the loop below hides the fourth.
        int count = Mathf.Min(m_listItem.Count, m_listRedPer.Count);

        int i = 0;
        for (; i < count; i++)
        {
            RedPaperItem item = m_listRedPer[i];
            m_listItem[i].m_objectItem.SetActive(true);
            Item databaseTemplate = ItemManager.instance.GetItem( item.rewardID);
            ImageUtil.SetSprite(m_listItem[i].m_spriteIcon, databaseTemplate.spriteName);
            m_listItem[i].m_labelDescription.text = databaseTemplate.description;
            m_listItem[i].m_labelName.text = databaseTemplate.name;
        }

        // i continues from where filling stopped, so only the unused slots are deactivated.
        count = m_listItem.Count;
        for (; i < count; i++) {
            m_listItem[i].m_objectItem.SetActive(false);
        }
        if(btnRefresh != null)
        {
            btnRefresh.gameObject.SetActive(refreshCount > 3);
        }
    }

    public void onClickRefresh()
    {
        refresh();
    }

    public void onClickWheels0()
    { 
        int redPaperCurFinalIndex = GameDataManager.getVali(G_DataType.DistanceRedPaperCurrent);
        // Needs at least one reward from the last refresh. Example: a stored distance of 120 with
        // goal 100 saves 20 and refreshes the panel title; a distance of 80 opens the wheel
        // instead.
        if (redPaperCurFinalIndex >= m_listRedPer[0].goal)
        {
            redPaperCurFinalIndex = redPaperCurFinalIndex - m_listRedPer[0].goal;
            GameDataManager.setVal(G_DataType.DistanceRedPaperCurrent, redPaperCurFinalIndex);

            UI_ModelLevelResultPanel.instance.refreshTitleString();
        }
        else
        {
            UIBigWheelManager.SharedUIBigWheelManager().init(getEndlessType(), m_listRedPer[0].rewardID, m_listRedPer[0].rewardNumber);
            UIManager.instance.ShowPanel("UIBigWheelMainPanel", 1500);
        }

    }
    /// <summary>
    /// Same flow as onClickWheels0 for the second reward, so at least two rewards are required.
    /// </summary>
    public void onClickWheels1()
    {
        int redPaperCurFinalIndex = GameDataManager.getVali(G_DataType.DistanceRedPaperCurrent);
        if (redPaperCurFinalIndex >= m_listRedPer[1].goal)
        {
            redPaperCurFinalIndex = redPaperCurFinalIndex - m_listRedPer[1].goal;
            GameDataManager.setVal(G_DataType.DistanceRedPaperCurrent, redPaperCurFinalIndex);
            UI_ModelLevelResultPanel.instance.refreshTitleString();
        }
        else
        {
            UIBigWheelManager.SharedUIBigWheelManager().init(getEndlessType(), m_listRedPer[1].rewardID, m_listRedPer[1].rewardNumber);
            UIManager.instance.ShowPanel("UIBigWheelMainPanel", 1500);
        }

    }

    private int getEndlessType()
    {
        int type;
        // Values -1 and 0 both map to wheel type 0; any other endless type is passed through
        // unchanged.
        switch (UI_ModelLevelResultPanel.instance.getEndlessType())
        {
            case -1://新手教学
            case 0://最大奖金
                type = 0;
                break;
            default://常规无尽模式
                type = UI_ModelLevelResultPanel.instance.getEndlessType();
                break;
        }
        return type;
    }

    /// <summary>
    /// Same flow for the third reward, which requires three rewards.
    /// </summary>
    public void onClickWheels2()
    {
        int redPaperCurFinalIndex = GameDataManager.getVali(G_DataType.DistanceRedPaperCurrent);
        if (redPaperCurFinalIndex >= m_listRedPer[2].goal)
        {
            redPaperCurFinalIndex = redPaperCurFinalIndex - m_listRedPer[2].goal;
            GameDataManager.setVal(G_DataType.DistanceRedPaperCurrent, redPaperCurFinalIndex);

            UI_ModelLevelResultPanel.instance.refreshTitleString();
        }
        else
        {
            UIBigWheelManager.SharedUIBigWheelManager().init(getEndlessType(), m_listRedPer[2].rewardID, m_listRedPer[2].rewardNumber);
            UIManager.instance.ShowPanel("UIBigWheelMainPanel", 1500);
        }
    }
    void OnPayResult(bool result,int param1,int parma2)
    {
        if (result)
        {

        }
    }
}
