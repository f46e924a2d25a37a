/*
 * Shows a reward popup that parses a comma-separated list of id and count pairs and displays the
 * coin and diamond amounts. On confirm it adds those amounts to ItemManager, hides the panel and
 * runs the caller's callback. Show relies on the static instance assigned in Awake when the panel
 * is created.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitMonsterRewardUI : IptvPanel
{
    public const string Name = "currentUI/HitMonsterRewardUI";
    ///奖励字符串

    string m_RewardStr = "";

    public static HitMonsterRewardUI instance;

    public Text textDiamondNum;
    public Text textCoinNum;

    public GameObject objGetRewardBtn;
    public GameObject objCloseBtn;
    int m_CoinNum;
    int m_DiamondNum;

    /// <summary>
    /// Stored by Show after RefreshPage has run; invoked by Close after the panel is hidden, but
    /// not by OnClickClose.
    /// </summary>
    CallBack_Void m_CallBack;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// In preview mode only the close button is shown, so the amounts are displayed but cannot be
    /// claimed.
    /// </summary>
    public static void Show(string _reward, CallBack_Void _callback, bool _isPreview = false)
    {
        UIManager.instance.ShowPanel(UIPanelNames.HitMonsterRewardUI, UIManager.instance.GetTopPanelZ() + 100);
        instance.RefreshPage(_reward, _isPreview);
        instance.m_CallBack = _callback;
    }
    void RefreshPage(string _reward, bool _isPreview)
    {
        objGetRewardBtn.SetActive(!_isPreview);
        objCloseBtn.SetActive(_isPreview);
        m_RewardStr = _reward;
        m_CoinNum = 0;
        m_DiamondNum = 0;
        textCoinNum.text = "x" + m_CoinNum;
        textDiamondNum.text = "x" + m_DiamondNum;
        // Returning early leaves the coin and diamond counts and labels at zero.
        if (string.IsNullOrEmpty(m_RewardStr))
        {
            Debug.LogError("奖励为空");
            return;
        }

        // Each entry must be an id and a count joined by an underscore. int.Parse throws on
        // non-numeric text, and an entry without an underscore throws when rewardArray[1] is read.
        // Ids other than coin and diamond are ignored, and a repeated coin or diamond entry
        // overwrites the earlier count rather than adding to it.
        string[] rewards = m_RewardStr.Split(',');
        for (int i = 0; i < rewards.Length; ++i)
        {
            string[] rewardArray = rewards[i].Split('_');

            int itemId = int.Parse(rewardArray[0]);
            int count = int.Parse(rewardArray[1]);
            //UI显示
            switch (itemId)
            {
                case (int)ItemID.金币:
                    textCoinNum.text = "x" + count;
                    m_CoinNum = count;
                    break;
                case (int)ItemID.钻石:
                    textDiamondNum.text = "x" + count;
                    m_DiamondNum = count;
                    break;
                default:
                    break;
            }
        }



    }

    public void OnClickConfirmBtn()
    {
        AldeniaManager.instance.logSender.SendPageLog(false, "打怪兽奖励界面", "获取奖励按钮", "");

        // Adds the counts kept by the last RefreshPage, which stay zero for any reward type absent
        // from the string.
        ItemManager.instance.AddItem(ItemID.钻石, m_DiamondNum);
        ItemManager.instance.AddItem(ItemID.金币, m_CoinNum);

        UIManager.instance.showAlertTip("恭喜获得奖励：钻石 x" + m_DiamondNum + "金币 x" + m_CoinNum);

        Close();
    }

    void Close()
    {
        UIManager.instance.HidePanel(UIPanelNames.HitMonsterRewardUI);
        if (m_CallBack != null)
        {
            m_CallBack();
        }
    }

    public void OnClickClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.HitMonsterRewardUI);
    }
}
