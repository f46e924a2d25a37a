/*
 * Offers the player a retreat after a failed level, either free or for a price. Show opens the
 * panel and calls refresh on the instance stored by Awake. refresh loads the price, the free
 * allowance and a failure message that OnClickClose later passes on. OnClickRetreat spends a free
 * use or the priced item, or starts a purchase whose success retries the retreat. DealRetreat then
 * hides the panel and hands off to the run interface.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameRetreatPanel : MonoBehaviour {
    public const string Name = "GameRetreatPanel";

    #region 单例
    private static GameRetreatPanel instance;

    public static void Show() {
        UIManager.instance.ShowPanel(Name);
        instance.refresh();
    }
    #endregion

    public List<Image> m_avatar;
    public Text m_labInfo;
    public Text m_labInfo1;

    public Text m_labelMoneyNumber;
    public Image m_spriteMoneySpecies;

    private GameOverMessage m_message;

    #region 撤退免费次数
    private int m_privilegeFreeCount;
    /// <summary>
    /// Free uses are persisted under a key that includes the level, so each level's use count is
    /// kept separately and compared against m_privilegeFreeCount.
    /// </summary>
    private int m_privilegeFreeUseCount {
        get {
            return PlayerUtils.GetInt("game_layer_free_privilege_" + m_level, 0);
        }
        set {
            PlayerUtils.Save("game_layer_free_privilege_" + m_level, value);
        }
    }
    #endregion

    private int m_level;
    private int m_endlessType;
    Item mPrice = null;
    /// <summary>
    /// Closing without retreating ends the run: a non-negative LEVEL value sends the stored
    /// m_message to the level fail result, and anything else shows the game over panel and records
    /// score and distance.
    /// </summary>
    public void OnClickClose() {
        UIManager.instance.HidePanel("GameRunPanel");
        UIManager.instance.HidePanel(Name);
        GameRunUI.instance.ShowTargetPanel(false);

        if (GameDataManager.getVali(G_DataType.LEVEL, false) >= 0) {
            UI_ModelLevelResultPanel.ShowFail(m_message);
        } else {
            UIManager.instance.ShowPanel("GameOverPanel");
            RankManager.instance.HandlePlayerScoreOnGameOver( BRAREDORInterface.instance.GetPlayerRunScoreWithAdd());
            RankManager.instance.SaveDistance((int)DynamicData.RunDistance);
        }
    }

    public void OnClickRetreat() {
        if (m_privilegeFreeUseCount < m_privilegeFreeCount) {
            DealRetreat();
        }
        else {
            // Logs pay intent, then spends mPrice if the player holds enough; otherwise a purchase
            // of the price item starts, with a different third argument for item 1 than for other
            // items.
            LogSender.SaveIntentPayInfo(PayReason.ChuiTui, 3003, -1, -1, PayPos.RetreatPanelAsk, "");

            if (ItemManager.instance.UseItem( mPrice.itemId, mPrice.Count)) {
                DealRetreat();
            }
            else if (mPrice.itemId == 1) {
                PaymentManager.instance.StartBuyItem (-1,mPrice.itemId, 70, OnBuyResult);
            }
            else {
                PaymentManager.instance.StartBuyItem (-1,mPrice.itemId, 10000, OnBuyResult);
            }
        }
    }

    /// <summary>
    /// A successful purchase runs OnClickRetreat again, which then tries to spend the newly bought
    /// item.
    /// </summary>
    void OnBuyResult(bool result, int param1, int param2) {
        if (result) {
            OnClickRetreat();
        }
    }

    private void DealRetreat()
    {
        UIManager.instance.HidePanel(Name);

        // Rechecked here so that only free retreats advance the per-level counter; a paid retreat
        // leaves it unchanged.
        if (m_privilegeFreeUseCount < m_privilegeFreeCount) {
            m_privilegeFreeUseCount++;
        }
        Retreat();
    }

    private void Retreat()
    {
        BRAREDORInterface.instance.mInf.OnClickRetreat();
    }
    public void OnEnable()
    {
        // refresh passes whether this value equals 3 to gameOverAndGetReward when it builds
        // m_message.
        m_endlessType = GameDataManager.getVali(G_DataType.ENDLESS_TYPE, false);
    }
    private void refresh() {
        // Without a configured price the retreat costs 15 of item 1.
        mPrice = DataController.instance.GetRetreatPrice();
        if (mPrice == null) {
            mPrice = new Item();
            mPrice.itemId = 1;
            mPrice.Count = 15;
        }
        m_level = GameDataManager.getVali (G_DataType.LEVEL, false);
        m_privilegeFreeCount = (int)AdditionManager.instance.CalcPrivilegeResult();
        int point = (int)ModelLevelManager.instance.getPoint ();
        Debug.LogError ("point === " + point);
        ChallengeFailedResultMessage message = ModelLevelManager.instance.challengeFailed(point);
        // m_message is built from the failure's target point and kept for OnClickClose.
        instance.m_message = ModelLevelManager.instance.gameOverAndGetReward(message.targetPoint, m_endlessType == 3,true);
        instance.m_labInfo1.text = "×"+ModelLevelManager.instance.getPoint();
        // Shows the current point against the first star condition, e.g. 7 points with a condition
        // of 10 reads "7/10".
        instance.m_labInfo.text = ModelLevelManager.instance.getPoint()+"/"+instance.m_message.Full_Message.getStarCondition()[0];
        instance.m_percent = (float)ModelLevelManager.instance.getPoint() / instance.m_message.Full_Message.getStarCondition()[0];
        foreach (Image icon in instance.m_avatar) {
            ImageUtil.SetSprite(icon, instance.m_message.Full_Message.iconSpriteName);
        }
        refreshButton();
    }

    private void refreshButton()
    {
        // While free uses remain the currency icon is hidden and the label shows the remaining
        // count, e.g. an allowance of 2 with 1 used reads "免费次数 x1"; otherwise it shows the price
        // item's icon and count.
        if (m_privilegeFreeUseCount < m_privilegeFreeCount) {
            m_spriteMoneySpecies.gameObject.SetActive(false);
            m_labelMoneyNumber.text = "免费次数 x" + (m_privilegeFreeCount - m_privilegeFreeUseCount);
        }
        else {
            m_spriteMoneySpecies.gameObject.SetActive(true);
            ImageUtil.SetSprite(m_spriteMoneySpecies, ItemManager.instance.GetItem(mPrice.itemId).spriteName);
            m_labelMoneyNumber.text = " x"+mPrice.Count;
        }

    }

    public void Awake() {
        instance = this;
    }
    private float m_percent = 0;
    private void Update() {
    }
}
