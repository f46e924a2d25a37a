/*
 * Shows one reward card that starts face down and, once bound to a CardItem, displays that item's
 * sprite and count. Clicks go to CardUI.instance.OnClickItem unless the card is already revealed,
 * and a VIP card first asks a non-VIP player to pay. GiveReward credits the bound item to
 * ItemManager. OnHalf passes animation stages to the callback stored by Show.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CardItemUI : MonoBehaviour {

    public GameObject rlBack;
    public GameObject rlContent;
    public GameObject rlFlag;
    public GameObject rlFlag2;
    public Image spLogo;
    public Text labNum;

    public Image spBg;

    public bool isShowContent = false;

    public GameObject rlEffect;

    public bool isVipItem = false;

    Animation anima;

    void Awake()
    {
    }

    public void Reset()
    {
    }

    Item bindItem;
    public CardItem bindCard;
    public int bindIndex;

    CallBack_Void_B onShowResult;

    /// <summary>
    /// Needs Bind to have run first, since it reads bindItem. The effect object is switched on even
    /// when give is false, so the card can be marked without crediting the item.
    /// </summary>
    public void GiveReward(bool showTip = false,bool give = true)
    {
         if (give)
        {
            ItemManager.instance.AddItem(bindItem.itemId, bindItem.Count);
        
            if (showTip)
                UIManager.instance.showAlertTip("获得" + bindItem.name + " x " + bindItem.Count);
        }
        rlEffect.SetActive(true);
    }

    /// <summary>
    /// Setting isShowContent makes every later OnClickCard return at once.
    /// </summary>
    public void ShowContent(bool isGet)
    {
        rlBack.SetActive(false);
        rlContent.SetActive(true);
        rlFlag2.SetActive(isVipItem);
        isShowContent = true;

        if (isGet)
            rlEffect.SetActive(true);
        else
            rlEffect.SetActive(false);
    }

	/// <summary>
	/// Stores both the card and its item; GiveReward reads the item. rlFlag is always hidden here.
	/// </summary>
	public void Bind(CardItem card,bool showFlag){
		bindCard = card;
		bindItem = card.item;
		ImageUtil.SetSprite (spLogo, bindItem.spriteName);
		labNum.text = "x" + bindItem.Count;

		rlFlag.SetActive (false);
	}

    public void Show(CallBack_Void_B callback,float delay =0f){
		onShowResult = callback;

        if (anima != null)
        {
        }
    }

    public void Hide()
    {
        if (anima != null)
        {
        }
    }

    /// <summary>
    /// Stage 1 reports false and stage 2 reports true to the callback saved by Show. Any other
    /// value, or a null callback, does nothing.
    /// </summary>
    public void OnHalf(int times)
    {
		if (times == 1) {
			if (onShowResult != null) {
				onShowResult (false);
			}
		} else if (times == 2) {
			if (onShowResult != null) {
				onShowResult (true);
			}
		}
    }

    public void OnClickCard()
    {
        if (isShowContent)
            return;

        if (isVipItem)
        {
            if (!VIPManager.HasVip())
            {
                chargeConfig chargecon = PaymentManager.instance.getChargeConfig(ChargeType.forVipCard, 803, VIPManager.getVipLevel());
                PayConfigItem pay = new PayConfigItem();
                // The charge amount is cast to int and copied into a throwaway PayConfigItem only
                // so GetPayItemAnnotate can build the notice text.
                pay.priceInMoney = (int)chargecon.money;
                string content = ModelLevelUIController.ModelLevelImpl.GetPayItemAnnotate(pay);
                ModelLevelUIController.ModelLevelImpl.ShowNotice(
                    "你当前不是VIP，是否升级为VIP立即获取奖励?",
                    content,
                    (bool result) =>
                    {
                        if (result)
                        {
                            // OnClickCard is passed as the payment callback, so the click runs
                            // again and reaches CardUI once the player holds VIP.
                            GameHelper.dealPay(VIPManager.getMessage(), DealReason.VipCardGive, PayPosCustom.VIP随机卡, OnClickCard);
                        }
                    }
                    );
                return;
            }
        }
        CardUI.instance.OnClickItem(this);

    }
}
