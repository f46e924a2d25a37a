/*
 * A timed tapping challenge shown after death: reaching limitClickTimes taps before limitTime
 * seconds have passed revives the player. ShowPreDieUI uses the underscore-separated string from
 * DataController to decide whether to open the panel. OnEnable resets the counters and starts a
 * looping heart tween, and fillBtn counts taps and opens a paid gift at a configured tap. Update
 * runs the countdown and picks success or failure each frame. Success or a paid gift calls
 * Resurrection through BRAREDORInterface and hides the panel, while failure opens the regular
 * resurrection panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;
using ValbeVo;

/// <summary>
/// 连点复活界面
/// </summary>
public class New_ClickResurrectionUI : IptvPanel {

    public const string Name = "currentUI/New_Resurrection";
    public static New_ClickResurrectionUI instance;

    //通关点击次数
    public float limitClickTimes = 50;
    //通关时间
    public float limitTime = 5;
    private bool isOutOfTime = false;

    public Text timerlabel;
    public Text RoleTypeLabel;
    public Image fillcontent;
    public Text fillamountPercent;
    public Image warningMask;
    public GameObject imgHeart;
    public Image fillContent_Front;
    public GameObject fingerguide;

    public Text m_DribbletGiftLab;
    public Text m_BuyLable;

    /// <summary>
    /// 是否显示涓点礼包
    /// </summary>
    public bool is_ShowDeadGiftBox = false;
    public int m_ShowDeadGiftBoxTimes = 0;
    public int m_ShowDeadGiftBoxProbability = 0;
    public int m_ShowDeadGiftBoxClickCount = 0;

    private static int newReeurrectionTimes = 0;
    private int ClickCount = 0;
    private float timer = 0;
    private bool isStartTiming = false;
    private Sequence mHeartAni = null;

    public static string giftTag = "Gift_TimeLimited";

    private bool isPopedCharge = false;
    private bool isRessurectionFailed = false;
    private int DeadGiftBoxShowTimes = 0;
    private int passedTime = 0;

    /// <summary>
    /// Opens the panel only when field 1 of the string is positive, the tagged gift exists and has
    /// no successful payment, the role counts as equipped, and the random check passes. Otherwise
    /// it returns false without showing anything.
    /// </summary>
    public static bool ShowPreDieUI()
    {
        string mDeadData = DataController.instance.GetDeadGiftBoxDate();
        if (string.IsNullOrEmpty(mDeadData) || mDeadData.Split('_').Length < 2)
        {
            return false;
        }
        bool ischarge = int.Parse(mDeadData.Split('_')[1]) > 0;//控制死亡续命界面是否显示
        if (ischarge)
        {
            ChargeItem mItem = PaymentManager.instance.FindChargeItemByTag(giftTag);
            if (mItem == null)
            {
                ischarge = false;
            }
            else
            {
                if (PaymentManager.instance.GetPaySuccessTimes(mItem.content[0].chargeId) > 0)
                {
                    ischarge = false;
                }
            }
        }
        bool is_equip = true;
        int currentidid = GameDataManager.getCurrentRoleId();
        // Role 100 at level 1 or below counts as unequipped and blocks the panel, and every other
        // role counts as equipped.
        if (currentidid == 100 && ItemManager.instance.GetItem(currentidid).Level <= 1)
        {//未穿装备
            is_equip = false;
        }


        // newReeurrectionTimes is a static counter raised in OnEnable and never reset here, so
        // field 2 caps how many times the panel can open.
        if (ischarge && is_equip && IsShowDeadGiftBox(newReeurrectionTimes))
        {
            UIManager.instance.ShowPanel(Name);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// 是否显示死亡续命界面
    /// </summary>
    /// <returns></returns>
    public static bool IsShowDeadGiftBox(int _showTimes)
    {//各档位概率=（第一档活动通关复活失败次数-（界面已显示次数x））/第一档活动通关复活失败次数
        // Returns false whenever getChargeCount is above zero. For a string such as 30_20_3,
        // fields 0 and 1 must be positive and _showTimes must be below 3. Random.Range(0, 100)
        // yields 0 to 99, and the check passes for 0 to 30, which is 31 values in 100.
        if (PaymentManager.instance.getChargeCount() > 0)
        {
            return false;
        }
        string mPayData = DataController.instance.GetDeadGiftBoxDate();

        if (string.IsNullOrEmpty(mPayData))
        {
            return false;
        }
        string[] mGuideConditions = mPayData.Split('_');
        if (int.Parse(mGuideConditions[0]) <= 0 || int.Parse(mGuideConditions[1]) <= 0)
        {
            return false;
        }
        if (!(_showTimes < int.Parse(mGuideConditions[2])))
        {
            return false;
        }

        int randomProbability = UnityEngine.Random.Range(0, 100);
        if (randomProbability <= int.Parse(mGuideConditions[0]))
        {
            return true;
        }
        return false;
    }

    void Awake()
    {

        instance = this;
    }

    /// <summary>
    /// 返回死亡礼包续命点击次数
    /// </summary>
    /// <returns></returns>
    public int ShowDeadGiftBoxClickTimes()
    {
        string mPayData = DataController.instance.GetDeadGiftBoxDate();

        if (string.IsNullOrEmpty(mPayData))
        {
            // A return of -1 matches no tap, since ClickCount starts at 0, so with no data the
            // gift labels and the payment never open.
            return -1;
        }
        string[] mGuideConditions = mPayData.Split('_');
        return int.Parse(mGuideConditions[1]);
    }

    public override void OnEnable()
    {
        base.OnEnable();

        fingerguide.SetActive(true);

        imgHeart.transform.localScale = Vector3.one;
        // A new sequence is built on every enable. It shrinks the heart to 0.8 over one second and
        // yoyos endlessly, and Update raises its timeScale from 1 toward 2 as time runs out.
        mHeartAni = DOTween.Sequence();
        mHeartAni.Append(imgHeart.transform.DOScale(Vector3.one * 0.8f, 1f));
        mHeartAni.SetLoops(-1, LoopType.Yoyo);


        if (m_DribbletGiftLab != null)
        {
            m_DribbletGiftLab.gameObject.SetActive(false);
        }
        if (m_BuyLable != null)
            m_BuyLable.gameObject.SetActive(false);

        m_ShowDeadGiftBoxClickCount = ShowDeadGiftBoxClickTimes();

        isOutOfTime = false;
        isRessurectionFailed = false;
        isPopedCharge = false;////////弹付费点标记

        newReeurrectionTimes++;
        if (limitTime / 10 >= 1)
        {
            timerlabel.text = "00:" + limitTime.ToString();
        }
        else
        {
            timerlabel.text = "00:0" + limitTime.ToString();
        }

        fillContent_Front.fillAmount = 0;
        ClickCount = 0;
        timer = 0;
        // This overrides the inspector value with 50 on every enable, and since 50 is not -1 it is
        // saved under ClickLimitCounts.
        limitClickTimes = 50;
        if (limitClickTimes == -1)
            limitClickTimes = PlayerUtils.GetInt("ClickLimitCounts", -1);
        else
            PlayerUtils.Save("ClickLimitCounts", limitClickTimes);

        isStartTiming = true;

        RoleTypeLabel.text = ItemManager.instance.GetItem(GameDataManager.getCurrentRoleId()).name;
    }




    public void fillBtn()
    {

        fingerguide.SetActive(false);

        // Taps fill the front bar in three bands of size (int)(50/3) = 16, and each step divides
        // by 50/3 ≈ 16.67. Taps 0–15 add 0.03 each, taps 16–31 add 0.018 and taps 32–49 add 0.012,
        // giving about 0.98 after 50 taps.
        if (ClickCount < (int)(limitClickTimes / 3))
        {///0.5
            fillContent_Front.fillAmount += 0.5f / (limitClickTimes / 3);
        }
        else if (ClickCount >= (int)(limitClickTimes / 3) && ClickCount < (int)(limitClickTimes / 3) * 2)
        {///0.3
            fillContent_Front.fillAmount += 0.3f / (limitClickTimes / 3);
        }
        else if (ClickCount >= (int)(limitClickTimes / 3) * 2)
        {///0.2
            fillContent_Front.fillAmount += 0.2f / (limitClickTimes / 3);
        }

        // The gift labels appear one tap before the configured gift tap. On the gift tap itself
        // the payment opens by giftTag and the labels hide again. With field 1 set to 20, the
        // labels show on tap index 19 and the payment opens on index 20.
        if (ClickCount == m_ShowDeadGiftBoxClickCount - 1 && m_DribbletGiftLab != null)
        {
            m_DribbletGiftLab.gameObject.SetActive(true);
            if (m_BuyLable != null)
                m_BuyLable.gameObject.SetActive(true);
        }

        if (ClickCount == m_ShowDeadGiftBoxClickCount)
        {///点出购买弹付费点
            Debug.Log("OpenChargeBox");
            PaymentManager.instance.StartPayByTag(-1,giftTag,1,OnBuyGiftResult);
            isPopedCharge = true;

            if (m_DribbletGiftLab != null)
            {
                m_DribbletGiftLab.gameObject.SetActive(false);
            }
            if (m_BuyLable != null)
                m_BuyLable.gameObject.SetActive(false);
        }

        ClickCount++;
    }


    /// <summary>
    /// A successful payment deals package 132 and revives the player only when that package holds
    /// exactly one item.
    /// </summary>
    private void OnBuyGiftResult(bool result,int param1, int param2)
    {
        if (result)
        {
            Debug.Log("");

            GiftPackageConfig   giftPackageconfig = PackageManager.instance.getPackageConfig(132);
            if (giftPackageconfig.Iitem.Count == 1)
            {
                giftPackageconfig.dealSuccess(DealReason.Clicked, 1);

                OnResurrectSuccess();
                UIManager.instance.HidePanel(Name);
            }
           
        }
        else
        {
            /////支付失败这里不处理
        }

    }

    /// <param name="_limitTime">The limit time.</param>
    IEnumerator m_timer(int _limitTime)
    {///死亡时限。 每秒刷一下死亡时限
        yield return new WaitForSeconds(1);

        passedTime++;
        int limitCost = _limitTime - passedTime;
    }

    //时间秒数倒序遍布，来回移动
    float changeCurveTimeBetween = 1f;
    void Update()
    {
        if (isStartTiming)
        {
            // The label shows the seconds left, rounded up. With limitTime 5 and timer 1.3, 3.7
            // seconds remain and floor(4.7) shows 00:04.
            timer += Time.deltaTime;

            if (Math.Floor(limitTime - timer + 1) / 10 >= 1)
            {
                timerlabel.text = "00:" + Math.Floor(limitTime - timer + 1);
            }
            else
            {
                timerlabel.text = "00:0" + Math.Floor(limitTime - timer + 1);
            }

            float time = limitTime - timer;
            // The bar and the percentage fall from 100% toward 0 with the remaining fraction: at
            // timer 2.5 of 5 both show 50%.
            fillcontent.fillAmount = time / limitTime;
            fillamountPercent.text = ((int)((time / limitTime) * 100)).ToString() + "%";

            changeCurveTimeBetween -= Time.deltaTime;
            if (changeCurveTimeBetween <= 0)
            {
                mHeartAni.timeScale = (1.0f + timer / limitTime) * 1;
                changeCurveTimeBetween = 1;
            }
            // In the last three seconds the warning mask blinks, with its alpha set to |sin(3 ×
            // remaining seconds)|.
            if (time < 3)
            {
                float curval = 3;
                warningMask.gameObject.SetActive(true);
                warningMask.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(time * curval)));
            }

        }


        ////时间到 点击失败
        if (timer < limitTime)
        {
            isOutOfTime = false;
        }
        else
        {
            warningMask.gameObject.SetActive(false);
            isOutOfTime = true;
        }



        // Success needs limitClickTimes taps while time remains. && binds before ||, so
        // isRessurectionFailed alone also leads to OnFailed, and OnFailed sets that flag before
        // hiding the panel.
        if (!isOutOfTime && ClickCount >= limitClickTimes && limitClickTimes > 0)
        {//<时间内点击满50

            onSuccess();
        }
        else if (isOutOfTime && ClickCount < limitClickTimes || isRessurectionFailed)
        {//点击完时间到还没到limitClickTimes次 计时失败   ///付费点关闭时也会
            OnFailed();
        }
        else
        {/////时间没到不处理
        }
    }


    public void onSuccess()
    {
        UIManager.instance.showAlertTip("恭喜复活成功！");
        // A free revive withdraws the gift's charge dialog that is still open.
        if (isPopedCharge && DialogUI.instance != null) DialogUI.instance.OnClose();
        OnResurrectSuccess();

        UIManager.instance.HidePanel(Name);
    }


    private void OnFailed()////////这个方法执行复活失败，死亡界面出现
    {
        isRessurectionFailed = true;
        UIManager.instance.showAlertTip("复活失败");
        ShowDieUI();
        UIManager.instance.HidePanel(Name);
    }


    void ShowDieUI()
    {
        // The death panel gets the top panel's Z plus 500.
        UIManager.instance.ShowPanel(UIPanelNames.ResurrectionUI, UIManager.instance.GetTopPanelZ() + 500);
    }




    void OnResurrectSuccess()
    {
        BRAREDORInterface.instance.mInf.Resurrection();
    }

    public void OnClose()
    {
        // Closing counts as a failed revive and shows the death panel.
        OnFailed();
    }

}
