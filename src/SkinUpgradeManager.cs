/*
 * Charges for a skin unlock or upgrade and applies the change to the skin item. Fragments are
 * tried first, then coins, else diamonds. When those fail, a money price starts an external
 * payment, and OnPayResult replays the stored request with force so the change applies without a
 * second charge. force has no default here, so every caller must choose it.
 */
using UnityEngine;

//皮肤升级时扣费的管理类
public class SkinUpgradeManager {
    /// <summary>
    /// Latest request, rewritten on every call including the replay, and read by OnPayResult.
    /// </summary>
    private static PayConfigItem _payItem;
    private static ItemID _roleId;
    private static int _toLevel;
    private static DealSkinReason _reason;
    /// <param name="force">是否人民币强制扣费</param>
    public static void dealPay(PayConfigItem payItem, ItemID roleId, int toLevel, DealSkinReason reason, bool force) {
        _payItem = payItem;
        _roleId = roleId;
        _toLevel = toLevel;
        _reason = reason;

        ItemID moneyId = 0;
        int moneyCount = 0;
        bool success = false;
        //优先使用对应碎片
        if (payItem.buyInFragmentId > 0) {
            // A short fragment balance falls through to the currency prices.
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
                // Only the fragment price is checked here. An unpriced skin is free, while a
                // fragment-priced one whose charge failed shows the alert.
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
                // Counts as paid without charging; OnPayResult passes true after its payment
                // succeeds.
                success = true;
                goto Label_B;
            }
            switch (reason) {
                case DealSkinReason.Unlock: {
                        PaymentManager.instance.StartBuyItem(-1, (int)roleId, 1, OnPayResult);
                    }
                    break;
                case DealSkinReason.Upgrade: {
                        PaymentManager.instance.StartUpgrade(-1, toLevel, (int)roleId, OnPayResult);
                    }
                    break;
                case DealSkinReason.QuickUpgrade: {
                        PaymentManager.instance.StartOneUpgrade(-1, (int)roleId, OnPayResult);
                    }
                    break;
            }
        } else {
            // Currency fell short and no money price exists: buys that currency with priceInLess,
            // and the replay retries the same charge.
            PaymentManager.instance.StartBuyItem(-1, (int)moneyId, payItem.priceInLess, OnPayResult);
        }

        Label_B: ;
        //扣款成功，处理剩下的逻辑
        Item item = ItemManager.instance.GetItem(roleId);
        if (success) {
            switch (reason) {
                case DealSkinReason.Unlock: {
                        // Unlock only grants the skin and leaves its level as it is.
                        if (item.Count <= 0) {
                            ItemManager.instance.AddItem(roleId, 1);
                        }
                    }
                    break;
                case DealSkinReason.Upgrade: {
                        if (item.Level < toLevel) {
                            ItemManager.instance.UpgradeItemTo(roleId, toLevel);
                        }
                    }
                    break;
                case DealSkinReason.QuickUpgrade: {
                    }
                    // A paid quick upgrade leaves the skin item unchanged.
                    break;
            }
        }
    }

    /// <summary>
    /// param1 and param2 are not read.
    /// </summary>
    public static void OnPayResult(bool result, int param1, int param2) {
        if (result) {
            dealPay(_payItem, _roleId, _toLevel, _reason, true);
        }
    }
}
