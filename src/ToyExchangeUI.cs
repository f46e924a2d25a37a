/*
 * On each enable, shows the counts of four toy card items and resets three coupon labels to 0. It
 * then uses the SDK's IsCM to show either the exchange label or the exchange button, and
 * OnExchange hands off to the SDK.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToyExchangeUI : MonoBehaviour
{
    public Text toyCard1Num;
    public Text toyCard2Num;
    public Text toyCard3Num;
    public Text toyCard4Num;

    public Text exchangeLabel;

    public Text exchageButton;


    public Text Coupon5;
    public Text Coupon15;
    public Text Coupon30;

    void OnEnable()
    {
        toyCard1Num.text = ItemManager.instance.GetItem(ItemID.Item_ToyCard1).Count.ToString();
        toyCard2Num.text = ItemManager.instance.GetItem(ItemID.Item_ToyCard2).Count.ToString();
        toyCard3Num.text = ItemManager.instance.GetItem(ItemID.Item_ToyCard3).Count.ToString();
        toyCard4Num.text = ItemManager.instance.GetItem(ItemID.Item_ToyCard4).Count.ToString();

        Coupon5.text = "0";
        Coupon15.text = "0";
        Coupon30.text = "0";

        if (exchangeLabel != null)
        {
            // When both are assigned, exactly one of label and button is visible.
            exchangeLabel.gameObject.SetActive(AldeniaManager.instance.aldeniaSDK.IsCM());
        }

        exchageButton.gameObject.SetActive(!AldeniaManager.instance.aldeniaSDK.IsCM());
    }

   
    public void OnExchange()
    {
        AldeniaManager.instance.aldeniaSDK.openOldRank("", "exchange");
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("ToyExchangePanel", false);
    }
}
