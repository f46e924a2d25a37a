using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of the diamond shop: shows a DiamondShopAttribute and buys it when clicked.
/// </summary>
public class DiamondShopItem : MonoBehaviour
{
    public Image icon;
    public Text descriptionText;
    public Text countText;
    public Text priceText;
    public Button buyButton;

    private DiamondShopAttribute mAttribute;

    void Awake()
    {
        if (buyButton != null)
        {
            buyButton.onClick.AddListener(OnBuyButtonClicked);
        }
    }

    public void ShowAttribute(DiamondShopAttribute attribute)
    {
        mAttribute = attribute;
        if (icon != null)
        {
            icon.sprite = Resources.Load<Sprite>(attribute.itemSpriteName);
        }
        if (descriptionText != null)
        {
            descriptionText.text = attribute.itemDescription;
        }
        if (countText != null)
        {
            countText.text = attribute.itemCount.ToString();
        }
        if (priceText != null)
        {
            chargeConfig config = attribute.GetShopItemChargeConfig();
            priceText.text = config != null ? DataController.instance.GetChinesePrice(config.money) : "";
        }
    }

    public void OnBuyButtonClicked()
    {
        if (mAttribute == null)
        {
            return;
        }
        PaymentManager.instance.StartBuyItem(-1, mAttribute.itemId, mAttribute.itemCount);
    }
}
