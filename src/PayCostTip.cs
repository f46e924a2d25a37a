/*
 * Fills a buy button's price display from a PayConfigItem: a fragment row, a single
 * coin-or-diamond row, a money text and the button label. It then optionally loops a shake or
 * breathing scale tween on the button. setPayCost(int) looks up the config by id, or hides the
 * price rows for -1, and stores the gift flag used by DataController's validation check. The label
 * starts from chargeid, which CheckChargeID may rewrite first, and is then replaced by free, money
 * or description text depending on which prices are set.
 */
using ValbeVo.FF;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Values are the ids passed to PaymentManager.getChargeItem. Some names share a number: unlockAll
/// and TimeLimitedVipGift are both 17, and CommonSoonChanceGift and ChargeID101 are both 26.
/// Members without a value continue after 1018, so None is 1019.
/// </summary>
public enum ChargeIDCustom : int
{
	NULL = 0,
	NewUserCenter = 1001,
	NewUserCenterDimand = 1002,
	ChargeID0 = 1,
	ChargeID1 = 2,
	ChargeID2 = 3,
	ChargeID3 = 4,
	ChargeID4 = 5,
	ChargeID5 = 6,
	ChargeID6 = 7,
	ChargeID7 = 8,
	ChargeID8touchDataBaseStart = 9,
	ChargeID9 = 10,
	ChargeID10 = 11,
	ChargeID11 = 12,
	ChargeID12 = 13,
	ChargeID50 = 14,
	ChargeID13 = 15,
	ChargeID14 = 16,
	TimeLimitedVipGift = 17,
	OnlySoonChanceGift = 100,
	gain_eb1 = 101,
	ChargeID100 = 25,
	ChargeID101 = 26,
	ChargeID102 = 27,
	ChargeID2000 = 28,
	unlockAll = 17,
	CommonSoonChanceGift = 26,
	ChargeID21 = 31,
	ChargeID22 = 32,
	ChargeID23 = 33,
	ChargeID24 = 34,
	ChargeID25 = 35,
	ChargeID26 = 36,
	ChargeID27 = 37,
	ChargeID28 = 38,
	ChargeID29 = 39,
	ChargeID30 = 40,
	ChargeID999 = 41,
	ChargeID31 = 42,
	ChargeID32 = 43,
	ChargeID33 = 44,
	ChargeID34 = 45,
	ChargeID35 = 46,
	ChargeID36 = 47,
	ChargeID37 = 48,
	ChargeID38 = 49,
	ChargeID39 = 50,
	ChargeID40 = 51,
	ChargeID41 = 52,
	ChargeID42 = 53,
	ChargeID43 = 54,
	ChargeID44 = 55,
	ChargeID45 = 56,
	ChargeID46 = 57,
	ChargeID47 = 58,
	ChargeID48 = 59,
	ChargeID49 = 60,
	ChargeID200 = 61,
	NewUserChargeID0 = 62,
	ChargeID102New = 63,
	MMY_1 = 1004,
	MMY_2 = 1015,
	MMY_3 = 1016,
	MMY_4 = 1017,
	MMY_5 = 1018,
	None,
	LevelSuccessUIRole,
	LevelSuccessUIRider,
	LevelSuccessUIPet,
	LevelSuccessUIWeapon,
	升级角色,
	升级宠物,
	升级坐骑,
	升级武器,
	SHOP_PET_FULLEXP_UPGRADE,
	SHOP_RIDER_FULLEXP_UPGRADE,
	SHOP_WP_FULLEXP_UPGRADE,
}

public class PayCostTip : MonoBehaviour 
{
    /// <summary>
    /// When true, a set chargeid replaces the label with that charge entry's desc on the free and
    /// money-only paths.
    /// </summary>
    public bool isShowPriceDes = false;

    public ChargeIDCustom chargeid = ChargeIDCustom.NULL;

    public ShowItemCount payInCurrency;
    public ShowItemCount payInFragment;
    public Text payInMoneyText;
    public Text buyBtnText;

	[HowinInspectorLabel("按钮是否动画，本地控制")]
	public bool Is_DoAnim = true;

	/// <summary>
	/// Created once and kept, so repeated setPayCost calls do not stack another looping tween.
	/// </summary>
	private Sequence seq;

    private bool Is_GiftChargeID = false;

	/// <summary>
	/// Static, so it applies to every instance; while true, the money-only label gets no price
	/// prefix.
	/// </summary>
	public static bool isShowDesWithoutMoneyPrice = true;

    public void setPayCost(PayConfigItem pci)
    {
        int paytype = -1; // 1表示钻石，2表示金币
        float showprice = 0;

        CheckChargeID();

        string fW = (chargeid == ChargeIDCustom.ChargeID2000 || chargeid == ChargeIDCustom.NULL) ? "购买" : "一键满级";
        // Label rule: ChargeID2000 or NULL gets 购买, or 领取 when the validation UI is off; any other
        // charge id gets 一键满级.
        if (DataController.instance.UseValidateUI(Is_GiftChargeID))
        {
            fW = (chargeid == ChargeIDCustom.ChargeID2000 || chargeid == ChargeIDCustom.NULL) ? "购买" : "一键满级";
        }
        else
        {
            fW = (chargeid == ChargeIDCustom.ChargeID2000 || chargeid == ChargeIDCustom.NULL) ? "领取" : "一键满级";
        }

        if (payInFragment != null)
        {
            if (pci.priceInFragment > 0)
            {
                showprice = pci.priceInFragment;

                payInFragment.ShowItem(pci.buyInFragmentId, pci.priceInFragment);
            }
            else
            {
                payInFragment.ShowItem(-1, 0);
            }
        }

        // Coin takes precedence: if both coin and diamond prices are set, only the coin price is
        // shown and paytype becomes 2. Item codes 2 and 1 match the coin and diamond codes above.
        if (pci.priceInCoin > 0)
        {
            paytype = 2;
            showprice = pci.priceInCoin;

            payInCurrency.ShowItem(2, 0, pci.priceInCoin, "x");
        }
        else
        {
            if (pci.priceInDiamond > 0)
            {
                paytype = 1;
                showprice = pci.priceInDiamond;

                payInCurrency.ShowItem(1, 0, pci.priceInDiamond, "x");
            }
            else
            {
                payInCurrency.ShowItem(-1, 0);
            }
        }
        //更改现金所显示的字。
        if (paytype == -1)
        {
            // With no coin, diamond or money price the item is free, and the money text shows 免费.
            if (pci.priceInMoney == 0f)
            {
                if (payInMoneyText != null)
                {
                    payInMoneyText.gameObject.SetActive(true);
                    payInMoneyText.text = "免费";

                    if (isShowPriceDes)
                    {
                        if (chargeid != ChargeIDCustom.NULL)
                        {
                            chargeConfig cc = PaymentManager.instance.getChargeItem((int)chargeid);
                            fW = cc.desc;
                        }
                    }
                }
            }
        }
        else
        {
            // A coin or diamond price with no money price hides the money text.
            if (pci.priceInMoney == 0f)
            {
                if (payInMoneyText != null)
                    payInMoneyText.gameObject.SetActive(false);
            }
        }

        
        if (pci.priceInMoney > 0f)
        {
            if (paytype == -1)
            {
                // For a money-only price with the validation UI, the label may gain a price
                // prefix. For example, priceInMoney 6 with isShowDesWithoutMoneyPrice false and
                // chargeid NULL gives 6元购买; with the flag at its default of true, it stays 购买.
                if (DataController.instance.UseValidateUI(Is_GiftChargeID))
                {
                    fW = (chargeid == ChargeIDCustom.ChargeID2000 || chargeid == ChargeIDCustom.NULL) ? "购买" : "一键满级";

                    if (!DataController.instance.isAdvancedHideCharge())
                    {
                        if (isShowPriceDes)
                        {
                            if (chargeid != ChargeIDCustom.NULL)
                            {

                                chargeConfig cc = PaymentManager.instance.getChargeItem((int)chargeid);

                                fW = (isShowDesWithoutMoneyPrice ? "" : pci.priceInMoney.ToString() + "元") + cc.desc;
                            }
                            else
                            {
                                fW = (isShowDesWithoutMoneyPrice ? "" : pci.priceInMoney.ToString() + "元") + fW;
                            }

                        }
                        else
                        {
                            fW = (isShowDesWithoutMoneyPrice ? "" : pci.priceInMoney.ToString() + "元") + fW;
                        }
                    }

                    if (payInMoneyText != null)
                    {
                        payInMoneyText.transform.localScale = Vector3.one * DataController.instance.m_MoneyScaleLarge;
                    }
                }
                else
                {
                    // Without the validation UI the label becomes 领取 or the charge desc, and the
                    // money text is shrunk instead of enlarged.
                    fW = "领取";

                    if (isShowPriceDes)
                    {
                        if (chargeid != ChargeIDCustom.NULL)
                        {
                            chargeConfig cc = PaymentManager.instance.getChargeItem((int)chargeid);
                            fW = cc.desc;
                        }
                    }

                    if (payInMoneyText != null)
                    {
                        payInMoneyText.transform.localScale = Vector3.one * DataController.instance.m_MoneyScaleSmall;
                    }
                }
            }

            if (payInMoneyText != null)
            {
                payInMoneyText.gameObject.SetActive(true);

                // Shown alone when money is the only price; otherwise prefixed with 或, so a coin
                // price plus 6 reads 或6元.
                if (paytype == -1)
                {

                    payInMoneyText.text = pci.priceInMoney.ToString() + "元";
                }
                else
                {
                    payInMoneyText.text = "或" + pci.priceInMoney + "元";
                }


            }
        }

        if (buyBtnText != null)
        {
            buyBtnText.text = fW;
        }

		// Runs after all texts are set, so this hiding overrides every branch above.
		if (DataController.instance.isAdvancedHideCharge() && payInMoneyText != null) {
			payInMoneyText.gameObject.SetActive(false);
		}

		PayButtonAnimType ClickBtnAnimType = DataController.instance.isPlayDTOnBuyButton();
		// Shake replays a scale shake after the configured delay on every loop. Breath sets the
		// start scale, then tweens to the end scale and back forever.
		if( ClickBtnAnimType == PayButtonAnimType.Shake)
		{
			if( Is_DoAnim)
			{
				if( seq== null)
				{
					seq = DOTween.Sequence()
						.Append(this.transform.DOShakeScale(TweenUIManager.instance.customPayButtonLoop_time, 0.5f, 10, 90).SetEase(TweenUIManager.instance.Button_ClickAni_ShakeScale_Ease).SetDelay(TweenUIManager.instance.customPayButtonLoop_delay))
							.SetLoops(-1, LoopType.Restart);
				}
			}
		}
		else if( ClickBtnAnimType == PayButtonAnimType.Breath)
		{
			if( Is_DoAnim)
			{
				if( seq== null)
				{
					this.transform.localScale = Vector3.one * TweenUIManager.instance.Breath_CustomPayButtonStart;
					seq = DOTween.Sequence()
						.Append( this.transform.DOScale(TweenUIManager.instance.Breath_CustomPayButtonEnd, TweenUIManager.instance.Breath_CustomPayButtonDuringTime).SetEase(TweenUIManager.instance.Breath_CustomPayButtonEase))
							.SetLoops(-1, LoopType.Yoyo);
				}
			}
		}
    }
    public void setPayCost(int payId, bool isGift = false)
    {
        // For -1, hides the price rows but leaves the button label and the gift flag as they were.
        if (payId == -1)
        {
            // 什么也不显示
            payInCurrency.ShowItem(-1, 0);
            if (payInFragment != null)
                payInFragment.ShowItem(-1, 0);
            if (payInMoneyText != null)
            {
                payInMoneyText.gameObject.SetActive(false);
            }
        }
        else
        {
            // Stored on the component and read by the validation check inside
            // setPayCost(PayConfigItem).
            Is_GiftChargeID = isGift;
            setPayCost(PayConfigManager.getPayConfig(payId));
        }
    }

    public void HideAll()
    {
        payInCurrency.ShowItem(-1, 0);
        if (payInFragment != null)
            payInFragment.ShowItem(-1, 0);
        if (payInMoneyText != null)
            payInMoneyText.gameObject.SetActive(false);
    }

    private void CheckChargeID()
    {
        // Rewrites chargeid itself, so the change persists for later calls. Because
        // CommonSoonChanceGift equals ChargeID101 (26), ChargeID101 is remapped too.
        if (chargeid == ChargeIDCustom.CommonSoonChanceGift
            || chargeid == ChargeIDCustom.ChargeID100
            || chargeid == ChargeIDCustom.ChargeID102
        )
        {
            chargeid = ChargeIDCustom.ChargeID7;
        }
    }
}
