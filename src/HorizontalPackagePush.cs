/*
 * Shows one horizontal gift package on the home screen. InitPackage loads the package config, uses
 * the sprite whose name ends in the package id, and sets the buy button's position and price. The
 * buy button pays through GameHelper.dealPay and hides the panel on success. Package and
 * item-count events hide or destroy the panel once this package is obtained. InitPackage must run
 * before any click or event, since every handler reads config.
 */
using UnityEngine;
using UnityEngine.UI;
using ValbeVo;

public class HorizontalPackagePush : MonoBehaviour
{
    public Button BuyButton;
    public Image HoriPackageImage;
    public Sprite[] HoriPackageSprites;

    public Vector2[] BuyButtonPos;

    GiftPackageConfig config;

    public void Awake()
    {
        BuyButton.onClick.AddListener(OnBuyButtonClicked);

        PackageManager.instance.OnGetPackage.AddListener(OnGetPcakage);
        GameEventDispatcher.addListener("ItemCountChangeEvent", OnItemChange);
    }

    void OnItemChange(object sender, GameEvent evt)
    {
        ItemCountChangeEvent ee = evt as ItemCountChangeEvent;
        // The changed item is mapped to the package that contains it. The object is destroyed only
        // when that package is this panel's package and it has now been obtained.
        GiftPackageConfig gpc = PackageManager.instance.getItemInWitchPackage((ee).itemId);
        if (gpc != null && config!=null)
        {
            if (gpc.itemID == config.itemID)
            {
                if (gpc.isGet())
                {
                    //刷新界面 隐藏礼包
                    Destroy(this.gameObject);
                }
            }
        }
    }

    void OnGetPcakage(int packageID, bool isTimeLimited)
    {
        if (packageID == config.itemID)
        {
            Hide();
        }
    }

    public void OnDestroy()
    {
        BuyButton.onClick.RemoveListener(OnBuyButtonClicked);

        // The null check skips removal when the package manager instance is already gone during
        // teardown.
        if (PackageManager.instance != null)
        {
            PackageManager.instance.OnGetPackage.RemoveListener(OnGetPcakage);
        }
        GameEventDispatcher.removeListener("ItemCountChangeEvent", OnItemChange);
    }

    public void OnBuyButtonClicked() 
    {
        GameHelper.dealPay(config, DealReason.Unlock, PayPosCustom.主页横版礼包, () =>
            {
                Hide();
            });
    }

    public void InitPackage(int pacakgeID)
    {
        config = PackageManager.instance.getPackageConfig(pacakgeID);

        foreach (Sprite sp in HoriPackageSprites)
        {
            if (sp.name == "v4_horPackage"+pacakgeID)
            {
                HoriPackageImage.sprite = sp;
                break;
            }
            // Package 122 takes the first stored button position and every other id takes the
            // second.
            BuyButton.transform.GetComponent<RectTransform>().anchoredPosition = BuyButtonPos[pacakgeID == 122 ? 0 : 1];
        }
        BuyButton.GetComponent<PayCostTip>().setPayCost(config.unlockPayID, false);
    }

  

    public void Hide() 
    {
        this.gameObject.SetActive(false);
    }
}
