/*
 * Charges for a rider unlock or upgrade and applies the change to the rider item. dealPay tries
 * the fragment price first, then coins, else diamonds. If none of these is paid and a money price
 * exists, it starts an external payment. Its callback, OnPayResult, replays the stored request
 * with force, so the change applies without a second charge.
 */
using UnityEngine;

//坐骑升级时扣费的管理类
public class RiderUpgradeManager {
    /// <summary>
    /// Arguments of the latest dealPay call, replayed by OnPayResult; every call, the replay
    /// included, overwrites them.
    /// </summary>
    private static PayConfigItem _payItem;
    private static ItemID _roleId;
    private static int _toLevel;
    private static DealRiderReason _reason;
    /// <param name="force">是否人民币强制扣费</param>
    public static void dealPay(int payItem, ItemID roleId, int toLevel, DealRiderReason reason, bool force) {
        dealPay(PayConfigManager.getPayConfig(payItem), roleId, toLevel, reason, force);
    }
    public static void dealPay(PayConfigItem payItem, ItemID roleId, int toLevel, DealRiderReason reason, bool force = false) {
        _payItem = payItem;
        _roleId = roleId;
        _toLevel = toLevel;
        _reason = reason;

        ItemID moneyId = 0;
        int moneyCount = 0;
        bool success = false;
        //优先使用对应碎片
        if (payItem.buyInFragmentId > 0) {
            // A failed fragment charge falls through to the coin and diamond prices.
            if (ItemManager.instance.UseItem(payItem.buyInFragmentId, payItem.priceInFragment)) {
                success = true;
                goto Label_B;
            }
        }
        //优先金币扣费
        if (payItem.priceInCoin > 0) {
            moneyId = ItemID.Coin;
            moneyCount = payItem.priceInCoin;
        } else if (payItem.priceInDiamond > 0) {
            moneyId = ItemID.Diamond;
            moneyCount = payItem.priceInDiamond;
        } else {
            //没有金币钻石，默认人民币扣费
            if (payItem.priceInMoney > 0) { }
            //没有配置扣款的话
            else {
                // No coin, diamond or money price is set here. A fragment price means the fragment
                // charge failed, so the alert shows and nothing changes; otherwise the change is
                // free.
                if (payItem.priceInFragment > 0) {
                    UIManager.instance.showAlertTip("碎片不足");
                    goto Label_B;
                }
                success = true;
                goto Label_B;
            }
        }
        if (moneyId != 0) {
            if (ItemManager.instance.UseItem(moneyId, moneyCount)) {
                success = true;
                goto Label_B;
            }
        }
        //默认节省金币钻石不足时转为人民币扣款
        success = false;
        //人民币点购
        if (!success && payItem.priceInMoney > 0) {
            //强制由金币钻石自动变为人民币消费
            if (force) {
                // OnPayResult passes force after a successful external payment, so the charge
                // counts as paid without spending anything.
                success = true;
                goto Label_B;
            }
            // Without force the matching payment flow starts and success stays false, so the rider
            // changes only when the callback replays the call.
            switch (reason) {
                case DealRiderReason.Unlock: {
                        PaymentManager.instance.StartBuyItem(-1, (int)roleId, 1, OnPayResult);
                    }
                    break;
                case DealRiderReason.Upgrade: {
                        PaymentManager.instance.StartUpgrade(-1, toLevel, (int)roleId, OnPayResult);
                    }
                    break;
                case DealRiderReason.QuickUpgrade: {
                        PaymentManager.instance.StartOneUpgrade(-1, (int)roleId, OnPayResult);
                    }
                    break;
            }
        } else {
            // Coins or diamonds fell short and no money price exists: starts a purchase of that
            // currency with priceInLess, and the replay then retries the same currency charge.
            PaymentManager.instance.StartBuyItem(-1, (int)moneyId, payItem.priceInLess, OnPayResult);
        }

        Label_B: ;
        //扣款成功，处理剩下的逻辑
        Item item = ItemManager.instance.GetItem(roleId);
        if (success) {
            switch (reason) {
                // Adds the rider if none is held and raises it to minLevel when its level is at or
                // below minLevel.
                case DealRiderReason.Unlock: {
                        if (item.Count <= 0) {
                            ItemManager.instance.AddItem(roleId, 1);
                        }
                        Rider rider = RiderManager.instance.getRider((int)roleId);
                        if (item.Level <= rider.minLevel) {
                            ItemManager.instance.UpgradeItemTo(roleId, rider.minLevel);
                        }
                    }
                    break;
                case DealRiderReason.Upgrade: {
                        if (item.Level <= toLevel) {
                            int upgradeCount = RiderManager.instance.getRiderUpgradeCount((int)roleId);
                            Item itemForUpgrade = ItemManager.instance.GetItem((int)roleId);
                            Rider rider = RiderManager.instance.getRider((int)roleId);
                            // Each level allows upgradeCounts[Level - 1] paid steps, so Level must
                            // be at least 1. Below that count the step is recorded and the level
                            // is rewritten unchanged; at it the item jumps to toLevel. Example
                            // with a limit of 3: count 1 becomes 2 at the same level, while count
                            // 3 reaches toLevel.
                            if (upgradeCount < rider.upgradeCounts[itemForUpgrade.Level - 1]) {
                                //可以升级的次数限制
                                RiderManager.instance.setRiderUpgradeCount((int)roleId, upgradeCount + 1);
                                ItemManager.instance.UpgradeItemTo(roleId, itemForUpgrade.Level);
                            } else {
                                ItemManager.instance.UpgradeItemTo(roleId, toLevel);
                            }
                        }
                    }
                    break;
                case DealRiderReason.QuickUpgrade: {
                        ItemManager.instance.UpgradeItemTo(roleId, toLevel);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Replays only on success; param1 and param2 are not read.
    /// </summary>
    public static void OnPayResult(bool result, int param1, int param2) {
        if (result) {
            dealPay(_payItem, _roleId, _toLevel, _reason, true);
        }
    }
}
