/*
 * Decides which small purchase pop-ups to show on a given screen and opens them one after another.
 * InitData parses the configuration string from DataController into SmallChargeItem records.
 * IsShowSmallPushUIByPos picks the records for a screen, skips gifts the server hides, swaps a
 * bought gift for a random unbought one, rolls each against its rate and per-screen push limit,
 * and queues the winners for ShowPushUIs and GiftCallBack to open in order. InitGiftsPool must run
 * before a swap can find a replacement. Push counts persist in PlayerUtils until
 * RefreshSmallPushCount zeroes them.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class SmallChargeManager : MonoBehaviour {

	public static SmallChargeManager instance;

    public List<SmallChargeItem> items = new List<SmallChargeItem>();

    public List<SmallChargeItem> showItems = new List<SmallChargeItem>();

    /// <summary>
    /// Gift ids that can stand in for a gift that is already bought.
    /// </summary>
    int[] m_GiftsPool = { 3, 4, 5, 6, 8 };

    /// <summary>
    /// Filled by InitGiftsPool with the pool ids not yet bought, and empty until then.
    /// </summary>
    List<int> m_CanBuyGiftsPool = new List<int>();


    public void Awake()
    {
        instance = this;
    }
    public void InitData()
    {
		items.Clear();
        if (DataController.instance.GetSmallChargeDate() == string.Empty) return;
        string str = DataController.instance.GetSmallChargeDate();
        // Entries are comma-separated id_pos_rate_count, so "3_2_30_1" gives PushUIId 3, Pos 2,
        // Rate 30 and PushCount 1.
        string[] strs = str.Split(',');
        for (int i = 0; i < strs.Length; i++)
        {
            string[] Str = strs[i].Split('_');
            SmallChargeItem item = new SmallChargeItem();
            item.PushUIId = int.Parse(Str[0]);
            item.Pos = (PushUIDesPos)int.Parse(Str[1]);
            item.Rate = float.Parse(Str[2]);
            item.PushCount = int.Parse(Str[3]);
            items.Add(item);
        }
    }

    //是否展示跳转UI
    public void IsShowSmallPushUIByPos(int pos)
    {
        if (DataController.Is_IOS) return;//IOS 使用getVedioGift
        // The data is reparsed on every call, so a PushUIId replaced below does not carry into the
        // next call.
        InitData();
        showItems.Clear();
        SmallChargeItem temp = null;
        for (int i = 0; i < items.Count; i++)
        {
            temp = items[i];
            int newType = -1;
            if ((int)items[i].Pos == pos)
            {
                if (!ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.礼包, temp.PushUIId))//服务器控制礼包在小额弹出中不弹出
                    continue;
                // Gift 9 is never swapped. If no replacement is left, the method returns before
                // starting ShowPushUIs, so this call shows no pop-up at all.
                if (CheckGiftIsBuy(temp.PushUIId) && temp.PushUIId != 9)
                {
                    newType = GetRandomPushGift(temp.PushUIId);
                    if (newType == -1)
                    {
                        return;
                    }
                }
                // The counter is keyed by the configured id rather than the replacement, so a
                // swapped gift uses up the original's limit.
                if (GetSmallPushCountByPos(pos, temp.PushUIId) < temp.PushCount)
                {
                    // Integer arguments give a whole number from 0 to 99, so Rate 30 passes for 0
                    // to 29, a 30% chance.
                    float rate = UnityEngine.Random.Range(0, 100);
                    if (rate < temp.Rate)
                    {
                        AddSmallPushCountByPos(pos, temp.PushUIId);
                        if (newType != -1)
                        {
                            temp.PushUIId = newType;
                        }
                        showItems.Add(temp);
                    }
                }
            }
        }
        StartCoroutine(ShowPushUIs());
    }

    void GiftCallBack(bool _result)
    {
        // The count is read before removal. With two queued, the first callback shows the second,
        // whose own callback then empties the list and stops.
        int _count = showItems.Count;
        showItems.RemoveAt(0);
        if (_count > 1)
        {
            ShowUIById((int)showItems[0].Pos, showItems[0].PushUIId, GiftCallBack);
        }
    }
    IEnumerator ShowPushUIs()
    {
        // Waits one frame before opening the first pop-up.
        yield return 1;
        if (showItems.Count > 1)
        {
            ShowUIById((int)showItems[0].Pos, showItems[0].PushUIId, GiftCallBack);
        }
        else if (showItems.Count > 0)
        {
            // A lone pop-up gets no callback, so it stays in showItems until the next call clears
            // the list.
            ShowUIById((int)showItems[0].Pos, showItems[0].PushUIId, null);
        }
    }


    private void ShowUIById(int pos,int id, CallBack_Void_B _callBack)
    {
        // Unknown ids open nothing, and the video gift opens only on iOS.
        PayPosCustom pay = GetUIPos((PushUIDesPos)pos);
        switch (id)
        {
            case (int)SmallChargeUIType.强化材料:
                PackagePushUI.showPackagePushUI(132, Vector3.zero, pay, false, _callBack);
                break;
            case (int)SmallChargeUIType.角色礼包:
                PackagePushUI.showPackagePushUI(122, Vector3.zero, pay, false, _callBack);
                break;
            case (int)SmallChargeUIType.宠物礼包:
                PackagePushUI.showPackagePushUI(123, Vector3.zero, pay, false, _callBack);
                break;
            case (int)SmallChargeUIType.飞行器礼包:
                PackagePushUI.showPackagePushUI(130, Vector3.zero, pay, false, _callBack);
                break;
            case (int)SmallChargeUIType.武器礼包:
                PackagePushUI.showPackagePushUI(131, Vector3.zero, pay, false, _callBack);
                break;
            case (int)SmallChargeUIType.机甲熊熊:
                PushMechaBear.Show(_callBack);
                break;
            case (int)SmallChargeUIType.天空战机:
                PackagePushUI.showPackagePushUI(134, Vector3.zero, pay, false, _callBack);
                break;
            case (int)SmallChargeUIType.七天登录礼包:
                SevenDayRewardUI.Show(_callBack);
                break;
            case (int)SmallChargeUIType.视频礼包:
                if (DataController.Is_IOS)
                {
                    IosVedioGiftUI.Show(IosVideoType.视频礼包);
                }
                break;
        }
    }

    public void AddSmallPushCountByPos(int pos, int uiid)
    {
        // Counters live in PlayerUtils under SmallPushCount_pos_uiid, for example
        // SmallPushCount_2_3 for gift 3 on screen 2.
        int count = PlayerUtils.GetInt("SmallPushCount_" + pos + "_" + uiid, 0);
        PlayerUtils.Save("SmallPushCount_" + pos + "_" + uiid, count + 1);
    }

    public int GetSmallPushCountByPos(int pos, int uiid)
    {
        return PlayerUtils.GetInt("SmallPushCount_" + pos + "_" + uiid, 0);
    }

    public void RefreshSmallPushCount()
    {
        // Resets the counters for positions and ids 1 to 9 only.
        for (int pos = 1; pos < 10; pos++)
            for (int uiid = 1; uiid < 10; uiid++)
                PlayerUtils.Save("SmallPushCount_" + pos + "_" + uiid, 0);
    }

    public PayPosCustom GetUIPos(PushUIDesPos pos)
    {
        switch (pos)
        {
            case PushUIDesPos.RoleSelectUI:
                return PayPosCustom.人物选择界面;
            case PushUIDesPos.WeaponSelectUI:
                return PayPosCustom.武器选择界面;
            case PushUIDesPos.LevelSelectUI:
                return PayPosCustom.地图界面;
            case PushUIDesPos.PetSelectUI:
                return PayPosCustom.宠物选择界面;
            case PushUIDesPos.ShopUI:
                return PayPosCustom.商店界面;
            case PushUIDesPos.LevelResultUI:
                return PayPosCustom.关卡结算界面;
            case PushUIDesPos.RiderSelectUI:
                return PayPosCustom.坐骑选择界面;
            case PushUIDesPos.FlyEquipmentUI:
                return PayPosCustom.飞行器界面;
        }
        // Positions without a case fall back to the character selection screen.
        return PayPosCustom.人物选择界面;
    }

    public string GetUINameByPosId(PushUIDesPos pos)
    {
        string nameStr = "";

        switch (pos)
        {
            case PushUIDesPos.RoleSelectUI:
                nameStr = "人物选择界面";
                break;
            case PushUIDesPos.WeaponSelectUI:
                nameStr = "武器选择界面";
                break;
            case PushUIDesPos.LevelSelectUI:
                nameStr = "关卡选择界面";
                break;
            case PushUIDesPos.PetSelectUI:
                nameStr = "宠物选择界面";
                break;
            case PushUIDesPos.ShopUI:
                nameStr = "商城界面";
                break;
            case PushUIDesPos.LevelResultUI:
                nameStr = "关卡结算界面";
                break;
            case PushUIDesPos.FlyEquipmentUI:
                nameStr = "飞行器界面";
                break;
        }
        // Positions without a case, including RiderSelectUI, give an empty name.
        return nameStr;
    }

    public void InitGiftsPool()
    {
        int _count = m_GiftsPool.Length;
        m_CanBuyGiftsPool.Clear();
        for (int i = 0; i < _count; i++)
        {
            if (!CheckGiftIsBuy(m_GiftsPool[i]))
            {
                m_CanBuyGiftsPool.Add(m_GiftsPool[i]);
            }
        }
    }

    private bool CheckGiftIsBuy(int _giftId)
    {
        // True means the gift has nothing left to sell, such as item 132 being owned or a whole
        // category being collected. The seven-day gift counts as bought unless it would auto-show,
        // the video gift never does, and unknown ids always count as bought.
        switch (_giftId)
        {
            case (int)SmallChargeUIType.强化材料:
                Item item = ItemManager.instance.GetItem(132);
                if (item.Count > 0)
                {
                    return true;
                }
                return false;
            case (int)SmallChargeUIType.角色礼包:
                if (RoleManager.instance.isAllRoleGot())
                    return true;
                return false;
            case (int)SmallChargeUIType.宠物礼包:
                if (PetManager.instance.IsAllPetGot())
                {
                    return true;
                }
                return false;
            case (int)SmallChargeUIType.飞行器礼包:
                if (RiderManager.instance.isAllRiderGot())
                {
                    return true;
                }
                return false;
            case (int)SmallChargeUIType.武器礼包:
                if (WeaponManager.instance.isAllWeaponGot())
                {
                    return true;
                }
                return false;
            case (int)SmallChargeUIType.机甲熊熊:
                if (RoleManager.instance.IsBuyMechaBear())
                    return true;
                return false;
            case (int)SmallChargeUIType.天空战机:
                if (FlyEquipmentManager.instance.IsAllGot())
                {
                    return true;
                }
                return false;
            case (int)SmallChargeUIType.七天登录礼包:
                if (SevenDayRewardManager.CheckIsShow() == ShowSevenDayType.AutoShowUI)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            case (int)SmallChargeUIType.视频礼包:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// 随机弹出一个 没有购买的礼包
    /// 礼包中去除 今天（当前） 弹出的 礼包
    /// </summary>
    private int GetRandomPushGift(int _type)
    {
        // Rechecks each pool id against the current purchase state and leaves out _type, so a gift
        // is never replaced by itself. A result of -1 means no gift is left.
        int _count = m_CanBuyGiftsPool.Count;
        int _randomCount;
        List<int> _LeftCount = new List<int>();
        for (int i = 0; i < _count; i++)
        {
            if (m_CanBuyGiftsPool[i] == _type) continue;
            if (!CheckGiftIsBuy(m_CanBuyGiftsPool[i]))
            {
                _LeftCount.Add(m_CanBuyGiftsPool[i]);
            }
        }
        if (_LeftCount != null && _LeftCount.Count > 0)
        {
            _randomCount = UnityEngine.Random.Range(0, _LeftCount.Count);
            return _LeftCount[_randomCount];
        }
        return -1;
    }
}

public class SmallChargeItem
{
    public int PushUIId;
    /// <summary>
    /// Stays None unless InitData or other code sets it.
    /// </summary>
    public PushUIDesPos Pos = PushUIDesPos.None;
    public int PushCount;
    public float Rate;
}
