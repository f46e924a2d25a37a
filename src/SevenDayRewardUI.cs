/*
 * Drives a seven-day login reward panel: Show opens it on top of the other panels and calls
 * Refresh. Refresh asks SevenDayRewardManager for the login day and claim state and picks which
 * claim and VIP buttons to show. It also fills each reward slot and collects the days whose reward
 * has a preview model. ShowModelInfo then displays one of those models, and Update calls it again
 * every m_ShowModelPeriod seconds to cycle through upcoming model days. Claiming, and buying VIP
 * through the VIP button, both end by calling Refresh so the panel matches the new state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using ValbeVo;

public class SevenDayRewardUI : IptvPanel
{
    public float m_ShowModelPeriod = 5f;
    public static SevenDayRewardUI instance;
    public GameObject m_GetButton;
    public GameObject m_VipButton;
    public GameObject m_VipGotButton;
    public GameObject m_GotButton;
    public Vector3 m_GetButtonPosCenter;
    public Vector3 m_VipGetButtonPosRight;
    [HowinInspectorLabel("天数高亮背景")]
    public string m_DayNumBGLight;
    [HowinInspectorLabel("天数灰背景")]
    public string m_DayNumBGGrey;
    public List<RewardUIItem> m_RewardItemList;
    public UIModelHelper m_UIModelHelper;
    public Text textShowModelDayNum;
    public Text textShowModelName;
    public GameObject objEffect;
    public Vector3 m_EffectPos = Vector3.zero;
    public Vector3 m_EffectScale = Vector3.one * 132;
    CallBack_Void_B m_CallBack;
    /// <summary>
    /// Maps a day number to the model ID to preview for that day; Refresh overwrites entries rather
    /// than adding duplicates.
    /// </summary>
    Dictionary<int, int> m_ShowModelMap = new Dictionary<int, int>();
    /// <summary>
    /// Day of the model now shown; Refresh resets it to the login day so the next lookup starts
    /// from the first unclaimed day.
    /// </summary>
    int m_ShowModelDay = 0;
    Item m_ShowModelItem;
    float i_ShowModelTime = 0f;
    bool Is_ShowModel = false;
    void Awake()
    {
        instance = this;
    }
    public static void Show(CallBack_Void_B _callBack = null)
    {
        UIManager.instance.ShowPanel(UIPanelNames.SevenDayRewardUI, UIManager.instance.GetTopPanelZ() + 300);
        instance.Refresh();
        if (_callBack != null)
        {
            // A null callback leaves any earlier stored callback in place, so OnClose may still
            // invoke it.
            instance.m_CallBack = _callBack;
        }
    }
    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.SevenDayRewardUI, false);
        // The callback always receives false here.
        if (m_CallBack != null)
            m_CallBack(false);
    }

    void Refresh()
    {
        m_GotButton.SetActive(false);
        m_GetButton.SetActive(false);
        m_VipButton.SetActive(false);
        m_VipGotButton.SetActive(false);
        objEffect.SetActive(false);

        SevenDayRewardManager.instance.m_LogInDay = SevenDayRewardManager.instance.GetLogInDay();
        m_ShowModelDay = SevenDayRewardManager.instance.m_LogInDay;
        bool Has_Vip = VIPManager.HasVip();
        // Reaching day 7 counts as already claimed, so only the "got" style buttons appear even if
        // today is unclaimed.
        if (SevenDayRewardManager.instance.Is_TodayGet || SevenDayRewardManager.instance.m_LogInDay >= 7)
        {
            //今日已领
            if (!Has_Vip)
            {
                m_GotButton.SetActive(true);
                m_VipButton.SetActive(true);
                m_VipButton.transform.localPosition = m_VipGetButtonPosRight;
            }
            else
            {
                m_VipGotButton.SetActive(true);
            }
        }
        else
        {
            //可领取
            if (!Has_Vip)
            {
                m_GetButton.SetActive(true);
                m_VipButton.SetActive(true);
                m_VipButton.transform.localPosition = m_VipGetButtonPosRight;
            }
            else
            {
                //可领取
                m_VipButton.SetActive(true);
                // A VIP player who can still claim sees only the VIP button, centred, and it acts
                // as the claim button (see OnClickVipBtn).
                m_VipButton.transform.localPosition = m_GetButtonPosCenter;
            }
        }

        int _count = m_RewardItemList.Count;
        for (int i = 0; i < _count; i++)
        {
            SevenDayRewardData _data = SevenDayRewardManager.instance.GetRewardDataByDay(Has_Vip, i + 1);
            // The highlighted day is the login day once claimed, otherwise the next one; for
            // example login day 2 unclaimed highlights day 3.
            m_RewardItemList[i].RefreshItem(SevenDayRewardManager.instance.Is_TodayGet ? SevenDayRewardManager.instance.m_LogInDay : (SevenDayRewardManager.instance.m_LogInDay + 1), _data, SevenDayRewardManager.instance.Is_TodayGet);
            if (_data.Is_ShowModel == 1)
            {
                if (m_ShowModelMap.ContainsKey(_data.DayNum))
                {
                    m_ShowModelMap[_data.DayNum] = _data.ShowModelID;
                }
                else
                {
                    m_ShowModelMap.Add(_data.DayNum, _data.ShowModelID);
                }
            }
        }
        ShowModelInfo();
    }

    public void OnClickVipBtn()
    {
        if (!VIPManager.HasVip())
        {
            // Builds the price text from the VIP unlock pay config and strips a fixed word so it
            // fits the dialog sentence.
            string _vipCost = DataController.instance.GetAnnotateText(PayConfigManager.getPayConfig(VIPManager.getMessage(-1).getPayConfigIDUnlock()), true).Replace("只需", "");
            UIManager.instance.ShowDialogPanel(string.Format("尚未购买{0:%s},是否花费{1:%s}立即购买？", "黄金特权", _vipCost), delegate(bool isConfirm)
            {
                if (isConfirm)
                    VIPManager.getMessage(-1).dealPay(DealReason.UNKNOWN, PayPosCustom.POS_SEVEN_DAYS_REWARD, Refresh);
            }
            , true);
        }
        else
        {
            OnClickGetBtn();
        }
    }

    public void OnClickGetBtn()
    {
        // Claims the day after the login day, matching the day highlighted by Refresh.
        SevenDayRewardManager.instance.GetRewardByDay(SevenDayRewardManager.instance.m_LogInDay + 1);
        Refresh();
    }

    void GetShowModelItem()
    {
        // Steps to the next day and wraps after 7; for example, login day 3 with models on days 5
        // and 7 shows 5, then 7, then wraps to 3 and picks 5 again.
        m_ShowModelDay++;
        if (m_ShowModelDay > 7)
        {
            m_ShowModelDay = SevenDayRewardManager.instance.m_LogInDay;
        }
        // Never looks at days already passed, so only days from login day + 1 onward are
        // previewed.
        int minDay = Mathf.Max(m_ShowModelDay, SevenDayRewardManager.instance.m_LogInDay + 1);
        for (int i = minDay; i<= 7; i++)
        {
            if (m_ShowModelMap.ContainsKey(i))
            {
                m_ShowModelDay = i;
                m_ShowModelItem = ItemManager.instance.GetItem(m_ShowModelMap[i]);
                Is_ShowModel = true;
                // If no day matches, the flag and the previous item stay as they were.
                return;
            }
        }
    }

    void ShowModelInfo()
    {
        GetShowModelItem();
        if (Is_ShowModel)
        {
            m_UIModelHelper.init(m_ShowModelItem.itemId, false, false, true, -100);
            textShowModelDayNum.text = "第" + m_ShowModelDay + "天";
            textShowModelName.text = m_ShowModelItem.name;
            // This item ID and weapon-tagged items get extra skin handling on the model's first
            // child.
            if (m_ShowModelItem.itemId == 34)
            {
                ChangePetSkin _script = m_UIModelHelper.m_model.transform.GetChild(0).GetComponent<ChangePetSkin>();
                if (_script != null)
                    _script.Is_ShowChangeSkin = _script.CheckPetSkin();
            }
            if (m_ShowModelItem.tag.CompareTo("weapon") == 0)
            {
                WeaponSkinSet _script = m_UIModelHelper.m_model.transform.GetChild(0).GetComponent<WeaponSkinSet>();
                if (_script != null)
                {
                    _script.ShowMaxLevelSkin();
                }
            }
        }
    }

    void Update()
    {
        if (Is_ShowModel)
        {
            // Once a model has been found, the timer keeps running while the panel updates.
            i_ShowModelTime += Time.deltaTime;

            if (i_ShowModelTime >= m_ShowModelPeriod)
            {
                ShowModelInfo();
                i_ShowModelTime = 0;
            }
        }
    }

    public void ShowEffect(Transform _trans)
    {
        // Turning the effect off before reparenting and on again afterwards restarts it on the new
        // target.
        objEffect.SetActive(false);
        objEffect.transform.parent = _trans;
        // Set after parenting because these values are relative to the new parent.
        objEffect.transform.localPosition = m_EffectPos;
        objEffect.transform.localScale = m_EffectScale;
        objEffect.transform.localRotation = Quaternion.identity;
        objEffect.SetActive(true);
    }

    [ContextMenu("测试"),]
    public void Text()
    {
        string _days = PlayerPrefs.GetString("LOGIN_DAY", "");
        if (!string.IsNullOrEmpty(_days))
        {
            string[] _daySplit = _days.Split('_');
            DateTime _now = DateTime.Now;
            // Rewrites the stored login record with its first field lowered by one and today's
            // month and day, then refreshes the panel.
            string _value = (int.Parse(_daySplit[0]) - 1) + "_" + _now.Month + "_" + _now.Day + "_" + SevenDayRewardManager.instance.m_LogInDay;
            PlayerPrefs.SetString("LOGIN_DAY", _value);
        }
        Refresh();
    }
}
