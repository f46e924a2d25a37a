using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using AnimationState = Spine.AnimationState;
using DG.Tweening;

#if DORTANOR_USE_MUNION
using MUNION;
#else
#endif

#if DORTANOR_USE_360
using cpsdk.developer;
#endif



public class VIPUI : IptvPanel
{
    public Button FullScreenButton, VipButton, CloseButton;
    public GameObject VipButtonArea;
    public Text VipAdditionText;

    public GameObject RewardItemArea;
    public ShowItemCount[] RewardItems;
    public UIModelHelper uimodel;

    public static PayPosCustom BeforePos;



    public Text textPriceDesc;


    public GameObject objSendImage;


    public LimitTimeGiftTimeControl m_CountTime;



    void Start()
    {
        Init();
        if (DataController.instance.isAdvancedPackagePush_fullScreenButton())
        {
            FullScreenButton.gameObject.SetActive(true);
            FullScreenButton.onClick.AddListener(this.OnBuyVipButtonClicked);
        }
        if(AldeniaManager.instance.aldeniaSDK.isOperators())
        {
            objSendImage.SetActive(false);
        }
    }

    private void Init()
    {
        var msg = VIPManager.getMessage(-1);
        uimodel.init(32);

        //用户是否已经拥有VIP
        if (VIPManager.HasVip())
        {
            VipButton.gameObject.GetComponent<PayCostTip>().HideAll();
            VipButton.transform.FindChild("BtnText").GetComponent<Text>().text = "已购买";

            m_CountTime.textCountTime.gameObject.SetActive(false);
        }
        else
        {
            VipButtonArea.SetActive(true);
            VipButton.GetComponent<PayCostTip>().setPayCost(msg.getPayConfigIDUnlock());
        }

        Item[] rewards = msg.getRewards().ToArray();
        for (int i = 0; i < RewardItems.Length; i++)
        {
            RewardItems[i].ShowItem(rewards[i].itemId, 0, rewards[i].Count);
        }


        VipAdditionText.text = AdditionManager.instance.GetAddition(msg.additionId).desc.Replace("\\n", "\n");

        PayConfigItem item = PayConfigManager.getPayConfig(msg.getPayConfigIDUnlock());
        if (item.priceInMoney > 0)
        {
            textPriceDesc.text = "花费" + item.priceInMoney + "元立即购买黄金特权";
            textPriceDesc.gameObject.SetActive(true);
        }
        else
        {
            textPriceDesc.gameObject.SetActive(false);
        }
    }

    public override void OnEnable()
    {
        base.OnEnable();
        this.VipButton.onClick.AddListener(this.OnBuyVipButtonClicked);
        CloseButton.onClick.AddListener(this.OnClose);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        this.VipButton.onClick.RemoveListener(this.OnBuyVipButtonClicked);
        CloseButton.onClick.RemoveListener(this.OnClose);
    }

    public override void Cancel()
    {
        base.Cancel();
        OnClose();
    }


    public void OnBuyVipButtonClicked()
    {
        if (ItemManager.instance.GetItem(ItemID.SoOutBook).Count <= 0)
        {
            AldeniaManager.instance.logSender.SendPageLog(false, "VIP界面_" + BeforePos.ToString(), "购买", "黄金VIP");
            var msg = VIPManager.getMessage(-1);

            GameHelper.dealPay(
                 msg, DealReason.Normal, BeforePos,
                delegate ()
                {
                    this.VipButton.gameObject.GetComponent<PayCostTip>().HideAll();
                    this.VipButton.transform.FindChild("BtnText").GetComponent<Text>().text = "已购买";

                    VIPManager.TryShowVipRewardUI();
                    m_CountTime.textCountTime.gameObject.SetActive(false);
                });
        }
        else
        {
            UIManager.instance.showAlertTip("已购买特权！");
        }
        
    }

    private void OnClose()
    {
        UIManager.instance.HidePanel(UIPanelNames.VIPUI, true);
    }
}
