/*
 * Collects static game-wide helpers. The main one is a purchase pipeline: it picks a pay
 * configuration by reason, records an intent log, then settles the cost from fragments, coin,
 * diamond or a real-money payment. A purchase flows from the IPayData extension dealPay to the
 * payID overload and then to the PayConfigItem overload. That last overload stores its inputs in
 * static fields so the asynchronous OnPayResult callback can call it again with force set once a
 * money payment succeeds. The s_isInPay flag is set just before each PaymentManager call and
 * cleared in OnPayResult, so any purchase started while one is pending returns at once. The
 * remaining methods are independent UI, time-storage, tag-count, layer and coroutine helpers,
 * mostly written as extension methods.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

/// <summary>
/// 计费点类型
/// </summary>
public enum PayPosCustom
{
    /// <summary>
    /// Default position for the IPayData dealPay overload, and the position logged when sendPayLog
    /// meets an unhandled reason.
    /// </summary>
    UnDefine = -2,
    None = -1,
    AD = 1,               //天降惊喜
    选人界面 = 2,              //升级角色伙伴点击解锁
    武器界面 = 3,              //武器界面升级武器点击解锁武器
    宠物界面 = 4,               //宠物界面
    坐骑界面 = 5,              //坐骑界面
    换肤界面 = 6,               //换肤界面
    选关界面 = 7,               //选关界面 购买道具 小计费
    关前推送界面 = 8,             //关卡开始前推送界面
    结算推送界面 = 9,           //关卡结束后推送界面
    升级界面 = 10,                //升级界面 购买道具 小计费
    游戏中升级界面 = 11,                //升级界面 购买道具 小计费
    商店界面 = 12,                //商店界面
    十连抽界面 = 13,                  //活动界面
    大转盘界面 = 14,              //活动界面
    VIP界面 = 15,                  //活动界面
    运行界面 = 16,                //运行时点击计费点
    死亡复活界面 = 17,                //死亡复活界面
    提升能力界面 = 18,               //提升能力
    账号升级界面 = 19,             //账号升级
    掉落礼包 = 20,           //掉落礼包
    大礼包界面 = 21,                //活动礼包
    关卡结算界面 = 22,               //游戏结算界面
    翻牌界面 = 23,              //翻牌界面
    结束重新开始游戏界面 = 24,
    人物升级界面 = 25,           //人物升级
    宠物升级界面 = 26,             //宠物升级
    坐骑升级界面 = 27,             //坐骑升级
    武器升级界面 = 28,             //武器升级
    装备界面 = 30,                   //装备界面
    试衣间 = 31,                    //换装试衣间
    在线奖励界面 = 32,                      //礼包界面
    热气球界面 = 33,                   //热气球界面
    船界面 = 34,                 //船界面
    全明星赛入口 = 35,                           //全明星赛入口
    导演的礼物界面 = 36,     //导演的礼物界面
    重走世界尽头入口 = 37,                     //重走世界尽头
    学习技能界面 = 38,           //学习技能界面
    实物转盘界面 = 39,          //实物转盘界面
    重新录制 = 40,                     //重新录制回放
    购买红包炸弹 = 41,                     //购买红包炸弹
    装扮界面 = 42,                     //购买装扮界面
    帽子界面 = 43,                     //购买帽子界面
    背包界面 = 44,                     //购买背包界面
    鱼界面 = 45,                     //购买鱼界面
    春日防卫队界面 = 46,                     //购买春日防卫队界面
    春日防卫队升级界面 = 47,                     //购买春日防卫队升级界面
    船升级界面 = 48,                     //购买船升级界面
    游戏封面 = 49,                     //游戏封面
    解救同伴 = 50,                     //解救同伴
    选择头像界面 = 51,                     //选择头像界面
    游戏暂停界面 = 52,                     //游戏暂停界面
    在线礼包界面 = 53,                     //在线礼包界面
    关卡选择界面 = 54,                     //关卡选择界面
    技能展示界面 = 55,                     //技能展示界面
    游戏中界面 = 56,                     //游戏中界面
    小额礼包界面 = 57,                     //小额礼包界面
    推送物品界面 = 58,                     //推送物品界面
    战前准备界面 = 59,                     //战前准备界面
    推送角色升级界面 = 60,                     //推送角色升级界面
    推送机甲熊大界面 = 61,                     //推送机甲熊大界面
    关卡详情界面 = 62,                     //关卡详情界面
    购买角色提示框界面 = 63,                     //购买角色提示框界面
    七日登录礼包界面 = 64,                     //七日登录礼包界面
    飞行器界面 = 65,                     //飞行器界面
    特殊用户二次确认界面 = 66,                     //特殊用户二次确认界面
    无计费点版本商店界面 = 67,                     //无计费点版本商店界面
    Nan_Treasure = 68,
    SUPER_DICE = 69,
    IceCavern = 70,
    宠物Icon点中 = 71,
    装备Icon点中 = 72,
    EQUIPMENT_UPGRADE = 73,
    PUSH_item_upgrade = 74,
    一键满级 = 75,
    PAYPOS_LICENSE_FLY = 76,
    RoleFull = 77,
    RoleBuy = 78,
    游戏内推送解锁武器 = 79,
    主页横版礼包 = 80,
    PosBackFromLevel = 81,
    PosRushTimeLimitGift5008 = 82,
    LevelDetail = 83,
    LevelSuccess = 84,
    LevelSuccessActivity = 85,
    TRIAL_END_PET_DO_PAY = 86,
    VIP_PDMB = 87,
    UnLock = 88,
    Ingame_SecretWeaponRoLeJinPartBuyButton = 89,
    PET_UI = 90,
    PET_FREE_UNLOCK = 91,
    PET = 92,
    pushDialog = 93,
    JiaJiaBearPopBuyButton = 94,
    Upgrade = 95,
    推送界面直接购买 = 96,
    关卡成功_推送礼包 = 97,
    ResurrectionUI = 98,
    Rider = 99,
    rider_ckz_dj = 100,
    人物强化 = 101,
    PP_ROLE_UPRADE = 102,
    PP_ROLE_DEAD = 103,
    Save_partner = 104,
    POS_SEVEN_DAYS_REWARD = 105,
    SHOWMSG = 106,
    人物选择界面 = 107,
    武器选择界面 = 108,
    地图界面 = 109,
    宠物选择界面 = 110,
    坐骑选择界面 = 111,
    Custom_Null = 112,
    Custom_RoleSelectUI = 113,
    Custom_WindowsUI = 114,
    Custom_InSmallChargeUIType4 = 115,
    Custom_PetSelectUI = 116,
    Custom_GoldShopUI = 117,
    Custom_AutoBoxNoticeUI = 118,
    Custom_RoleUI = 119,
    Role_TimeLimited = 120,
    C_BackpackUnlockShop = 121,
    indexBackpack = 122,
    indexHat = 123,
    indexPet = 124,
    indexEquipment = 125,
    indexTip = 126,
    COMPANION_UPDATE = 127,
    RolePay = 128,
    EquipPay = 129,
    UIRole = 130,
    JudgeShipBuy = 131,
    JudgeShipNormalUpgrade = 132,
    能力提升界面 = 133,
    WEAPON_UPGRADE_UI = 134,
    VIP随机卡 = 135,
}

/// <summary>
/// 伙伴标签
/// </summary>
public static class TagString
{
    /// <summary>
    /// getItemCountByTag compares these against Item.tag with exact, case-sensitive equality;
    /// Package and Backpack hold different strings, so an item tagged with one is not counted under
    /// the other.
    /// </summary>
    public const string Role = "role"; //角色
    public const string Package = "ballonpackage"; //背包
    public const string Equipment = "equipment"; //装备
    public const string Hat = "hat";    //帽子
    public const string Backpack = "backpack";   //背包
    public const string Skin = "skin";  //换肤
    public const string Pet = "pet";    //宠物
    public const string Collocation = "collocation";    //装扮
    public const string Fish = "fish";  //鱼
    public const string Ship = "ship";  //船
    public const string Rider = "rider";  //坐骑
    public const string Weapon = "weapon";  //武器
    public const string Companion = "companion";    //伙伴
    public const string Diamond = "diamond";    //钻石
    public const string FlyEquipment = "flyequipment";    //飞行器装备
}

/// <summary>
/// Static class, so every method whose first parameter is marked this acts as an extension on
/// IPayData, Image, Button, GameObject or UIManager.
/// </summary>
public static class GameHelper
{
    #region 逻辑方法

    /// <summary>
    /// Reuses the object's TouchListener or adds one, then subscribes a handler that sends true to
    /// callbackRight and false to callbackLeft; each call adds one more handler, so calling it
    /// twice on one object fires both pairs on every swipe.
    /// </summary>
    public static void addTouchListener(GameObject obj, CallBack_Void callbackLeft, CallBack_Void callbackRight)
    {
        TouchListener list = obj.GetComponent<TouchListener>();
        if (list == null) { list = obj.AddComponent<TouchListener>(); }
        list.mOnSliderListener += (bool toRight) =>
            {
                if (toRight)
                {
                    callbackRight();
                }
                else
                {
                    callbackLeft();
                }
            };
    }

    /// <summary>
    /// 给MonoBehaviour添加触摸监听(用于选角色、换装备模型旋转)
    /// </summary>
    /// <param name="mb"></param>
    /// <param name="callbackLeft"></param>
    /// <param name="callbackRight"></param>
    public static void addTouchListener(MonoBehaviour mb, CallBack_Void callbackLeft, CallBack_Void callbackRight)
    {
        // Goes through the GameObject overload on the component's own object, so it shares one
        // TouchListener with listeners added directly to that object.
        addTouchListener(mb.gameObject, callbackLeft, callbackRight);
    }

    /// <summary>
    /// AddComponent runs on every call, so calling this twice for the same label attaches two
    /// ItemListener components, each initialised with the id and label.
    /// </summary>
    public static void addItemListener(ItemIDCustom id, Text label)
    {
        ItemListener listen = label.gameObject.AddComponent<ItemListener>();
        listen.Init(id, label);
    }

    /// <summary>
    /// Plain enum cast with no range check, so the numeric value must equal the intended
    /// ItemIDCustom member.
    /// </summary>
    public static void addItemListener(ItemID id, Text label)
    {
        addItemListener((ItemIDCustom)id, label);
    }

    /// <summary>
    /// Same unchecked cast from a raw int.
    /// </summary>
    public static void addItemListener(int id, Text label)
    {
        addItemListener((ItemIDCustom)id, label);
    }

    /// <summary>
    /// 写入数据文件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="c">数据对象</param>
    /// <param name="count">生成数量</param>
    public static void writeFile<T>(T c, string path, int count = 3)
    {
        // Puts count copies of c into a list and serialises the list to path; the default of 3
        // writes three identical entries, and a count of zero or less writes an empty list.
        List<T> list = new List<T>();
        for (int i = 0; i < count; ++i)
        {
            list.Add(c);
        }
        FileUtil.writeConfigToFile<List<T>>(path, list, false);
    }


    /// <summary>
    /// 购买某个物品
    /// </summary>
    /// <param name="payData"></param>
    /// <param name="reason"></param>
    /// <param name="callback"> 正常支付后续的操作</param>
    /// <param name="pos"></param>
    public static void dealPay(this IPayData payData, DealReason reason = DealReason.Unlock, PayPosCustom pos = PayPosCustom.UnDefine, CallBack_Void callback = null)
    {
        // Unlock uses the unlock config and the minimum level. Upgrade uses the config for the
        // current level and targets one above it, so level 3 gives toLevel 4. QuickUpgrade uses
        // the quick-upgrade config and the maximum level. Any other reason logs an error and
        // passes -1 as both payID and toLevel.
        int payID;
        int toLevel;
        switch (reason)
        {
            case DealReason.Unlock:
                payID = payData.getPayConfigIDUnlock();
                toLevel = payData.getMinLevel();
                break;
            case DealReason.Upgrade:
                payID = payData.getPayConfigIDUpgradeByLevel(payData.Iitem.Level);
                toLevel = payData.Iitem.Level + 1;
                break;
            case DealReason.QuickUpgrade:
                payID = payData.getPayConfigIDQuickUpgrade();
                toLevel = payData.getMaxLevel();
                break;
            default:
                Debug.LogError("GameHelper:sendPayLog-----支付失败-----LogSender发送失败");
                payID = -1;
                toLevel = -1;
                break;
        }
        dealPay(payID, payData, toLevel, reason, pos, callback);
    }

    /// <summary>
    /// 购买某个物品
    /// </summary>
    /// <param name="payID"></param>
    /// <param name="payData"></param>
    /// <param name="toLevel"></param>
    /// <param name="reason"></param>
    /// <param name="callback">正常支付后续的操作</param>
    /// <param name="pos"></param>
    public static void dealPay(int payID, IPayData payData, int toLevel, DealReason reason, PayPosCustom pos, CallBack_Void callback = null)
    {
        // Intent is logged before the purchase attempt, so an entry is written even when the
        // attempt is then blocked, skipped because a payment is pending, or fails.
        sendPayLog(payData, toLevel, reason, pos);
        // Always enters with force false, so a real-money item goes through PaymentManager rather
        // than being granted straight away.
        dealPay(PayConfigManager.getPayConfig(payID), payData, toLevel, reason, callback, false);
    }

    /// <summary>
    /// 发送购买日志
    /// </summary>
    /// <param name="payData"></param>
    /// <param name="toLevel"></param>
    /// <param name="reason"></param>
    /// <param name="pos"></param>
    private static void sendPayLog(IPayData payData, int toLevel, DealReason reason, PayPosCustom pos)
    {
        // QuickUpgrade is logged as an upgrade at the item's current level rather than at toLevel.
        // Any other reason logs -1 placeholders with the UnDefine position.
        switch (reason)
        {
            case DealReason.Unlock:
                LogSender.SaveIntentPayInfo(PayReason.unlock, payData.Iitem.itemId, toLevel, -1, (PayPos)pos, "");
                break;
            case DealReason.Upgrade:
                LogSender.SaveIntentPayInfo(PayReason.upgrade, payData.Iitem.itemId, toLevel, -1, (PayPos)pos, "");
                break;
            case DealReason.QuickUpgrade:
                LogSender.SaveIntentPayInfo(PayReason.upgrade, payData.Iitem.itemId, payData.Iitem.Level, -1, (PayPos)pos, "");
                break;
            default:
                LogSender.SaveIntentPayInfo(PayReason.unlock, -1, -1, -1, (PayPos)PayPosCustom.UnDefine, "");
                Debug.LogError("GameHelper:sendPayLog-----支付失败-----LogSender发送失败");
                break;
        }
    }

    /// <summary>
    /// 购买某个物品
    /// </summary>
    /// <param name="payID"></param>
    /// <param name="itemID"></param>
    /// <param name="reason"></param>
    public static void dealPay(int payID, int itemID, int payLog1, int payLog2, PayReason reason, PayPosCustom payPos, CallBack_Void callback)
    {
        // Purchase with no IPayData: the caller supplies both log values, and itemID travels in
        // the toLevel slot with reason Other. If a real-money payment is needed, the default
        // branch below therefore buys itemID.
        LogSender.SaveIntentPayInfo(reason, itemID, payLog1, payLog2, (PayPos)payPos, "");
        dealPay(PayConfigManager.getPayConfig(payID), null, itemID, DealReason.Other, callback, false);
    }

    /// <summary>
    /// Written only by resetIsinpayWithDelay in this class; the dealPay guard reads s_isInPay
    /// instead.
    /// </summary>
    public static bool isInPay = false;
    /// <summary>
    /// 购买某个物品
    /// </summary>
    /// <param name="payItem"></param>
    /// <param name="payData"></param>
    /// <param name="toLevel"></param>
    /// <param name="reason"></param>
    public static void dealPay(PayConfigItem payItem, IPayData payData, int toLevel, DealReason reason, CallBack_Void callback, bool force = false)
    {
        // Returns silently, without state changes or feedback, while an earlier PaymentManager
        // purchase is still waiting for OnPayResult.
        if (s_isInPay) { return; }

        //检查计费点状态
        if (PayConfigBlock.instance.isBlockPayID && payItem != null)
        {
            // When blocking is switched on, a listed config id shows a not-yet-open tip and stops
            // before any static state is stored or any currency is spent.
            if (PayConfigBlock.instance.isInList(payItem.id))
            {
                UIManager.instance.showAlertTip("计费点尚未开放");
                return;
            }
        }

        // These are kept in static fields because OnPayResult receives only a flag and two ints
        // but must re-run this method; each new call overwrites them, which is why the in-pay
        // guard has to come first.
        s_payItem = payItem;
        s_payData = payData;
        s_toLevel = toLevel;
        s_reason = reason;
        s_callback = callback;
        // priceID stays None for a money price, and the later spending check uses that to skip
        // UseItem.
        ItemID priceID = ItemID.None;
        float priceNum = 0;
        bool payResult = false;
        // Fragments are tried first. If the item names a fragment id and UseItem takes
        // priceInFragment of it, the purchase succeeds without looking at other prices. If that
        // fails, the coin, diamond and money prices are considered instead.
        if (s_payItem.buyInFragmentId > 0 && ItemManager.instance.UseItem(s_payItem.buyInFragmentId, s_payItem.priceInFragment))
        {
            payResult = true;
        }
        else
        {
            bool needPay = true;
            // Only the first positive price is used, in the order coin, diamond, money; an item
            // priced at 100 coin and 5 diamond costs 100 coin only.
            if (s_payItem.priceInCoin > 0)
            {
                priceID = ItemID.Coin;
                priceNum = s_payItem.priceInCoin;
            }
            else if (s_payItem.priceInDiamond > 0)
            {
                priceID = ItemID.Diamond;
                priceNum = s_payItem.priceInDiamond;
            }
            else if (s_payItem.priceInMoney > 0)
            {
                priceNum = s_payItem.priceInMoney;
            }
            else
            {
                // No coin, diamond or money price. With a fragment price the fragment attempt
                // above must have failed, so a shortage panel is shown; otherwise the item is free
                // and succeeds at once.
                needPay = false;
                if (s_payItem.priceInFragment > 0 && s_payItem.buyInFragmentId > 0)
                {
                    UIManager.instance.ShowPanel("碎片不足!", 0);
                }
                else
                {
                    payResult = true;
                }
            }
            if (needPay)
            {
                // Spends coin or diamond; the float price is truncated by the int cast, and a
                // money price never reaches UseItem because priceID is None.
                if (priceID != ItemID.None && ItemManager.instance.UseItem(priceID, (int)priceNum))
                {
                    payResult = true;
                }
                else
                {
                    payResult = false;
                    // A failed coin or diamond spend also lands here, but only an item with a
                    // money price takes this branch. force is true when OnPayResult re-enters
                    // after the platform payment succeeded, so the item is granted without
                    // charging again.
                    if (s_payItem.priceInMoney > 0)
                    {
                        if (force == true)
                        {
                            payResult = true;
                        }
                        else
                        {
                            Debug.LogError("2222");
                            // Unlock buys the item, Upgrade passes the target level, and
                            // QuickUpgrade uses the one-step upgrade; these three read
                            // s_payData.Iitem, so they need a non-null payData. Any other reason
                            // passes toLevel as the item id, which is how the int-based overload's
                            // itemID arrives. Each branch sets s_isInPay first so the guard holds
                            // until OnPayResult.
                            switch (reason)
                            {
                                case DealReason.Unlock:
                                    s_isInPay = true;
                                    PaymentManager.instance.StartBuyItem(-1, s_payData.Iitem.itemId, 1, OnPayResult);
                                    break;
                                case DealReason.Upgrade:
                                    s_isInPay = true;
                                    PaymentManager.instance.StartUpgrade(-1, s_toLevel, s_payData.Iitem.itemId, OnPayResult);
                                    break;
                                case DealReason.QuickUpgrade:
                                    s_isInPay = true;
                                    PaymentManager.instance.StartOneUpgrade(-1, s_payData.Iitem.itemId, OnPayResult);
                                    break;
                                default:
                                    s_isInPay = true;
                                    PaymentManager.instance.StartBuyItem(-1, toLevel, 1, OnPayResult);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        Debug.LogError("33333");
                        // priceID here is always Coin or Diamond, because needPay with no money
                        // price means one of those was picked. After a failed spend, a
                        // PaymentManager purchase of that currency is started, with priceInLess as
                        // the amount.
                        if (priceID == ItemID.Diamond)
                        {
                            s_isInPay = true;
                            if (s_payData != null)
                            {
                                // When payData exists, its item id and the reason are handed to
                                // bearUIInf before the currency purchase starts.
                                GameHelperManager.instance.bearUIInf.SetShowSpecialUserBuyItem(s_payData.Iitem.itemId, reason);
                            }
                            PaymentManager.instance.StartBuyItem(-1, (int)priceID, s_payItem.priceInLess, OnPayResult);
                        }
                        else
                        {
                            s_isInPay = true;
                            if (s_payData != null)
                            {
                                GameHelperManager.instance.bearUIInf.SetShowSpecialUserBuyItem(s_payData.Iitem.itemId, reason);
                            }
                            PaymentManager.instance.StartBuyItem(-1, (int)priceID, s_payItem.priceInLess, OnPayResult);
                        }
                    }
                }
            }
        }
        // True only for fragment, coin, diamond, free or forced payments; when a PaymentManager
        // purchase was started it stays false, and completion comes later through OnPayResult.
        if (payResult)
        {
            if (s_payData != null)
            {
                // dealSuccess receives this call's toLevel, which on re-entry from OnPayResult is
                // the saved s_toLevel.
                s_payData.dealSuccess(s_reason, toLevel);
                if (s_reason == DealReason.QuickUpgrade)
                {
                    // Quick upgrades also record the item id with bearUIInf, passing NoAction as
                    // the action value.
                    GameHelperManager.instance.bearUIInf.SaveUpgradeItemId(DealReason.QuickUpgrade, s_payData.Iitem.itemId, (int)SysOpenAction.NoAction);
                }
            }
            if (s_callback != null)
            {
                // The callback is cleared after it runs, so a stored callback fires once per
                // success; when no callback is given, nothing further happens.
                s_callback();
                s_callback = null;
            }
        }
    }

    /// <summary>
    /// Snapshot of the last dealPay call that passed the in-pay guard and the block check;
    /// OnPayResult reads it to repeat that call.
    /// </summary>
    static PayConfigItem s_payItem;
    static IPayData s_payData;
    static int s_toLevel;
    static DealReason s_reason;
    static CallBack_Void s_callback;

    /// <summary>
    /// Clears the in-pay flag whatever the result. On success it repeats dealPay with the saved
    /// arguments and force true, so a money-priced item is granted; on failure nothing is granted
    /// and the saved callback never runs.
    /// </summary>
    private static void OnPayResult(bool result, int params1, int params2)
    {
        s_isInPay = false;

        if (result)
        {
            dealPay(s_payItem, s_payData, s_toLevel, s_reason, s_callback, true);
            s_isInPay = false;
        }
    }
    /// <summary>
    /// The flag that dealPay actually checks; it is public, so other code can see whether a
    /// platform payment is pending.
    /// </summary>
    public static bool s_isInPay = false;
    /// <summary>
    /// Clears isInPay, not s_isInPay, half a second after being called, using a coroutine run on
    /// UIManager.instance, which must exist.
    /// </summary>
    private static void resetIsinpayWithDelay()
    {
        UIManager.instance.StartCoroutine(YieldCallback(UIManager.instance, 0.5f, () =>
        {
            isInPay = false;
        }));
    }
    #endregion
    /// <summary>
    /// Stores the time as year-month-day hour:minute:second with no zero padding, so 9:05:07 is
    /// saved as 9:5:7; milliseconds and DateTimeKind are dropped.
    /// </summary>
    public static void saveTimeByKey(string key, DateTime time) // xxxx-x-x x:x:x格式
    {
        int year = time.Year;
        int month = time.Month;
        int hour = time.Hour;
        int min = time.Minute;
        int second = time.Second;
        int day = time.Day;
        string _longTime = year + "-" + month + "-" + day + " " + hour + ":" + min + ":" + second;
        PlayerUtils.Save(key, _longTime);
    }
    /// <summary>
    /// The time passed in is formatted the same way and serves only as the default when nothing is
    /// stored under key. The text is read back with DateTime.Parse under the current culture, which
    /// throws if the stored string is not a valid date.
    /// </summary>
    public static DateTime getTimeByKey(string key, DateTime time) // xxxx-x-x x:x:x格式
    {

        int year = time.Year;
        int month = time.Month;
        int hour = time.Hour;
        int min = time.Minute;
        int second = time.Second;
        int day = time.Day;
        string _longTime = year + "-" + month + "-" + day + " " + hour + ":" + min + ":" + second;
        DateTime oldTime = System.DateTime.Parse(PlayerUtils.GetString(key, _longTime));
        return oldTime;
    }
    /// <summary>
    ///  根据标签通过标签获取拥有的个数
    /// </summary>
    /// <param name="tag"></param>
    /// <returns></returns>
    public static int getItemCountByTag(string tag)
    {
        // Counts dictionary entries whose tag matches exactly, one per item rather than by
        // quantity; an unknown tag gives 0.
        int count = 0;
        Dictionary<int, Item> dict = ItemManager.instance.getItems();
        foreach (var item in dict)
        {
            if (item.Value.tag == tag)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 设置图片适配
    /// </summary>
    /// <param name="us"></param>
    /// <param name="size"></param>
    public static void setScaleBySize(this Image us, Vector2 size)
    {
        // Fits the sprite inside size while keeping its aspect ratio. SetNativeSize runs first so
        // the preferred sizes match the sprite, then the axis that overflows more is pinned to the
        // box. Example: native 200×100 into 100×100 gives ratios 2 and 1, so width becomes 100 and
        // height 0.5×100 = 50; smaller sprites are scaled up the same way.
        us.SetNativeSize();
        float wid = us.preferredWidth / size.x;
        float high = us.preferredHeight / size.y;
        if (wid >= high)
        {
            float scl = us.preferredHeight / us.preferredWidth;
            us.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
            us.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, scl * size.x);
        }
        else
        {
            float scl = us.preferredWidth / us.preferredHeight;
            us.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);
            us.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, scl * size.y);
        }
    }

    public static void SetSpriteCustom(this Image im, string st)
    {
        // A null or empty name hides the Image instead of loading anything; a real name re-enables
        // it before ImageUtil sets the sprite, so an image hidden earlier shows again.
        if (string.IsNullOrEmpty(st))
        {
            im.enabled = false;
        }
        else
        {
            im.enabled = true;
            ImageUtil.SetSprite(im, st);
        }
    }

    public static void SetSpriteCustom(this Image im, Sprite sp)
    {
        // Same rule for a Sprite object: null hides the Image, otherwise it is shown and the
        // sprite assigned directly.
        if (sp == null)
        {
            im.enabled = false;
        }
        else
        {
            im.enabled = true;
            im.sprite = sp;
        }
    }

    public static void SetSpriteCustom(this Button button, string st)
    {
        // The target graphic is cast with as, so it becomes null when the graphic is not an Image.
        SetSpriteCustom(button.targetGraphic as Image, st);
    }

    public static void SetSpriteCustom(this Button bt, Sprite sp)
    {
        SetSpriteCustom(bt.targetGraphic as Image, sp);
    }

    /// <summary>
    /// 设置game object层次
    /// </summary>
    /// <param name="go"></param>
    /// <param name="layer"></param>
    public static void SetLayer(this GameObject go, int layer)
    {
        // Sets the layer on this object and then, depth first, on every descendant; GetChild also
        // returns inactive children, so they are changed too.
        go.layer = layer;
        Transform trans = go.transform;
        int num = trans.childCount;
        for (int i = 0; i < num; ++i)
        {
            var child = trans.GetChild(i);
            SetLayer(child.gameObject, layer);
        }
    }

    #region isGame


    /// <summary>
    /// True whenever a UIManager instance exists; the setter is empty, so assignments have no
    /// effect.
    /// </summary>
    public static bool isGame
    {
        get { return UIManager.instance != null; }
        set {; }
    }

    public static void ShowDialogPanel(this UIManager uiManager, string TipString, CallBack_Void_B callBack, bool isPay = false, int payid = -1, string btnStr = "", int _buyItem = -1)
    {
        // Uses the UIManager only to be an extension method; all arguments go unchanged to
        // DialogUI.ShowDialog.
        DialogUI.ShowDialog(TipString, callBack, isPay, payid, btnStr, _buyItem);
    }

    #endregion

    #region 道具系统
    /// <summary>
    /// 延时显示提示弹窗
    /// </summary>
    /// <param name="uiManager"></param>
    /// <param name="tip"></param>
    /// <param name="delayTime"></param>
    /// <returns></returns>
    public static IEnumerator showAlertTip(this UIManager uiManager, string tip, float delayTime)
    {
        // Must be run with StartCoroutine; WaitForSeconds uses scaled time, so the tip never
        // appears while timeScale is 0.
        yield return new WaitForSeconds(delayTime);
        uiManager.showAlertTip(tip);
    }

    /// <summary>
    /// 延时执行回调
    /// </summary>
    /// <returns>The yield.</returns>
    /// <param name="uimanager">Uimanager.</param>
    /// <param name="t">T.</param>
    /// <param name="callback">Callback.</param>
    public static IEnumerator YieldCallback(this UIManager uimanager, float t, CallBack_Void callback = null)
    {
        // Also waits in scaled time; with a null callback it just waits and ends, and the manager
        // argument is used only to make this an extension.
        yield return new WaitForSeconds(t);
        if (callback != null)
        {
            callback();
        }
    }
    #endregion

}
