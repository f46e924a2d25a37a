/*
 * Runs a tap-to-damage monster event panel whose progress is kept in PlayerUtils storage: the
 * current monster's HP, the monster index, the last kill time and a first-open flag. Show opens
 * the panel, loads the monster for the saved index and lets RefreshPage choose one of three
 * states: hittable, killed with the reward still unclaimed, or waiting out a cooldown. Each hit
 * lowers HP and plays the coin drop, combo, hammer and talk feedback. At zero HP it plays the
 * reward chest animation and blocks input until the reward panel's callback records the kill time,
 * advances and saves the index, and restores full HP. Update drives the injured-sprite timer, the
 * cooldown countdown, the rolling coin digits and the idle monster talk every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 打怪兽活动
/// </summary>
public class HitMonsterUI : IptvPanel
{
    public const string Name = "currentUI/HitMonsterUI";
    /// <summary>
    /// Set in Awake; Show reads it right after ShowPanel, so the panel's Awake must already have
    /// run by then.
    /// </summary>
    public static HitMonsterUI instance;

    public Slider m_SliderProgress;
    public Text textProgress;
    public Image imgReward;
    public DG.Tweening.DOTweenAnimation DT_Reward;
    /// <summary>
    /// Sprite names for the reward chest: RefreshPage resets it to the normal sprite, and
    /// OpenReward switches it to the open sprite.
    /// </summary>
    public string m_RewardNormalName = "LevelPicBag";
    public string m_RewardOpenName = "LevelPicVIP02";
    public Vector3 m_RewardImagePos = new Vector3(231, -25, 0);
    public Image imgMonster;
    public GameObject imgQuestionMark;
    public DG.Tweening.DOTweenAnimation m_MonsterAnim;
    public GameObject objHammer;
    public GameObject objHitHammer;

    public DG.Tweening.DOTweenAnimation m_HammerHitAnim;
    public Image imgHitBtn;
    public Text textCounDown;
    public GameObject objCDContent;
    public GameObject objHitContent;

    /// <summary>
    /// Every read and write goes through storage, so `cur_MonsterHP -= m_Attack` is a load followed
    /// by a save; with nothing saved the value reads as 100.
    /// </summary>
    private float cur_MonsterHP
    {
        get {

            return PlayerUtils.GetFloat("CURRENT_MONSTERHP", 100);
        }

        set {
            PlayerUtils.Save("CURRENT_MONSTERHP", value);
        }
    }

    /// <summary>
    /// 上次击杀时间 记录怪兽时间
    /// </summary>
    private DateTime LastKillMonster
    {
        get
        {
            string strtime = PlayerUtils.GetString("LAST_KILL_MONSTER", "11/21/2016 5:21:28 PM");
            // The setter writes with the current culture. The default string is month-first and is
            // read with the invariant culture where the current one cannot read it; it is only
            // used before the first kill is recorded.
            DateTime time;
            if (DateTime.TryParse(strtime, out time))
                return time;
            return DateTime.Parse(strtime, CultureInfo.InvariantCulture);
        }
        set
        {
            string strdate = value.ToString();            
            PlayerUtils.Save("LAST_KILL_MONSTER", strdate);
        }
    }

    /// <summary>
    /// Subtracted from HP once per accepted click; HP is a float, so an attack of 0.5 shows text
    /// such as "99.5/100".
    /// </summary>
    [HowinInspectorLabel("攻击力")]
    public float m_Attack = 1;
    /// <summary>
    /// Seconds the injured sprite stays up after the last hit before the monster returns to normal
    /// and the combo breaks.
    /// </summary>
    public float m_InjuredTime = 3;

    private void Awake()
    {
        instance = this;
        // Paired with the removal in OnDestroy, so a destroyed panel stops receiving coin count
        // updates.
        GameEventDispatcher.addListener("ItemCountChangeEvent", onItemCountChange);
    }

    private void OnDestroy()
    {
        GameEventDispatcher.removeListener("ItemCountChangeEvent", onItemCountChange);
    }

    private void Update()
    {
        // Each of these steps checks its own flag or timer, so they run every frame whatever state
        // the page is in.
        UpdateInjured();
        UpdateCDCountDown();
        UpdateRollCoinNums();
        UpdateMonsterTalk();
    }

    public static void Show()
    {
        // Placed 1000 above the current top panel's Z so it draws over everything already open.
        UIManager.instance.ShowPanel(UIPanelNames.HitMonsterUI, UIManager.instance.GetTopPanelZ() + 1000);
        // Passing false keeps the saved HP; this must come before RefreshPage, because RefreshPage
        // and ResetInjured read cur_MonsterAttr.
        instance.RefreshMonsterData(false);
        instance.RefreshPage();
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    public void RefreshPage()
    {      
        InitCombo();
        objMonsterTalk.SetActive(false);
        ImageUtil.SetSprite(imgReward, m_RewardNormalName);
        imgReward.transform.localPosition = m_RewardImagePos;
        imgReward.transform.localScale = Vector3.one;
        // Setting both counts to the same value means UpdateRollCoinNums has nothing to roll until
        // a coin change event raises curCoinNum.
        int itemCoin = ItemManager.instance.GetItem(ItemID.Coin).Count;
        lastCoinNum = itemCoin;
        curCoinNum = itemCoin;
        InitCoinsNum(itemCoin);

        HammerRecover();
        // The check also saves the first-open flag, so this branch is taken only on the first ever
        // opening; it starts the monster at full HP.
        bool isFirstOpen = CheckIsFirstOpenPage();
        if (isFirstOpen)
        {
            objCDContent.SetActive(false);
            objHitContent.SetActive(true);
            objMonsterInfo.SetActive(true);
            objHammer.SetActive(true);
            ResetInjured();
            cur_MonsterHP = cur_MonsterAttr.m_MonsterHP;
            // The slider shows the remaining fraction, e.g. 40 HP out of 100 gives 0.4.
            m_SliderProgress.value = cur_MonsterHP / cur_MonsterAttr.m_MonsterHP;
            textProgress.text = cur_MonsterHP + "/" + cur_MonsterAttr.m_MonsterHP;
            imgMonster.gameObject.SetActive(true);
            imgQuestionMark.gameObject.SetActive(false);

            textMonsterName.text = cur_MonsterAttr.Name;
            textMonsterName.gameObject.SetActive(true);
            ImageUtil.SetSprite(imgQuality, cur_MonsterAttr.QualityImage);
            imgQuality.gameObject.SetActive(true);
        }
        else
        {
            // A saved HP of 0 means the monster died but the reward was never claimed, because
            // only OnGetRewardCallBack restores HP; the chest animation is shown again.
            if (cur_MonsterHP <= 0)
            {
                objHitContent.SetActive(false);
                // 显示动画 怪兽死亡
                objCDContent.SetActive(false);
                objMonsterInfo.SetActive(false);
                ShowRewardAnim();
                textMonsterName.gameObject.SetActive(true);
                imgQuality.gameObject.SetActive(true);
                imgQuestionMark.gameObject.SetActive(false);
            }
            else
            {
                // The cooldown is measured from the last kill against the current monster's
                // CDTime, and that monster is already the next one because the index was advanced
                // on reward.
                Is_CDing = !CheckIsCDOver();
                if (!Is_CDing)
                {
                    objCDContent.SetActive(false);
                    objHitContent.SetActive(true);
                    objMonsterInfo.SetActive(true);
                    objHammer.SetActive(true);
                    ResetInjured();
                    m_SliderProgress.value = cur_MonsterHP / cur_MonsterAttr.m_MonsterHP;
                    textProgress.text = cur_MonsterHP + "/" + cur_MonsterAttr.m_MonsterHP;
                    imgMonster.gameObject.SetActive(true);
                    imgQuestionMark.gameObject.SetActive(false);

                    textMonsterName.text = cur_MonsterAttr.Name;
                    textMonsterName.gameObject.SetActive(true);
                    ImageUtil.SetSprite(imgQuality, cur_MonsterAttr.QualityImage);
                    imgQuality.gameObject.SetActive(true);
                }
                else
                {
                    // 计算下一个怪兽倒计时的时间
                    objCDContent.SetActive(true);
                    // Hit content stays visible during the cooldown, but OnClickHitButton returns
                    // early while Is_CDing is set.
                    objHitContent.SetActive(true);

                    objMonsterInfo.SetActive(false);
                    objHammer.SetActive(false);
                    m_SliderProgress.value = 0;
                    textProgress.text = "0/0";
                    ResetInjured();
                    m_MonsterAnim.DOPause();

                    imgMonster.gameObject.SetActive(false);
                    imgQuestionMark.gameObject.SetActive(true);

                    textMonsterName.gameObject.SetActive(false);
                    imgQuality.gameObject.SetActive(false);
                }
            }

        } 
    }


    /// <summary>
    /// 刷新怪兽信息
    /// </summary>
    private void RefreshMonsterData(bool _isChange)
    {
        // True is used after a reward to refill HP to the new monster's maximum; false keeps
        // whatever HP was saved.
        if (_isChange)
        {
            cur_MonterIndex = GetMonsterInex();
            // The saved index is used as it is; SaveMonsterIndex keeps it below the array length
            // at the time it is saved.
            cur_MonsterAttr = m_MonsterAttrs[cur_MonterIndex];
            cur_MonsterHP = cur_MonsterAttr.m_MonsterHP;
        }
        else
        {
            cur_MonterIndex = GetMonsterInex();
            cur_MonsterAttr = m_MonsterAttrs[cur_MonterIndex];
        }

    }

    /// <summary>
    /// 根据存档获取怪物
    /// </summary>
    /// <returns></returns>
    private int GetMonsterInex()
    {
        // Defaults to 0, the first monster, when nothing is saved.
        return PlayerUtils.GetInt("HITMONSTER_INDEX", 0);
    }

    /// <summary>
    /// 保存数据
    /// </summary>
    /// <param name="_index"></param>
    private void SaveMonsterIndex(int _index)
    {
        // 最后一个怪兽
        if (_index >= m_MonsterAttrs.Length)
        {
            _index = 0;
        }

        PlayerUtils.Save("HITMONSTER_INDEX", _index);
    }


    public MonsterAttr[] m_MonsterAttrs;
    private int cur_MonterIndex = 0;
    private MonsterAttr cur_MonsterAttr;

    #region 怪兽信息

    public GameObject objMonsterInfo;
    public Text textMonsterName;
    public Image imgQuality;

    #endregion
    

    // 点击锤子
    /// <summary>
    /// 1 血不能为0   
    ///  2  怪兽没有倒计时
    /// </summary>
    public void OnClickHitButton()
    {
        // Hits are ignored while the cooldown runs or while the reward sequence is in progress.
        if (Is_CDing || Is_Anim)
        {
            return;

        }
        MusicManager.PlayOneShotUI(MusicManager.instance.m_HitMonster);

        //伤害
        cur_MonsterHP -= m_Attack;
        showDropReward();
        //combo计数
        ShowComboNums();
        HammerHit();
        ShowMonsterTalk();

        MusicManager.PlayOneShotUI(MusicManager.instance.m_MonsterSound);
        m_MonsterDoTween.DORewind();
        m_MonsterDoTween.DOPlay();
        // While the monster is alive, each hit restarts the injured timer through SetInjured,
        // which keeps the combo going.
        if (cur_MonsterHP > 0)
        {
            m_SliderProgress.value = cur_MonsterHP / cur_MonsterAttr.m_MonsterHP;
            textProgress.text = cur_MonsterHP + "/" + cur_MonsterAttr.m_MonsterHP;
            SetInjured();
        }
        else
        {
            m_SliderProgress.value = 0;
            // HP is clamped before saving, e.g. 0.5 − 1 = −0.5 is stored as 0.
            cur_MonsterHP = 0;
            textProgress.text = "0/" + cur_MonsterAttr.m_MonsterHP;
            objHitContent.SetActive(false);
            ShowRewardAnim();
            // Blocks hits, reward preview and idle talk until OnGetRewardCallBack clears it.
            Is_Anim = true;
            InitCombo();
            textMonsterName.gameObject.SetActive(false);
            imgQuality.gameObject.SetActive(false);
            objMonsterTalk.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the idle hammer and returns the monster tween to its "Normal" animation.
    /// </summary>
    public void HammerRecover()
    {
        objHammer.SetActive(true);
        objHitHammer.SetActive(false);
        m_MonsterAnim.DORewind();
        m_MonsterAnim.DOPlayById("Normal");
    }

    /// <summary>
    /// Swaps the idle hammer for the striking one; each tween is rewound first, so fast repeated
    /// clicks restart it from the beginning.
    /// </summary>
    public void HammerHit()
    {
        objHammer.SetActive(false);
        objHitHammer.SetActive(true);
        m_HammerHitAnim.DORewind();
        m_HammerHitAnim.DOPlay();
        m_MonsterAnim.DORewind();
        m_MonsterAnim.DOPlayById("Hit");
        m_HitEffectDoTween.DORewind();
        m_HitEffectDoTween.DOPlay();
    }


    #region 随着血量损失加载怪兽的图片
    private bool Is_Injured = false;
    /// <summary>
    /// 状态时间
    /// </summary>
    private float i_Injured = 0;

    /// <summary>
    /// 更新 受伤状态时长
    /// </summary>
    private void UpdateInjured()
    {
        // Each hit resets i_Injured, so the combo breaks only after m_InjuredTime seconds (3 by
        // default) with no hit.
        if (Is_Injured)
        {
            i_Injured += Time.deltaTime;
            if (i_Injured >= m_InjuredTime)
            {
                ResetInjured();
                BreakComboNums();

            }
        }
    }

    /// <summary>
    /// 重置状态为常态
    /// </summary>
    private void ResetInjured()
    {
        Is_Injured = false;
        // Needs cur_MonsterAttr, so RefreshMonsterData must have run first.
        ImageUtil.SetSprite(imgMonster, cur_MonsterAttr.NormalImage);
        imgMonster.rectTransform.sizeDelta = cur_MonsterAttr.m_NormalImageSize;
        i_Injured = 0;
    }

    /// <summary>
    /// 设置为受伤状态
    /// </summary>
    private void SetInjured()
    {
        Is_Injured = true;
        ImageUtil.SetSprite(imgMonster, cur_MonsterAttr.InjuredImage);
        imgMonster.rectTransform.sizeDelta = cur_MonsterAttr.m_InjuredImageSize;
        i_Injured = 0;
    }

    #endregion
    #region CD倒计时

    /// <summary>
    /// 是否再计算CD
    /// </summary>
    private bool Is_CDing = false;

    /// <summary>
    /// 是否正在播放奖励动画
    /// </summary>
    bool Is_Anim = false;

    /// <summary>
    /// CD 计算 时间
    /// </summary>
    /// <returns></returns>
    private bool CheckIsCDOver()
    {
        // Compares the seconds since the last kill with the CD length, e.g. CDTime "1_30_0" needs
        // 5400 seconds.
        TimeSpan span = DateTime.Now - LastKillMonster;
        double totalTime = span.TotalSeconds / 1;
        if (totalTime >= cur_MonsterAttr.GetCDTime())
        {
            return true;
        }
        return false;
    }

    
    //时间刷新
    private float i_RefreshTime = 0;
    /// <summary>
    /// 刷新时间间隔
    /// </summary>
    private float m_RefreshTimeGap = 0.9f;
    /// <summary>
    /// 更新倒计时
    /// </summary>
    private void UpdateCDCountDown()
    {
        if (Is_CDing)
        {
            i_RefreshTime += Time.deltaTime;
            if (i_RefreshTime >= m_RefreshTimeGap)
            {
                // Remaining time is kill time plus CD minus now, e.g. a kill at 10:00:00 with
                // "1_30_0", checked at 10:20:00, leaves 01:10:00.
                m_NextMonsterTime = LastKillMonster.Add(GetMonsterCDTime()) - DateTime.Now;
                textCounDown.text = m_NextMonsterTime.Hours.ToString("D2") + ":" + m_NextMonsterTime.Minutes.ToString("D2") + ":" + m_NextMonsterTime.Seconds.ToString("D2");
                i_RefreshTime = 0;
                // Once time is up, RefreshPage recomputes the cooldown itself and shows the
                // hittable monster; the flag is then cleared.
                if (m_NextMonsterTime.TotalSeconds <= 0)
                {
                    RefreshPage();
                    Is_CDing = false;
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// 是否是第一次打开页面
    /// </summary>
    private bool CheckIsFirstOpenPage()
    {
        // 0 means the key was never written.
        int isFirst = PlayerUtils.GetInt("FIRST_HITMONSTER", 0);
        //当本地记录不存在，是第一次打开页面
        if (isFirst == 0)
        {
            cur_MonsterHP = cur_MonsterAttr.m_MonsterHP;
            PlayerUtils.Save("FIRST_HITMONSTER", 1);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 播放奖励动画
    /// </summary>
    private void ShowRewardAnim()
    {
        DT_Reward.DORewind();
        DT_Reward.DOPlay();
    }

    public void ShowRewardOpenAnim()
    {
        // Started from outside this class, when the chest is clicked.
        StartCoroutine(OpenReward());

    }

     IEnumerator OpenReward()
    {
        // The chest shows its open sprite for one second before the reward panel opens with this
        // monster's reward string and callback.
        ImageUtil.SetSprite(imgReward, m_RewardOpenName);
        yield return new WaitForSeconds(1);
        // 打开面板
        HitMonsterRewardUI.Show(cur_MonsterAttr.Reward, new CallBack_Void(OnGetRewardCallBack));
    }

    /// <summary>
    /// 点击宝箱回调
    /// </summary>
    private void OnGetRewardCallBack()
    {
        // 修改时间
        LastKillMonster = DateTime.Now;

        // 保存击杀数据
        SaveMonsterIndex(cur_MonterIndex+1);
        // Reads back the index just saved (already wrapped) and refills HP; RefreshPage then
        // normally lands in the cooldown branch because the kill time was just set.
        RefreshMonsterData(true);
        RefreshPage();
        // Cleared last, so input stays blocked until the page has been rebuilt.
        Is_Anim = false;
    }

    /// <summary>
    /// 获取CD时间
    /// </summary>
    private TimeSpan GetMonsterCDTime()
    {
        // Logging does not stop execution; CDTime must be "hours_minutes_seconds", and int.Parse
        // throws on a non-number, as does a string with fewer than three parts.
        if (String.IsNullOrEmpty(cur_MonsterAttr.CDTime))
            Debug.LogError("wrong");
        string[] strTime = cur_MonsterAttr.CDTime.Split('_');
        // E.g. "0_5_30" gives 5 minutes 30 seconds.
        TimeSpan span = new TimeSpan(int.Parse(strTime[0]), int.Parse(strTime[1]), int.Parse(strTime[2]));

        return span;
    }


    #region 显示价值币
    /// <summary>
    /// 距离下一个怪兽的时间
    /// </summary>
    private TimeSpan m_NextMonsterTime;

    public override void Cancel()
    {
        // Lets the base class handle the cancel first, then hides this panel.
        base.Cancel();
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.HitMonsterUI);
    }


    #endregion


    #region 滚轴数字
    /// <summary>
    /// 初始化滚轴数字动画
    /// </summary>
    /// <param name="nums"></param>
    private void InitCoinsNum(int nums)
    {
        // The display is limited to six digits.
        if (nums > 999999)
        {
            nums = 999999;
        }

        int count = m_RotateAnis.Length;
        int weishu = 0;
        for (int i = 0; i < count; i++)
        {
            // Digit i counts from the least significant one, e.g. for 1234 with i = 2: 1234 / 100
            // = 12, and 12 % 10 = 2.
            weishu = nums / (int)Mathf.Pow(10, i) % 10;
            m_RotateAnis[i].MoveToNum(weishu);
        }

        // Moves the mask into place half a second after the digits start moving.
        Invoke("ShowMask", 0.5f);
    }

    public GameObject objCoinNumMask;

    /// <summary>
    /// 显示遮罩
    /// </summary>
    private void ShowMask()
    {
        objCoinNumMask.transform.localPosition = m_CoinNumMaskPos;
    }

    public Vector3 m_CoinNumMaskPos = new Vector3(34, -26, 0);

    /// <summary>
    /// 显示最终数字
    /// </summary>
    /// <param name="nums"></param>
    private void ShowCoinNums(int nums)
    {
        if (nums > 999999)
        {
            nums = 999999;
        }

        int count = m_RotateAnis.Length;
        int weishu = 0;
        for (int i = 0; i < count; i++)
        {
            weishu = nums / (int)Mathf.Pow(10, i) % 10;
            // Only sets targetNum, whereas InitCoinsNum calls MoveToNum.
            m_RotateAnis[i].targetNum = weishu;
        }
    }

    //数字动画
    public RotateNumAnim[] m_RotateAnis;

    /// <summary>
    /// 更新滚轴数字动画
    /// </summary>
    private void UpdateRollCoinNums()
    {
        // 如果之前的数据小于现在的数据，先增加
        // 如果相等，就停止
        if (lastCoinNum < curCoinNum)
        {
            // Steps toward the target each frame, e.g. from 100 to 150: +39 gives 139, +9 gives
            // 148, then +9 is clamped to 150; a count that went down is not rolled.
            int chazhi = curCoinNum - lastCoinNum;
            int speed;
            if (chazhi <= 20)
            {
                speed = 9;
            }
            else
            {
                speed = 39;
            }
            lastCoinNum += speed;
            if (lastCoinNum > curCoinNum)
            {
                lastCoinNum = curCoinNum;
            }
            ShowCoinNums(lastCoinNum);
        }
    }

    /// <summary>
    /// 最后一次滚动到的数字
    /// </summary>
    private int curCoinNum;

    /// <summary>
    /// 最前面显示到数字 老数据
    /// </summary>
    private int lastCoinNum;     

    #endregion 

    #region 掉落价值币动画

    public GameObject objDropCoinPrefab;
    public Transform transDropCoinFather;
    
    /// <summary>
    /// 掉落动画
    /// </summary>
    
    private void showDropReward()
    {
        // One coin object per hit; BeastDropItem.Show runs its drop.
        GameObject coinObj = Instantiate<GameObject>(objDropCoinPrefab);
        coinObj.transform.parent = transDropCoinFather;
        coinObj.transform.localPosition = Vector3.zero;
        coinObj.transform.localScale = Vector3.one;
        coinObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
        BeastDropItem coinItem = coinObj.GetComponent<BeastDropItem>();
        coinItem.Show();


    }



    [HowinInspectorLabel("怪兽被打后抖动")]
    public DG.Tweening.DOTweenAnimation m_MonsterDoTween;
    public Image imgHitEffect;
    public DG.Tweening.DOTweenAnimation m_HitEffectDoTween;
    #endregion

    #region 价值币滚轴反馈
    public Transform transCoinTipsFather;
    public GameObject objCoinTipsPrefab;
    private List<BeastCoinTips> coinTipsLit = new List<BeastCoinTips>();
    /// <summary>
    /// 冒币信息提示
    /// </summary>
    /// <param name="num"></param>
    public void ShowCoinNumTips(int num, Vector3 fromPos)
    {
        // Reuses the first available tip; a new one is created only when all tips are busy, so the
        // list grows to the most tips shown at once.
        foreach (BeastCoinTips item in coinTipsLit)
        {
            if (item.Available)
            {
                item.FromPos = fromPos;
                item.Show(num);
                return;
            }
        }

        GameObject coinObj = Instantiate<GameObject>(objCoinTipsPrefab);
        coinObj.transform.parent = transCoinTipsFather;
        coinObj.transform.localPosition = Vector3.zero;
        coinObj.transform.localScale = Vector3.one;
        coinObj.transform.localRotation = Quaternion.identity;
        BeastCoinTips coinTips = coinObj.GetComponent<BeastCoinTips>();
        coinTips.FromPos = fromPos;
        coinTips.Show(num);
        coinTipsLit.Add(coinTips);
    }
    #endregion
    #region 连击
    public GameObject objCombo;
    public Text textComboNum;
    public DG.Tweening.DOTweenAnimation m_ComboNumAnim;
    public Text textComboTips;
    public DG.Tweening.DOTweenAnimation m_ComboTipsAnim;
    
    private int m_ComboNum = 0;
    private void InitCombo()
    {
        // Hides the combo counter and its tips and zeroes the count; called on refresh and on a
        // kill.
        textComboTips.gameObject.SetActive(false);
        objCombo.SetActive(false);
        m_ComboNum = 0;
    }

    
    private void ShowComboTips()
    {

        int nums = m_ComboNum;
        if (m_ComboNum > 0)
        {
            // Ten is checked first because multiples of ten are also multiples of five, e.g. 10
            // and 20 show "完美！" while 5 and 15 show "真棒！".
            if (nums % 10 == 0)
            {
                textComboTips.text = "完美！";
                textComboTips.gameObject.SetActive(true);
                m_ComboTipsAnim.DORewind();
                m_ComboTipsAnim.DOPlay();
            }
            else if (nums % 5 == 0)
            {
                textComboTips.text = "真棒！";
                textComboTips.gameObject.SetActive(true);
                m_ComboTipsAnim.DORewind();
                m_ComboTipsAnim.DOPlay();
            }
        }
    }

    public void HideComboTips()
    {
        textComboTips.gameObject.SetActive(false);
    }

    private void ShowComboNums()
    {
        m_ComboNum++;
        // The counter appears from the second consecutive hit.
        if (m_ComboNum >= 2)
        {
            textComboNum.text = m_ComboNum.ToString();
            m_ComboNumAnim.DORewind();
            m_ComboNumAnim.DOPlay();
            objCombo.SetActive(true);
        }
        ShowComboTips();
    }

    private void BreakComboNums()
    {
        // Called by UpdateInjured when the injured timeout passes without a hit.
        m_ComboNum = 0;
        objCombo.SetActive(false);
    }

    #endregion

    #region 对话
    public string[] m_MonsterTalks;
    public GameObject objMonsterTalk;
    public Text textMonsterTalk;
    public DG.Tweening.DOTweenAnimation m_MonsterTalkAnim;

    public float m_RefreshTalkTime = 3;
    private float i_TalkTime = 0;
    public void ShowMonsterTalk()
    {
        objMonsterTalk.SetActive(false);
        // Random.Range with ints excludes the upper bound, so the index runs from 0 to Length−1;
        // the array needs at least one entry.
        int index = UnityEngine.Random.Range(0, m_MonsterTalks.Length);
        textMonsterTalk.text = m_MonsterTalks[index];
        objMonsterTalk.SetActive(true);
        m_MonsterTalkAnim.DORewind();
        m_MonsterTalkAnim.DOPlay();
        i_TalkTime = 0;
    }

    private void UpdateMonsterTalk()
    {
        // The timer counts only in the hittable state; ShowMonsterTalk resets it, so a new line
        // appears every m_RefreshTalkTime seconds, and each hit restarts the count.
        if (!Is_CDing && !Is_Anim)
        {
            i_TalkTime += Time.deltaTime;
            if (i_TalkTime >= m_RefreshTalkTime)
            {
                ShowMonsterTalk();
            }
        }
    }
    #endregion





    #region 监听物品数量刷新
    private void onItemCountChange(object sender, GameEvent evt)
    {
        // The cast relies on events with this name being ItemCountChangeEvent.
        ItemCountChangeEvent ievt = (ItemCountChangeEvent)evt;
        if (ievt.itemId == (int)ItemID.Coin)
        {
            int itemCount = ItemManager.instance.GetItem(ItemID.Coin).Count;
            // Only the target changes here; UpdateRollCoinNums moves the display toward it.
            curCoinNum = itemCount;
        }
    }

    #endregion
    //奖励预览
    public void ShowRewardPreView()
    {
        if (Is_Anim)
        {
            return;
        }
        // Preview mode: no callback, and the third argument is true.
        HitMonsterRewardUI.Show(cur_MonsterAttr.Reward,null,true);
    }
}

/// <summary>
/// Per-monster settings edited in the inspector: display sprites and their sizes, maximum HP,
/// cooldown and reward.
/// </summary>
[Serializable]
public class MonsterAttr
{
    public string Name = "";
    public string QualityImage = "";
    public string NormalImage = "";
    public string InjuredImage = "";
    public int m_MonsterHP = 100;
    /// <summary>
    /// Cooldown as "hours_minutes_seconds", read both by GetCDTime and by
    /// HitMonsterUI.GetMonsterCDTime.
    /// </summary>
    public string CDTime = "";
    /// <summary>
    /// id_num,id_num,id_num
    /// </summary>
    public string Reward = "";

    public Vector2 m_NormalImageSize;
    public Vector2 m_InjuredImageSize;

    public double GetCDTime()
    {
        if (String.IsNullOrEmpty(CDTime))
            Debug.LogError("wrong");
        string[] strTime = CDTime.Split('_');
    
        // E.g. "2_15_10" gives 7200 + 900 + 10 = 8110 seconds.
        double totaltime = int.Parse(strTime[0]) * 60 * 60 +
            int.Parse(strTime[1]) * 60 + int.Parse(strTime[2]);
        return totaltime;
    }
}
