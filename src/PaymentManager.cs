using System;
using System.Collections.Generic;
using Aldenia.SDK.Payment;
using LitJson;
using UnityEngine;

/// <summary>
/// The game's side of real-money purchases. Each request is looked up in the charge table
/// (Resources/ChargeConfig), confirmed through the registered listeners, and handed to the
/// billing SDK; on the SDK's answer the bought items are granted through ItemManager, the
/// success is counted, and the caller's callback and onPayResult are told.
/// </summary>
public class PaymentManager
{
    private static PaymentManager _instance;
    public static PaymentManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PaymentManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Set by DataController at start; kept for the special purchase functions.
    /// </summary>
    public static bool keepSpecialFunc = false;

    /// <summary>
    /// Raised with true when a payment request opens and with false when it is answered.
    /// </summary>
    public static event Action<bool> OnPayEvent;

    /// <summary>
    /// (requestCode, resultCode, chargeId, alreadyAddToUserData); resultCode 1 is paid.
    /// </summary>
    public event Action<int, int, int, bool> onPayResult;

    /// <summary>Request code that skips every confirmation.</summary>
    public const int REQUEST_NO_CONFIRM = -999;

    private const string CHARGE_CONFIG = "ChargeConfig";
    private const string TAG_BUY = "buy";
    private const string TAG_UPGRADE = "upgrade";
    private const string TAG_ONE_UPGRADE = "oneUpgrade";
    private const string KEY_PAY_SUCCESS = "PaySuccessTimes_";
    private const string KEY_CHARGE_COUNT = "PayChargeCount";

    private OnStartPayListener mStartPayListener;
    private OnCostCurrencyListener mCostCurrencyListener;
    private List<ChargeItem> mChargeItems;
    private List<chargeConfig> mConfigs;
    private bool mIsPaying = false;

    public AldeniaSDK paymentSdk
    {
        get { return AldeniaManager.instance.aldeniaSDK; }
    }

    public void SetPaymentListener(OnStartPayListener listener)
    {
        mStartPayListener = listener;
    }

    public void RegisterCostCurrencyCallback(OnCostCurrencyListener listener)
    {
        mCostCurrencyListener = listener;
    }

    /// <summary>
    /// False while another payment waits for its answer.
    /// </summary>
    public bool CheckCanPay()
    {
        return !mIsPaying;
    }

    #region charge table

    private void LoadChargeConfig()
    {
        mChargeItems = new List<ChargeItem>();
        mConfigs = new List<chargeConfig>();
        TextAsset asset = Resources.Load<TextAsset>(CHARGE_CONFIG);
        if (asset == null)
        {
            Debug.LogError("PaymentManager: no " + CHARGE_CONFIG);
            return;
        }
        JsonData root = JsonMapper.ToObject(asset.text);
        if (root.ContainsKey("chargeItems"))
        {
            JsonData items = root["chargeItems"];
            for (int i = 0; i < items.Count; i++)
            {
                ChargeItemTmp tmp = new ChargeItemTmp();
                tmp.id = ReadInt(items[i], "id", 0);
                tmp.itemId = ReadInt(items[i], "itemId", 0);
                tmp.type = ReadInt(items[i], "type", 0);
                tmp.tag = ReadString(items[i], "tag", "");
                tmp.content = ReadString(items[i], "content", "");
                ChargeItem item = tmp.Parse();
                item.desciption = ReadString(items[i], "desciption", item.desciption);
                mChargeItems.Add(item);
            }
        }
        if (root.ContainsKey("configs"))
        {
            JsonData configs = root["configs"];
            for (int i = 0; i < configs.Count; i++)
            {
                chargeConfig config = new chargeConfig();
                config.chargeId = ReadInt(configs[i], "chargeId", 0);
                config.money = (float)ReadDouble(configs[i], "money", 0);
                config.count = ReadInt(configs[i], "count", 1);
                config.desc = ReadString(configs[i], "desc", "");
                config.validateMessage = ReadString(configs[i], "validateMessage", "");
                config.isGift = ReadInt(configs[i], "isGift", 0);
                config.Init();
                mConfigs.Add(config);
            }
        }
    }

    private static int ReadInt(JsonData data, string key, int def)
    {
        return data.ContainsKey(key) ? (int)ReadDouble(data, key, def) : def;
    }

    private static double ReadDouble(JsonData data, string key, double def)
    {
        if (!data.ContainsKey(key)) return def;
        JsonData v = data[key];
        if (v.IsInt) return (int)v;
        if (v.IsLong) return (long)v;
        if (v.IsDouble) return (double)v;
        double d;
        return double.TryParse(v.ToString(), out d) ? d : def;
    }

    private static string ReadString(JsonData data, string key, string def)
    {
        if (!data.ContainsKey(key) || data[key] == null) return def;
        return data[key].IsString ? (string)data[key] : data[key].ToString();
    }

    private List<ChargeItem> ChargeItems
    {
        get
        {
            if (mChargeItems == null) LoadChargeConfig();
            return mChargeItems;
        }
    }

    private List<chargeConfig> Configs
    {
        get
        {
            if (mConfigs == null) LoadChargeConfig();
            return mConfigs;
        }
    }

    /// <summary>
    /// The charge point with this id, or null.
    /// </summary>
    public chargeConfig getChargeItem(int chargeId)
    {
        foreach (chargeConfig config in Configs)
        {
            if (config.chargeId == chargeId) return config;
        }
        return null;
    }

    /// <summary>
    /// The charge point of the entry of this type and item whose count is exactly count, or null.
    /// </summary>
    public chargeConfig getChargeConfig(ChargeType type, int itemId, int count)
    {
        foreach (ChargeItem item in ChargeItems)
        {
            if (item.type != (int)type || item.itemId != itemId) continue;
            foreach (ChargeItemContent content in item.content)
            {
                if (content.nums == count) return getChargeItem(ChargeIdOf(item, content));
            }
        }
        return null;
    }

    public ChargeItem FindChargeItemByTag(string tag)
    {
        foreach (ChargeItem item in ChargeItems)
        {
            if (item.tag == tag) return item;
        }
        return null;
    }

    /// <summary>
    /// True when a charge point of the item with this tag has been paid at least once.
    /// </summary>
    public bool HasChargeForTag(string tag)
    {
        ChargeItem item = FindChargeItemByTag(tag);
        if (item == null) return false;
        foreach (ChargeItemContent content in item.content)
        {
            if (GetPaySuccessTimes(ChargeIdOf(item, content)) > 0) return true;
        }
        return GetPaySuccessTimes(item.id) > 0;
    }

    public int GetPaySuccessTimes(int chargeId)
    {
        return PlayerPrefs.GetInt(KEY_PAY_SUCCESS + chargeId, 0);
    }

    /// <summary>
    /// How many real-money payments have succeeded.
    /// </summary>
    public int getChargeCount()
    {
        return PlayerPrefs.GetInt(KEY_CHARGE_COUNT, 0);
    }

    private static int ChargeIdOf(ChargeItem item, ChargeItemContent content)
    {
        return content.chargeId > 0 ? content.chargeId : item.id;
    }

    /// <summary>
    /// The entry of the item under this tag that covers count: the smallest whose nums is at least
    /// count, else the largest.
    /// </summary>
    private ChargeItemContent FindContent(string tag, int itemId, int count, out ChargeItem found)
    {
        found = null;
        ChargeItemContent best = null;
        ChargeItemContent largest = null;
        foreach (ChargeItem item in ChargeItems)
        {
            if (item.tag != tag || item.itemId != itemId) continue;
            foreach (ChargeItemContent content in item.content)
            {
                if (content.nums >= count && (best == null || content.nums < best.nums))
                {
                    best = content;
                    found = item;
                }
                if (largest == null || content.nums > largest.nums)
                {
                    largest = content;
                    if (best == null) found = item;
                }
            }
        }
        return best != null ? best : largest;
    }

    private static int MoneyOf(chargeConfig config)
    {
        return config == null ? 0 : Mathf.CeilToInt(config.money);
    }

    public static int FindItemBuyMoney(int itemId, int count)
    {
        ChargeItem item;
        ChargeItemContent content = instance.FindContent(TAG_BUY, itemId, count, out item);
        return content == null ? 0 : MoneyOf(instance.getChargeItem(ChargeIdOf(item, content)));
    }

    public static int FindItemUpgradeMoney(int itemId, int toLevel)
    {
        ChargeItem item;
        ChargeItemContent content = instance.FindContent(TAG_UPGRADE, itemId, toLevel, out item);
        return content == null ? 0 : MoneyOf(instance.getChargeItem(ChargeIdOf(item, content)));
    }

    public static int FindItemQuickUpgradeMoney(int itemId)
    {
        ChargeItem item;
        ChargeItemContent content = instance.FindContent(TAG_ONE_UPGRADE, itemId, 0, out item);
        return content == null ? 0 : MoneyOf(instance.getChargeItem(ChargeIdOf(item, content)));
    }

    #endregion

    #region purchases

    public void StartBuyItem(int requestCode, ItemID itemId, int count, CallBack_Void_BII callback = null)
    {
        StartBuyItem(requestCode, (int)itemId, count, callback);
    }

    /// <summary>
    /// Buys count of an item; the charge point's pack (at least count) is granted when paid.
    /// </summary>
    public void StartBuyItem(int requestCode, int itemId, int count, CallBack_Void_BII callback = null)
    {
        ChargeItem item;
        ChargeItemContent content = FindContent(TAG_BUY, itemId, count, out item);
        if (content == null)
        {
            Fail(requestCode, -1, callback, "no charge point for item " + itemId + " x" + count);
            return;
        }
        int grantId = content.itemId > 0 ? content.itemId : itemId;
        int grantNums = Mathf.Max(content.nums, count);
        StartPay(requestCode, ChargeIdOf(item, content), itemId, count, callback, () =>
        {
            ItemManager.instance.AddItem(grantId, grantNums);
        });
    }

    /// <summary>
    /// Upgrades an item to toLevel when paid.
    /// </summary>
    public void StartUpgrade(int requestCode, int toLevel, int itemId, CallBack_Void_BII callback = null)
    {
        ChargeItem item;
        ChargeItemContent content = FindContent(TAG_UPGRADE, itemId, toLevel, out item);
        if (content == null)
        {
            Fail(requestCode, -1, callback, "no upgrade charge point for item " + itemId + " to " + toLevel);
            return;
        }
        StartPay(requestCode, ChargeIdOf(item, content), itemId, toLevel, callback, () =>
        {
            ItemManager.instance.UpgradeItemTo(itemId, toLevel);
        });
    }

    /// <summary>
    /// Pays for upgrading an item to its top level; the caller raises the level on success.
    /// </summary>
    public void StartOneUpgrade(int requestCode, int itemId, CallBack_Void_BII callback = null)
    {
        ChargeItem item;
        ChargeItemContent content = FindContent(TAG_ONE_UPGRADE, itemId, 0, out item);
        if (content == null)
        {
            Fail(requestCode, -1, callback, "no one-key upgrade charge point for item " + itemId);
            return;
        }
        StartPay(requestCode, ChargeIdOf(item, content), itemId, 0, callback, null);
    }

    /// <summary>
    /// Buys the charge item with this tag; every entry of its content is granted when paid, count
    /// times (at least once).
    /// </summary>
    public void StartPayByTag(int requestCode, string tag, int count, CallBack_Void_BII callback = null)
    {
        ChargeItem item = FindChargeItemByTag(tag);
        if (item == null || item.content.Count == 0)
        {
            Fail(requestCode, -1, callback, "no charge item tagged " + tag);
            return;
        }
        int times = Mathf.Max(count, 1);
        StartPay(requestCode, ChargeIdOf(item, item.content[0]), item.itemId, times, callback, () =>
        {
            foreach (ChargeItemContent content in item.content)
            {
                ItemManager.instance.AddItem(content.itemId, content.nums * times);
            }
        });
    }

    private void Fail(int requestCode, int chargeId, CallBack_Void_BII callback, string why)
    {
        Debug.LogError("PaymentManager: " + why);
        if (onPayResult != null) onPayResult(requestCode, PayResultCode.FAILED, chargeId, false);
        if (callback != null) callback(false, chargeId, requestCode);
    }

    /// <summary>
    /// Confirms the charge with the listeners, asks the billing SDK, then grants and reports.
    /// </summary>
    private void StartPay(int requestCode, int chargeId, int itemId, int count, CallBack_Void_BII callback, Action grant)
    {
        chargeConfig config = getChargeItem(chargeId);
        if (config == null)
        {
            Fail(requestCode, chargeId, callback, "no charge point " + chargeId);
            return;
        }
        if (mIsPaying)
        {
            Fail(requestCode, chargeId, callback, "a payment is already waiting");
            return;
        }
        mIsPaying = true;
        if (OnPayEvent != null) OnPayEvent(true);

        Action<bool> afterConfirm = (confirmed) =>
        {
            if (!confirmed)
            {
                Finish(requestCode, config, PayResultCode.CANCELLED, callback, null);
                return;
            }
            paymentSdk.pay(config.chargeId, config.money, config.desc, (code, cid) =>
            {
                Finish(requestCode, config, code, callback, grant);
            });
        };

        if (requestCode == REQUEST_NO_CONFIRM)
        {
            afterConfirm(true);
        }
        else if (config.isGift != 0 && mStartPayListener != null)
        {
            if (!mStartPayListener.OnShowGift(config.chargeId, config.desc, config.desc, afterConfirm))
            {
                afterConfirm(true);
            }
        }
        else if (mStartPayListener != null && mStartPayListener.OnStart(config.chargeId, (ok, unused) => ConfirmCost(requestCode, itemId, count, config, ok, afterConfirm)))
        {
            // The listener answers through its callback.
        }
        else
        {
            ConfirmCost(requestCode, itemId, count, config, true, afterConfirm);
        }
    }

    private void ConfirmCost(int requestCode, int itemId, int count, chargeConfig config, bool started, Action<bool> afterConfirm)
    {
        if (!started)
        {
            afterConfirm(false);
            return;
        }
        if (mCostCurrencyListener == null)
        {
            afterConfirm(true);
            return;
        }
        string message = config.desc + "话费" + config.money + "元";
        mCostCurrencyListener.OnCost(requestCode, (ItemID)itemId, count, message, (bool ok) => afterConfirm(ok));
    }

    private void Finish(int requestCode, chargeConfig config, int code, CallBack_Void_BII callback, Action grant)
    {
        mIsPaying = false;
        bool paid = code == PayResultCode.SUCCESS;
        if (paid)
        {
            PlayerPrefs.SetInt(KEY_PAY_SUCCESS + config.chargeId, GetPaySuccessTimes(config.chargeId) + 1);
            PlayerPrefs.SetInt(KEY_CHARGE_COUNT, getChargeCount() + 1);
            PlayerPrefs.Save();
            if (grant != null) grant();
        }
        if (OnPayEvent != null) OnPayEvent(false);
        if (onPayResult != null) onPayResult(requestCode, code, config.chargeId, paid && grant != null);
        if (callback != null) callback(paid, config.chargeId, requestCode);
    }

    #endregion
}
