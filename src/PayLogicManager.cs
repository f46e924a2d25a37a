/*
 * Runs in-game purchases (buy, unlock, upgrade, quick upgrade and gift). Each public entry point
 * returns early when PaymentManager.CheckCanPay refuses, then logs the intent and hands the
 * request on. dealPay first tries fragments, then coin or diamond, and starts a store payment only
 * when those fail. The store result comes back to OnPayResult, which replays dealPay with force
 * set. The pending request is kept in static fields that each new call overwrites, so OnPayResult
 * always replays the most recent request.
 */
using UnityEngine;

public class PayLogicManager
{
    /// <summary>
    /// Snapshot of the latest dealPay request. OnPayResult replays it once a store payment
    /// succeeds.
    /// </summary>
    private static PayConfigItem _payItem;
    private static ItemID _itemId;
    private static int _toLevel;
    private static DealPayReason _reason;
    private static int _buyCount;
    private static CallBack_Void_B _callback;

    /// <summary>
    /// Gifts skip dealPay. The store buys by tag, and OnPayGiftResult passes the raw result to the
    /// caller. Like every Start call here, the first argument is -1 when a second confirmation is
    /// wanted and -999 otherwise.
    /// </summary>
    public static void dealGift(string giftTag, int uniqueId, PayPos pos, CallBack_Void_B callback, bool needCheckSecondSure = true)
    {
        if (!PaymentManager.instance.CheckCanPay())
        {
            return;
        }
        LogSender.SaveIntentPayInfo(PayReason.Buy, uniqueId, 1, -1, pos, "");
        _callback = callback;
        PaymentManager.instance.StartPayByTag(needCheckSecondSure ? -1 : -999, giftTag, 1, OnPayGiftResult);
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    /// <param name="payItem">计费点常量</param>
    /// <param name="itemId">物品Id</param>
    /// <param name="buyCount">购买数量</param>
    /// <param name="callback">支付完成的回调</param>
    public static void dealBuy(PayConfigItem payItem, int itemId, int buyCount, PayPos pos, CallBack_Void_B callback, bool needCheckSecondSure = true)
    {
        if (!PaymentManager.instance.CheckCanPay())
        {
            return;
        }
        LogSender.SaveIntentPayInfo(PayReason.Buy, itemId, 1, -1, pos, "");
        // Without a config only priceInMoney is filled; the other prices keep their PayConfigItem
        // defaults.
        if (payItem == null)
        {
            payItem = new PayConfigItem();
            payItem.priceInMoney = PaymentManager.FindItemBuyMoney(itemId, buyCount);
        }
        // Purchases pass toLevel -1, so the level checks in dealPay never apply to them.
        dealPay(payItem, (ItemID)itemId, -1, buyCount, DealPayReason.购买物品, callback, false, needCheckSecondSure);
    }

    /// <summary>
    /// 解锁物品
    /// </summary>
    /// <param name="payItem">计费点常量</param>
    /// <param name="itemId">物品Id</param>
    /// <param name="minLevel">解锁等级</param>
    /// <param name="callback">支付完成的回调</param>
    public static void dealUnlock(PayConfigItem payItem, ItemID itemId, int minLevel, PayPos pos, CallBack_Void_B callback, bool needCheckSecondSure = true)
    {
        if (!PaymentManager.instance.CheckCanPay())
        {
            return;
        }
        LogSender.SaveIntentPayInfo(PayReason.Buy, (int)itemId, minLevel, -1, pos, "");
        if (payItem == null)
        {
            payItem = new PayConfigItem();
            payItem.priceInMoney = PaymentManager.FindItemBuyMoney((int)itemId, 1);
        }
        // Unlock targets level 1 and passes true for the confirmation flag whatever
        // needCheckSecondSure was given.
        dealPay(payItem, itemId, 1, 1, DealPayReason.解锁, callback, false, true);
    }

    /// <summary>
    /// 升级物品
    /// </summary>
    /// <param name="payItem">计费点常量</param>
    /// <param name="itemId">物品Id</param>
    /// <param name="toLevel">目标等级（包含）</param>
    /// <param name="callback">支付完成的回调</param>
    public static void dealUpgrade(PayConfigItem payItem, ItemID itemId, int toLevel, PayPos pos, CallBack_Void_B callback, bool needCheckSecondSure = true)
    {
        if (!PaymentManager.instance.CheckCanPay())
        {
            return;
        }
        LogSender.SaveIntentPayInfo(PayReason.Upgrade_Role, (int)itemId, toLevel, -1, pos, "");
        if (payItem == null)
        {
            payItem = new PayConfigItem();
            payItem.priceInMoney = PaymentManager.FindItemUpgradeMoney((int)itemId, toLevel);
        }
        dealPay(payItem, itemId, toLevel, 1, DealPayReason.升级, callback, false, needCheckSecondSure);
    }

    /// <summary>
    /// 快速升级
    /// </summary>
    /// <param name="payItem">计费点常量</param>
    /// <param name="itemId">物品Id</param>
    /// <param name="maxLevel">最大等级</param>
    /// <param name="callback">支付完成的回调</param>
    public static void dealQuickUpgrade(PayConfigItem payItem, ItemID itemId, int maxLevel, PayPos pos, CallBack_Void_B callback, bool needCheckSecondSure = true)
    {
        if (!PaymentManager.instance.CheckCanPay())
        {
            return;
        }
        LogSender.SaveIntentPayInfo(PayReason.Upgrade_Role, (int)itemId, maxLevel, -1, pos, "");
        if (payItem == null)
        {
            payItem = new PayConfigItem();
            payItem.priceInMoney = PaymentManager.FindItemQuickUpgradeMoney((int)itemId);
        }
        dealPay(payItem, itemId, maxLevel, 1, DealPayReason.一键满级, callback, false, needCheckSecondSure);
    }

    /// <summary>
    /// 实际处理支付信息，消费支付
    /// </summary>
    /// <param name="payItem"></param>
    /// <param name="itemId"></param>
    /// <param name="toLevel"></param>
    /// <param name="buyCount"></param>
    /// <param name="reason"></param>
    /// <param name="callback"></param>
    private static void dealPay(PayConfigItem payItem, ItemID itemId, int toLevel, int buyCount, DealPayReason reason, CallBack_Void_B callback, bool force, bool needCheckSecondSure = true)
    {
        // Stored before any charging so that OnPayResult can replay exactly this request.
        _payItem = payItem;
        _itemId = itemId;
        _toLevel = toLevel;
        _reason = reason;
        _callback = callback;
        _buyCount = buyCount;
        // 判断是否能支付钻石或金币
        ItemID buyLessItemId = 0;
        int buyLessPrice = 0;
        bool isSuccess = false;
        // The do/while(false) works as a breakable block. A break leaves with isSuccess decided;
        // falling to the end means a store payment has started and its result arrives later in
        // OnPayResult.
        do
        {
            // Fragments are tried first. If the player lacks enough, the coin, diamond and money
            // prices are tried next.
            if (payItem.buyInFragmentId > 0)
            {
                if (ItemManager.instance.UseItem(payItem.buyInFragmentId, payItem.priceInFragment))
                {
                    isSuccess = true;
                    break;
                }
            }

            // Coin wins over diamond when both are set, and only one currency is tried.
            if (payItem.priceInCoin > 0)
            {
                buyLessItemId = ItemID.Coin;
                buyLessPrice = payItem.priceInCoin;
            }
            else if (payItem.priceInDiamond > 0)
            {
                buyLessItemId = ItemID.Diamond;
                buyLessPrice = payItem.priceInDiamond;
            }
            else
            {
                // With no coin, diamond or money price the item is free and succeeds at once. A
                // fragment-only price that could not be paid ends here with isSuccess false and no
                // store call.
                if (payItem.priceInMoney <= 0)
                {
                    if (payItem.priceInFragment > 0)
                    {
                        //碎片消费肯定会在之前的if里消费完成，理论上不会走到这一步
                        break;
                    }
                    else
                    {
                        isSuccess = true;
                        break;
                    }
                }
            }

            if (buyLessItemId != 0)
            {
                if (ItemManager.instance.UseItem(buyLessItemId, buyLessPrice))
                {
                    isSuccess = true;
                    break;
                }
            }

            // Reached only when the coin or diamond spend failed, or when only a money price is
            // set.
            isSuccess = false;

            // A money price opens the store call that matches the reason. On the replay, force is
            // true, so the charge counts as paid without a second store call.
            if (payItem.priceInMoney > 0)
            {
                if (force)
                {
                    isSuccess = true;
                    break;
                }
                switch (reason)
                {
                    case DealPayReason.解锁:
                    case DealPayReason.购买物品:
                        PaymentManager.instance.StartBuyItem(needCheckSecondSure ? -1 : -999, (int)itemId, buyCount, OnPayResult);
                        break;
                    case DealPayReason.升级:
                        PaymentManager.instance.StartUpgrade(needCheckSecondSure ? -1 : -999, toLevel, (int)itemId, OnPayResult);
                        break;
                    case DealPayReason.一键满级:
                        PaymentManager.instance.StartOneUpgrade(needCheckSecondSure ? -1 : -999, (int)itemId, OnPayResult);
                        break;
                }
            }
            else
            {
                // Reached only with a coin or diamond price, so buyLessItemId is set. For example,
                // priceInCoin 500 with too few coins buys priceInLess coins from the store. The
                // replay then tries the coin spend again.
                PaymentManager.instance.StartBuyItem(needCheckSecondSure ? -1 : -999, (int)buyLessItemId, payItem.priceInLess, OnPayResult);
            }
        } while (false);

        // Nothing is granted while isSuccess is false; the grant waits for OnPayResult.
        Item item = ItemManager.instance.GetItem(itemId);
        if (isSuccess)
        {
            //金钱结算准备落地，如果成功，执行自己的逻辑，如果失败，走PaymentManager的逻辑流程，即商店转换流程，至少暂时是这样
            switch (reason)
            {
                case DealPayReason.解锁:
                    // Adds one copy only when none is owned, and only raises the level, so
                    // repeating an unlock never duplicates the item.
                    if (item.Count <= 0)
                    {
                        ItemManager.instance.AddItem(itemId, 1);
                    }
                    if (item.Level < toLevel)
                    {
                        ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    }
                    break;
                case DealPayReason.升级:
                    if (item.Level < toLevel)
                    {
                        ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    }
                    break;
                case DealPayReason.购买物品:
                    // A store payment (force with a money price) has granted the item already.
                    if (!force || payItem.priceInMoney <= 0)
                    {
                        ItemManager.instance.AddItem(itemId, buyCount);
                    }
                    break;
                case DealPayReason.一键满级:
                    // Quick upgrade sets the level to maxLevel even if the item is already at or
                    // above it, unlike the upgrade case.
                    ItemManager.instance.UpgradeItemTo(itemId, toLevel);
                    break;
            }
            // The callback gets true only here. false is reported only from OnPayResult.
            if (_callback != null)
            {
                _callback(true);
            }
        }
    }

    /// <summary>
    /// On store success dealPay is replayed with force set; param1 and param2 are not read.
    /// </summary>
    private static void OnPayResult(bool result, int param1, int param2)
    {
        if (result)
        {
            dealPay(_payItem, _itemId, _toLevel, _buyCount, _reason, _callback, true);
        }
        else
        {
            if (_callback != null)
            {
                _callback(false);
            }
        }
    }

    private static void OnPayGiftResult(bool result,int param1,int param2)
    {
        if (_callback != null)
        {
            _callback(result);
        }
    }

}
