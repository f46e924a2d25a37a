/*
 * Shows a buy button's price from a pay config. An InitPayConfig overload stores the config,
 * callback, button texts and count, then Refresh picks one currency and fills the price row
 * through RefreshPay and the fragment row through RefreshFragment. Coin wins over diamond, and
 * diamond wins over money; with no config only the button text shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPayConfig : MonoBehaviour
{

    public Text m_labelButton;
    public Image m_spritePay;
    public Text m_labelPay;

    public GameObject m_objectNumber;
    public Text m_labelNumber;

    public GameObject m_objectFragment;
    public Image m_spriteFragment;
    public Text m_labelFragment;

    private CallBack_Bool_V m_callback;

    private PayConfigItem m_payConfig;

    private string m_stringPrice;
    private string m_stringPriceNot;

    private int m_number;

    public void InitPayConfig(int id, CallBack_Bool_V callbackPrice, string stringPrice, string stringPriceNot = "", int number = 0)
    {
        // An id of -1 means no pay config, so Refresh shows just the button text.
        if (id == -1)
        {
            m_payConfig = null;
        }
        else
        {
            m_payConfig = PayConfigManager.getPayConfig(id);
        }
        m_callback = callbackPrice;
        m_stringPrice = stringPrice;
        m_stringPriceNot = stringPriceNot;
        m_number = number;
        Refresh();
    }
    public void InitPayConfig(PayConfigItem payItem, CallBack_Bool_V callbackPrice, string stringPrice, string stringPriceNot, int number = 0)
    {
        m_payConfig = payItem;
        m_callback = callbackPrice;
        m_stringPrice = stringPrice;
        m_stringPriceNot = stringPriceNot;
        m_number = number;
        Refresh();

    }

    /// <summary>
    /// Replaces only the config; the callback, texts and number keep their earlier values, so on a
    /// fresh component m_stringPrice is null and the button hides.
    /// </summary>
    public void InitPayConfig(PayConfigItem payItem)
    {
        m_payConfig = payItem;
        Refresh();
    }

    public void Refresh()
    {
        Item item;
        if (m_payConfig == null)
        {
            RefreshPay("", "", m_stringPrice);
            RefreshFragment("", "", false);
        }
        else if (m_payConfig.priceInCoin > 0)
        {
            item = ItemManager.instance.GetItem(ItemID.金币);
            RefreshPay(item.spriteName, "X" + m_payConfig.priceInCoin, m_stringPrice);
        }
        else if (m_payConfig.priceInDiamond > 0)
        {
            item = ItemManager.instance.GetItem(ItemID.钻石);
            RefreshPay(item.spriteName, "X" + m_payConfig.priceInDiamond, m_stringPrice);

        }
        else if (m_payConfig.priceInMoney > 0)
        {
            Debug.Log("ButtonPayConfig   人民币:" + m_payConfig.priceInMoney + "  name: " + name);
            // A money price shows neither sprite nor amount, only the button text.
            RefreshPay("", "", m_stringPrice);
        }
        else
        {
            // A config with no positive price of any kind shows as coins X0.
            item = ItemManager.instance.GetItem(ItemID.金币);
            RefreshPay(item.spriteName, "X" + 0, m_stringPrice);
        }

        // A fragment id of -1 means no fragment purchase; otherwise the row shows owned over
        // needed, e.g. 3 owned of 10 needed gives 3/10.
        if (m_payConfig == null || m_payConfig.buyInFragmentId == -1)
        {
            RefreshFragment("", "", false);
        }
        else
        {
            item = ItemManager.instance.GetItem(m_payConfig.buyInFragmentId);
            RefreshFragment(item.Count + "/" + m_payConfig.priceInFragment, item.spriteName, true);
        }
    }

    private void RefreshFragment(string label, string spriteName, bool isShow)
    {
        if (m_objectFragment != null)
            m_objectFragment.SetActive(isShow);
        if (m_labelFragment != null)
            m_labelFragment.text = label;
        if (m_spriteFragment != null)
        {
            // An empty sprite name turns the image off so no blank sprite shows.
            m_spriteFragment.enabled = !string.IsNullOrEmpty(spriteName);
            m_spriteFragment.SetSprite(spriteName);
        }

    }


    private void RefreshPay(string payKind, string price, string button)
    {
        // The whole button hides when its text is null or empty, whatever the price.
        gameObject.SetActive(!string.IsNullOrEmpty(button));
        if (m_spritePay != null)
        {
            m_spritePay.enabled = !string.IsNullOrEmpty(payKind);
            m_spritePay.SetSprite(payKind);
        }
        if (m_labelPay != null)
            m_labelPay.text = price;

        if (m_labelButton != null)
            m_labelButton.text = button;
    }

    private void RefreshNumber(int number)
    {
        if (m_labelNumber != null)
            m_labelNumber.text = number.ToString();
        if (m_objectNumber != null)
            m_objectNumber.SetActive(number > 0);
    }



}
