/*
 * Runs the prize wheel. Spending a stamp picks a prize sector by weighted chance, grants that
 * sector's item at once, and spins the pointer so it slows to rest inside that sector.
 * DrawGaiLvControl sets the target angle and the launch speed, and FixedUpdate moves the pointer
 * each step. When the speed reaches zero, the pointer snaps to the target and the prize message
 * appears. Prize rows come from RotateTableDate, keyed by sector from 1, and are loaded once that
 * object exists. Stamps cost 20 diamonds each, and Init refreshes the balance labels.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/*
 * @Description  转盘预制件控制类
 */
public class RotateTableUI : MonoBehaviour
{
    public string name = "RotateTableInterface";

    public static RotateTableUI instance;
    public Button returnButton;
    public Button boxButton;
    public Button clickDrawButton;
    public Button addMoneyButton;
    public Button addJewelButton;
    public Button addStampButton;
    public Text MoneyNum;
    public Text JewelNum;
    public Text StampNum;
    public Button stampDrawButton;
    public Text stampDrawText;
    //指针
    public GameObject zhizheng;
    //指针停止角度
    float zhizhengStopAngle;
    //指针转动速度
    float zhizhengRotateSpeed;
    //指针转动标志
    private bool isRotate;
    public float RotateSpeedShow = 30;
    /// <summary>
    /// Deceleration in degrees per second squared; a larger value needs a higher launch speed for
    /// the same travel.
    /// </summary>
    public float ReduceSpeedShow = 50f;
    /// <summary>
    /// Number of full turns added to the travel before the pointer reaches its target.
    /// </summary>
    public float RotateNum = 5f;
    //点券概率图
    public float[] gailvRotate = new float[]{10,20,30,40,50,60,70,80,90,100};
    /// <summary>
    /// Entry i-1 shows the icon and count of prize row i, so LoadSprite needs a row for each key
    /// from 1 to the array length.
    /// </summary>
    public Image[] image = new Image[10];

    public Text TishiWord;
    //兑换点券界面
    public GameObject BuyStampInterface;
    public Button buyYes;
    public Button buyNo;
    public Text buyTishiWord;
    public GameObject buyZuan;
    public Button buyZButton;
    public Button NoZButton;
    public float gailvNum;
    void Awake()
    {
        instance = this;

    }

    void Start()
    {
        StartCoroutine(LoadWhenDataReady());

    }

    /// <summary>
    /// Waits one frame at a time until RotateTableDate has set its instance, then loads the prize
    /// rows before LoadSprite reads them.
    /// </summary>
    private IEnumerator LoadWhenDataReady()
    {
        while (RotateTableDate.instance == null)
        {
            yield return null;
        }
        RotateTableDate.instance.LoadConfig();
        LoadSprite();
    }

    /// <summary>
    /// Uses the instance set in Awake to refresh the balance labels after the panel is shown.
    /// </summary>
    public static void Show()
    {
        UIManager.instance.ShowPanel(UIPanelNames.RotateTableUI, 0);
        instance.Init();
    }
    void Init()
    {
        MoneyNum.text = ItemManager.instance.GetItem(ItemID.Money).Count.ToString();
        JewelNum.text = ItemManager.instance.GetItem(ItemID.Diamond).Count.ToString();
        StampNum.text = PlayerUtils.GetInt(PlayerUtilsKeyControl.stampCount, 0).ToString();
        //抽奖点券数量
        stampDrawText.text = StampNum.text;
    }
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime equals the fixed time step, so the pointer advances by
    /// the same time slice on every physics step.
    /// </summary>
    void FixedUpdate()
    {
        ZhizhengRotateControl();
    }

    /*
    * 返回按钮点击事件
    */
    public void OnReturnButtonClick()
    {
        // Zeroing the speed and snapping to the target ends a spin early; the prize was already
        // granted when the spin began.
        zhizhengRotateSpeed = 0;
        zhizheng.transform.localEulerAngles = new Vector3(0, 0, zhizhengStopAngle);
        UIManager.instance.HidePanel(UIPanelNames.RotateTableUI, false);
        RoleUI.instance.ShowPhySys();
    }

    /*
    * 宝箱按钮点击事件
    */
    public void OnBoxButtonClick()
    {
        Debug.LogError("宝箱按钮");
    }

    /*
    * 点击抽奖按钮点击事件
    */
    public void OnDrawButtonClick()
    {
        // Starts only when the pointer is at rest and at least one stamp is stored; each spin
        // spends one stamp.
        if (zhizhengRotateSpeed <= 0 && PlayerUtils.GetInt(PlayerUtilsKeyControl.stampCount, 0) > 0)
        {
            isRotate = true;
            Debug.LogError("开始抽奖");
            DrawGaiLvControl();
            PlayerUtils.Save(PlayerUtilsKeyControl.stampCount, PlayerUtils.GetInt(PlayerUtilsKeyControl.stampCount, 0) - 1);
            StampNum.text = PlayerUtils.GetInt(PlayerUtilsKeyControl.stampCount, 0).ToString();
            stampDrawText.text = StampNum.text;
        }
        else if(zhizhengRotateSpeed <= 0)
        {
            // With no stamps, shows a warning and hands over to the stamp button, which opens the
            // exchange panel while the shown count is zero.
            UIManager.instance.showAlertTip(RoleInformationControl.stampWord);
            OnstampDrawButtonClick();
        }
    }

    /*
    * 点击加号按钮点击事件
    */
    public void OnAddButtonClick()
    {
        UIManager.instance.ShowPanel(UIPanelNames.DiamondShopUI, 0);
    }

    /*
    * 点击兑换点券按钮点击事件
    */
    public void OnstampDrawButtonClick()
    {
        // This label mirrors the stored stamp count, as set by Init or after a spin.
        if (int.Parse(stampDrawText.text) > 0)
        {
            OnDrawButtonClick();
        }
        else
        {
            Debug.LogError("点券兑换");
            BuyStampInterface.SetActive(true);
        }
    }

    /*
    * 点击兑换点券界面加号按钮点击事件
    */
    public void OnAddDrawButtonClick()
    {
        BuyStampInterface.SetActive(true);
    }

    /*
    * 点击兑换点券界面兑换按钮点击事件
    */
    public void OnBuyYesButtonClick()
    {
        Debug.LogError("确定兑换");
        // One stamp costs 20 diamonds; Init then refreshes all three balances.
        if (ItemManager.instance.GetItem(ItemID.Diamond).Count >= 20)
        {
            ItemManager.instance.GetItem(ItemID.Diamond).Count -= 20;
            UIManager.instance.showAlertTip(RoleInformationControl.stampSuccessWord);
            PlayerUtils.Save(PlayerUtilsKeyControl.stampCount, PlayerUtils.GetInt(PlayerUtilsKeyControl.stampCount, 0) + 1);
            Init();
        }
        else
        {
            UIManager.instance.showAlertTip(RoleInformationControl.diamondWord);
            // Without enough diamonds, opens the diamond purchase panel.
            OnBuyButtonClicked();
        }
    }

    /*
   * 获取钻石
   */
    public void OnBuyButtonClicked()
    {
        buyZuan.SetActive(true);
    }
    public void OnBuyZuan()
    {
        PaymentManager.instance.StartBuyItem(100, 1, 180, OnPayBuyItemsCallBack);
    }
    void OnPayBuyItemsCallBack(bool param1, int param2, int param3)
    {
        // Only a successful purchase closes the purchase panel and refreshes the balances.
        if (param1)
        {
            UIManager.instance.showAlertTip("购买成功");
            buyZuan.SetActive(false);
            Init();
        }
        else
        {
            UIManager.instance.showAlertTip("购买失败");
        }
    }
    public void OnNoZuan()
    {
        // The balances refresh when the video call reports back, while the panel closes right
        // away.
        GMGSDKAssist.AndroidPlayVideo(-16, 1, 10, new CallBack_Void(() =>
        {
            Init();
        }));
        buyZuan.SetActive(false);
    }

    /*
    * 兑换点券界面取消按钮点击事件
    */
    public void OnBuyNoButtonClick()
    {
        Debug.LogError("不兑换");
        BuyStampInterface.SetActive(false);
    }


    /*
     * 指针转动减速控制方法
     */
    public void ZhizhengRotateControl()
    {
        if (zhizhengRotateSpeed > 0)
        {
            // Distance for this step under constant deceleration, v*dt - 0.5*a*dt^2. The negative
            // Z rotation turns the pointer toward smaller angles.
            float a = zhizhengRotateSpeed * Time.deltaTime - 0.5f * ReduceSpeedShow * Time.deltaTime * Time.deltaTime;
            zhizheng.transform.Rotate(0, 0, -a);
            zhizhengRotateSpeed -= ReduceSpeedShow * Time.deltaTime;
        }
        else if(isRotate && zhizhengRotateSpeed <= 0)
        {
            isRotate = false;
            // Snapping removes the small drift of the stepwise motion, so the pointer rests
            // exactly on the target angle.
            zhizheng.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, zhizhengStopAngle));
            int chouJiangId = (int)zhizhengStopAngle;
            // With ten entries, each sector spans 36 degrees. For example, 123 degrees gives 123 /
            // 36 + 1 = 4, so prize row 4 is shown.
            ChouJiang(chouJiangId / (360 / gailvRotate.Length) + 1);
        }
    }
    /*
     * 概率控制
     */

    public void DrawGaiLvControl()
    {
        float sss = zhizhengStopAngle;
        // The integer overload returns 0 to 99. gailvRotate holds cumulative bounds, and the first
        // bound above the roll picks the sector. For example, a roll of 37 passes 10, 20 and 30
        // and stops at 40, giving j = 3.
        gailvNum = Random.Range(0, 100);
        for (int j = 0; j < gailvRotate.Length; j++)
        {
            if (gailvNum < gailvRotate[j])
            {
                // Integer bounds with an exclusive top, so j = 3 gives a whole angle from 108 to
                // 143.
                zhizhengStopAngle = Random.Range( 360 * j / gailvRotate.Length, 360 *(j +1) / gailvRotate.Length);
                break;
            }
        }
        Debug.LogError(sss + "sssss");
        Debug.LogError(zhizhengStopAngle + "eeeee");
        // The pointer turns toward smaller angles, so the travel is start minus target, or it
        // wraps through 360 when the target is larger.
        if (sss >= zhizhengStopAngle)
        {
            // The launch speed comes from v^2 = 2*a*d, so the deceleration stops the pointer after
            // exactly this distance.
            zhizhengRotateSpeed = Mathf.Sqrt(2 * ReduceSpeedShow * (360 * RotateNum + (sss - zhizhengStopAngle)));
        }
        else
        {
            // Example: start 100, target 120, RotateNum 5 and deceleration 50 give d = 1800 + 340
            // = 2140 and v = sqrt(214000), about 462.6 degrees per second.
            zhizhengRotateSpeed = Mathf.Sqrt(2 * ReduceSpeedShow * (360 * RotateNum + (360 - zhizhengStopAngle + sss)));
        }
        // The prize is added now, before the spin ends, using the same sector row that ChouJiang
        // later announces.
        ItemManager.instance.AddItem(RotateTableDate.instance.hyj_dictBackPack[(int)zhizhengStopAngle / 36 + 1].ItemID, RotateTableDate.instance.hyj_dictBackPack[(int)zhizhengStopAngle / 36 + 1].Count);
    }

    void ChouJiang(int id)
    {
        // Announces the prize name and count, then refreshes the balances.
        UIManager.instance.showAlertTip(RoleInformationControl.achieveWord + ItemManager.instance.GetItem(RotateTableDate.instance.hyj_dictBackPack[id].ItemID).name + "\n" + "x" + RotateTableDate.instance.hyj_dictBackPack[id].Count);
        Init();
    }

    void LoadSprite()
    {
        // Keys start at 1, so image[i-1] shows row i.
        for (int i = 1; i < image.Length + 1; i++)
        {
            ImageUtil.SetSprite(image[i-1], ItemManager.instance.GetItem(RotateTableDate.instance.hyj_dictBackPack[i].ItemID).spriteName);
            image[i - 1].transform.GetChild(0).GetComponent<Text>().text = "x" + RotateTableDate.instance.hyj_dictBackPack[i].Count;
        }
    }
}
