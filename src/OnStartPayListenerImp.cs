/*
 * A payment-start listener that shows gift confirmations in DialogUISpecial. OnShowGift builds the
 * description from the charge's price and desc. When SetShowSpecialUserBuyItem was called first,
 * it also names the item and the reason. The flag is cleared after every dialog, so that wording
 * applies to one dialog only.
 */
using System;
using UnityEngine;
using Aldenia.SDK.Payment;
using Aldenia.Statistics;
using System.Linq;
using DG.Tweening;

public class OnStartPayListenerImp : OnStartPayListener
{
    public static int SpecialUser_BuyItemID = 0; //特殊用户要购买的物品
    public static DealReason SpecialUser_PayReason = DealReason.Clicked; //购买原因
    public static bool Is_ShowSpecialUserBuyItem = false;

    public static void SetShowSpecialUserBuyItem(int _itemId, DealReason _reason)
    {
        Is_ShowSpecialUserBuyItem = true;
        SpecialUser_BuyItemID = _itemId;
        SpecialUser_PayReason = _reason;
    }

    public static void InitShowSpecialUserBuyItem()
    {
        Is_ShowSpecialUserBuyItem = false;
    }

    public bool OnShowGift(int chargeId, string title, string message, Action<bool> callback)
    {
        chargeConfig mConfig = PaymentManager.instance.getChargeItem(chargeId);

        string price = "";
        string describe = "";
        string priceTip = "";
        price = DataController.instance.GetChinesePrice(mConfig.money);
        if (Is_ShowSpecialUserBuyItem)
        {
            describe = "为了打败胡多解救吉吉国王，增强熊大的实力消耗{0}补充{1}{2},赶快行动！";
            Item mItem = ItemManager.instance.GetItem(SpecialUser_BuyItemID);
            switch (SpecialUser_PayReason)
            {
                case DealReason.Clicked:
                    priceTip = "购买";
                    break;
                case DealReason.Upgrade:
                    priceTip = "升级";
                    break;
                default:
                    priceTip = "购买";
                    break;
            }
            // In this text {0} is the price, {1} is the charge desc, and {2} is 购买 or 升级 joined to
            // the item name. Every reason other than Upgrade uses 购买.
            describe = string.Format(describe, price, mConfig.desc, priceTip + mItem.name);
        }
        else
        {
            describe = "为了打败胡多解救吉吉国王，增强熊大的实力消耗{0}购买{1},赶快行动！";
            if (mConfig.desc.Contains("购买"))
            {
                // The word is removed because the template already puts 购买 before {1}.
                mConfig.desc = mConfig.desc.Replace("购买", "");
            }
            describe = string.Format(describe, price, mConfig.desc);
        }

        // The callback is passed to DialogUISpecial, which invokes it with the buy choice when the
        // dialog closes.
        DialogUISpecial.Show(title,describe, callback);

        InitShowSpecialUserBuyItem();
        return true;
    }

    public bool OnStart(int chargeId, Action<bool, bool> callback)
    {
        /// 不在做购买确认，外部调用
        return false; // true will not be call
    }

    public void ShowLittleChargeGift()
    {
    }
}
