/*
 * A panel for buying item 808 during a run. refresh reads the redPapperBuyMoney parameter as
 * price_amount. A price of -1 shows the no-diamond cost view, and onClickOK then starts a tagged
 * payment. Any other price shows the diamond cost view and is paid from diamonds. Closing hides
 * the panel, refreshes the run's red paper display and resumes the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameProp : MonoBehaviour
{
    public const string c_name = "GamePropUI";
    public static UIGameProp s_instance;
    public GameObject m_objectCost0;
    public GameObject m_objectCost1;
    public Text m_labelCostNumber;
    public Image m_spriteCostKind;
    public Text m_labelInfo;
    int m_pay1;
    int m_pay2;
    public void Awake()
    {
        s_instance = this;
    }
    public static void Show()
    {
        UIManager.instance.ShowPanel(c_name, 0);
        s_instance.refresh();
    }
    private void refresh()
    {
        string temp = DataController.instance.GetStringParam("redPapperBuyMoney", "-1_5");
        // Expects two parts around '_'; a value with no underscore makes tempArr[1] throw.
        // Example: -1_5 gives m_pay1 -1 and m_pay2 5, while 20_3 costs 20 diamonds for 3 items.
        string[] tempArr = temp.Split('_');
        if (!int.TryParse(tempArr[0], out m_pay1))
        {
            m_pay1 = -1;
        }
        if (!int.TryParse(tempArr[1], out m_pay2))
        {
            m_pay2 = 5;
        }
        if (m_pay1 == -1)
        {
            m_objectCost0.SetActive(true);
            m_objectCost1.SetActive(false);
        }
        else
        {
            m_objectCost0.SetActive(false);
            m_objectCost1.SetActive(true);
            m_labelCostNumber.text = "X" + m_pay1;
            ImageUtil.SetSprite(m_spriteCostKind, ItemManager.instance.GetItem(ItemID.diamonds).spriteName);
        }
        m_labelInfo.text = "红包炸弹x" + m_pay2;
    }
    public void onClickClose()
    {
        UIManager.instance.HidePanel(c_name);
        GameRunUI.instance.refreshRedPaper();
        BRAREDORInterface.instance.ResumeGame();
    }
    public void onClickUpgradeAll()
    {
        UpgradeInGame.Show(RoleManager.instance.curRoleID);
    }
    public void onClickOK()
    {
        if (m_pay1 == -1)
        {
            LogSender.SaveIntentPayInfo(PayReason.UseItem, 808, -1, -1, PayPos.shopRedPacketIconNoDiamond, "");
            PaymentManager.instance.StartPayByTag(-1, "bomb", 1, OnBuyResult);
        }
        else
        {
            buyRedPaperBuyDiamond(true, 1, 1);
        }
    }

    public void OnBuyResult(bool result,int param1,int param2)
    {
        if (result)
        {
            // Only a successful payment closes the panel; a failed one leaves it open.
            onClickClose();
        }
    }
    void buyRedPaperBuyDiamond(bool result, int parm1, int parm2)
    {
        if (result)
        {
            if (ItemManager.instance.UseItem(ItemID.diamonds, m_pay1))
            {
                ItemManager.instance.AddItem(808, m_pay2);
                onClickClose();
            }
            else
            {
                // Without enough diamonds, a diamond purchase starts with this method as its
                // callback, so a successful purchase retries the spend.
                PaymentManager.instance.StartBuyItem(40, 1, 70, buyRedPaperBuyDiamond);
            }

        }
    }
}
