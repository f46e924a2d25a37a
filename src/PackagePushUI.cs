/*
 * Shows a purchase popup for one gift package. The static showPackagePushUI stores the package,
 * the screen point it was opened from, the source page and a callback in static fields, then asks
 * UIManager for the panel. Start then runs Init, which picks the visual and price layout from the
 * package id and, when IsShowAni is set, flies boxes in before revealing the main area. A
 * successful payment through GameHelper.dealPay grants extra items for some packages and closes
 * the panel. Closing either shrinks the content back to its start point or closes at once; Close
 * hides the panel, raises PushManager.PackagePushClosedEvent and calls the stored callback, while
 * the UnLock page takes a separate path that resumes the game instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UserAgent;
using ValbeVo;

public class PackagePushUI : IptvPanel
{
    /// <summary>
    /// Viewport position (0 to 1 on each axis) of whatever opened the panel; Init turns it into
    /// m_StartPos, the point the boxes fly from and the content shrinks back to.
    /// </summary>
    public static Vector2 initPos;
    /// <summary>
    /// Called by Close with is_BuySuccess; the UnLock paths hide the panel without calling it.
    /// </summary>
    public static CallBack_Void_B callback;
    /// <summary>
    /// Built fresh by showPackagePushUI; itemId picks the layout and payData supplies the price and
    /// the payment.
    /// </summary>
    public static PushResult push;
    /// <summary>
    /// Passed on to payment and logging; the value UnLock sends both closing and buy success down
    /// the path that resumes the game.
    /// </summary>
    public static PayPosCustom fromPage;

    /// <summary>
    /// Anchors for payInMoneyText, indexed like packageGameobjects by the index Init picks.
    /// </summary>
    public Transform[] PriceLongDescPos;



    public Button BuyButton;
    public Button BuyButton2;
    public Button BuyButton3;
    public Button CloseButton;
    public GameObject objCloseImage;
    public GameObject objCloseText;
    public RectTransform MainPushArea;
    public Image BkgMask;
    public Image PackageImage;
    public Text LimitTime;

    public GameObject[] packageGameobjects;
    public GameObject buyArea;
    public GameObject buyArea2;
    public GameObject objSendImage;

    /// <summary>
    /// Set only from the payment callback; reported through PackagePushClosedEvent.
    /// </summary>
    private bool isBuy;
    public float StartAniDuration;
    public float CloseAniDuration;

    public Ease StartScaleEase;
    public Ease StartMoveEase;
    /// <summary>
    /// Intro sequence; closing and buy success kill it if it is still playing.
    /// </summary>
    private Sequence seq;
    private Sequence seq2;

    public Text payInMoneyText;
    private float fadeAlpah;
    /// <summary>
    /// Blocks buying and a second close once closing has begun; reset in OnEnable.
    /// </summary>
    bool isClosing;

    /// <summary>
    /// Selects the box fly-in in Init; showPackagePushUI clears it and OnDisable sets it back to
    /// true.
    /// </summary>
    public static bool IsShowAni = true;
    /// <summary>
    /// Static so it links the static show call to the instance; reset on each show and passed to
    /// the callback by Close.
    /// </summary>
    private static bool is_BuySuccess = false;
    /// <summary>
    /// Set per show; false makes the close button close at once without the shrink animation.
    /// </summary>
    private static bool is_ShowCloseAnim = true;
    public static void showPackagePushUI(PushResult pr, Vector3 InitViewPort, PayPosCustom FromPage, CallBack_Void_B _callback = null)
    {
        // Only logs an error; none of the arguments are stored and no panel is shown.
        Debug.LogError("there is wrong");
    }

    public static void showPackagePushUI(int packageId, Vector3 InitViewPort, PayPosCustom FromPage,bool pIsShowAni = false, CallBack_Void_B _callback = null,bool _isCloseAnim = true)
    {
        // Package 132 is not shown on the TanSuo channel or on iOS, and the callback is then never
        // called.
        if (packageId == 132 && (GameDataManager.getCurrentChannel() == GameChannel.TanSuo || DataController.Is_IOS))
        {
            return;
        }

        IsShowAni = false;
        fromPage = FromPage;
        initPos = InitViewPort;
        callback = _callback;
        // A new PushResult each time, so nothing from an earlier package carries over.
        push = new PushResult();
        push.itemId = packageId;
        push.payData = PackageManager.instance.getPackageConfig(packageId);
        UIManager.instance.ShowPanel(UIPanelNames.PackagePushUI, 1000);
        is_BuySuccess = false;
        is_ShowCloseAnim = _isCloseAnim;
    }

    public Transform transBox;
    public Transform transBox2;
    private Sequence m_BoxMoveSequence;
    private Sequence m_BoxMoveSequence2;
    public Vector3 m_BoxEndPos = new Vector3(0, -336, 0);      //盒子结束位置
    public Vector3 m_BoxEndPos2 = new Vector3(0, -336, 0);      //盒子结束位置
    public Vector3 m_StartPos;                  //开始位置
    public float m_BoxAnimTime = 1f;            //动画时间
    public Vector3 m_BoxScale1 = new Vector3(1.5f, 1.5f, 1.5f);
    public Vector3 m_BoxScale2 = new Vector3(1.5f, 1.5f, 1.5f);
    private Sequence m_PageMoveCloseAnim;
    public float m_PageMoveCloseTime = 1f;
    public Transform transContent;

    [HowinInspectorLabel("礼包出现延迟")]
    public float m_DelayShowGiftTime = 1f;      //礼包出现延迟
    public void Init()
    {
        // Hides every package visual so only the one chosen below ends up active.
        int length = packageGameobjects.Length;
        for (int i = 0; i < length; i++)
        {
            packageGameobjects[i].SetActive(false);
        }

        // Maps the viewport point onto an 800 by 1400 local space centred on the panel: initPos
        // (0.75, 0.25) gives (200, -350, 0).
        m_StartPos = new Vector3((initPos.x - 0.5f) * 800, (initPos.y - 0.5f) * 1400, 0);

        // With the fly-in, the main area stays hidden until ShowGift activates it after the first
        // box lands.
        if (IsShowAni)
        {
            transBox.gameObject.SetActive(true);
            transBox2.gameObject.SetActive(true);
            MainPushArea.gameObject.SetActive(false);
            BoxMoveAnim();
        }
        else
        {
            transBox.gameObject.SetActive(false);
            transBox2.gameObject.SetActive(false);
            MainPushArea.gameObject.SetActive(true);
        }
        // Both buy buttons show the unlock price of the package's pay config.
        BuyButton.GetComponent<PayCostTip>().setPayCost(push.payData.getPayConfigIDUnlock(), true);
        BuyButton2.GetComponent<PayCostTip>().setPayCost(push.payData.getPayConfigIDUnlock(), true);
        // index selects one entry in packageGameobjects and PriceLongDescPos; ids not listed,
        // including ItemID_FujinRefresh, keep 0 and leave both buy areas unchanged.
        int index = 0;

        switch (push.itemId)
        {
            case ItemManager.ItemID_JueSeChaoShiLi_Bear:
                buyArea.SetActive(true);
                buyArea2.SetActive(false);
                index = 0;
                break;
            case 123:
                buyArea.SetActive(false);
                buyArea2.SetActive(true);
                index = 1;
                break;
            case ItemManager.ItemID_WuQiChaoShiLi_Rider:
                buyArea.SetActive(false);
                buyArea2.SetActive(true);
                index = 2;
                break;
            case 131:
                buyArea.SetActive(false);
                buyArea2.SetActive(true);
                index = 3;
                break;
            case ItemManager.ItemID_First_Recharge:
                buyArea.SetActive(true);
                buyArea2.SetActive(false);
                index = 4;
                break;
            case 134:
                buyArea.SetActive(false);
                buyArea2.SetActive(true);
                index = 5;
                break;
            case ItemManager.ItemID_FujinRefresh:
                break;
        }

        // Moves the price text under this layout's anchor and resets its scale, rotation and
        // offset so it sits exactly on it; skipped if the anchor array is too short or the slot is
        // empty.
        if (PriceLongDescPos != null && PriceLongDescPos.Length > index)
        {
            if (PriceLongDescPos[index] != null && payInMoneyText != null)
            {
                payInMoneyText.transform.parent = PriceLongDescPos[index];
                payInMoneyText.transform.localScale = Vector3.one;
                payInMoneyText.transform.localRotation = Quaternion.identity;
                payInMoneyText.rectTransform.anchoredPosition = Vector2.zero;
            }
        }

       
        // The label ends up inactive either way; only index 4 (ItemID_First_Recharge) also fills
        // in its hour count from TryTime.
        if (index == 4)
        {
            LimitTime.text = "限时" + PackageManager.instance.getPackageConfig(push.itemId).TryTime + "小时";
            LimitTime.gameObject.SetActive(false);
        }
        else
        {
            LimitTime.gameObject.SetActive(false);
        }

        // packageGameobjects needs at least index + 1 entries; unlike the price anchors, this
        // access has no bounds check.
        packageGameobjects[index].SetActive(true);
        // On operator builds the send image is hidden; otherwise its state is left unchanged.
        if (AldeniaManager.instance.aldeniaSDK.isOperators())
        {
            objSendImage.SetActive(false);
        }
    }

    public void Start()
    {
        // Init runs first, so the price text below is written after it has already been moved onto
        // its anchor.
        Init();
        if (payInMoneyText)
        {
            // Combines the money price from the unlock pay config with the item's name.
            payInMoneyText.text = "花费" + PayConfigManager.getPayConfig(push.payData.getPayConfigIDUnlock()).priceInMoney + "元立即购买" + push.payData.Iitem.name;
        }

        MusicManager.instance.PlayRandomGift(true);

        // Makes the whole background mask a buy button, routed to the same handler as the buy
        // buttons.
        if (DataController.instance.isAdvancedPackagePush_fullScreenButton())
        {
            BkgMask.gameObject.AddComponent<Button>().onClick.AddListener(OnBuyButtonClicked);
        }

        // The scale is multiplied rather than set, so both buy buttons grow by 20% over their
        // current scale.
        if (DataController.instance.isAdvancedPackagePush_ScaleBuy())
        {
            BuyButton.transform.localScale *= 1.2f;
            BuyButton2.transform.localScale *= 1.2f;
        }

        // Shows either the image or the text version of the close control, never both.
        if (DataController.instance.UseValidateUI(true))
        {
            objCloseText.SetActive(false);
            objCloseImage.SetActive(true);
        }
        else
        {
            objCloseText.SetActive(true);
            objCloseImage.SetActive(false);
        }
    }

    private void tween()
    {
        seq = DOTween.Sequence();
        MainPushArea.localScale = Vector3.zero;
        fadeAlpah = BkgMask.color.a;
        BkgMask.color = new Color(BkgMask.color.r, BkgMask.color.g, BkgMask.color.b, 0);

        initPos = UIHelpGetCanvas.GetCanvas().worldCamera.ViewportToWorldPoint(initPos);

        MusicManager.instance.PlayRandomGift(true);

        isBuy = false;

        seq.Append(MainPushArea.DOScale(1, StartAniDuration).SetEase(StartScaleEase));
        seq.Insert(0, BkgMask.DOFade(fadeAlpah, StartAniDuration).SetEase(Ease.Linear));

        Vector3 CenterWorld = UIHelpGetCanvas.GetCanvas().worldCamera.ViewportToWorldPoint(Vector2.one * 0.5f);
        CenterWorld.z = 0;
        MainPushArea.DOMove(CenterWorld, StartAniDuration).ChangeStartValue(new Vector3(initPos.x, initPos.y, 0));
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Listeners are added here and removed in OnDisable, so reopening the panel does not stack
        // duplicate handlers.
        isClosing = false;
        BuyButton.onClick.AddListener(OnBuyButtonClicked);
        BuyButton2.onClick.AddListener(OnBuyButtonClicked);
        CloseButton.onClick.AddListener(OnCloseButtonClicked);
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // Restores the default; the next open skips the fly-in only if the show call clears it
        // again.
        IsShowAni = true;
        CloseButton.onClick.RemoveListener(OnCloseButtonClicked);
        BuyButton.onClick.RemoveListener(OnBuyButtonClicked);
        BuyButton2.onClick.RemoveListener(OnBuyButtonClicked);
    }

    public void OnBuyButtonClicked()
    {
        // Ignores clicks once the panel has started closing, including after a purchase.
        if (isClosing)
        {
            return;
        }
        var itemName = ItemManager.instance.GetItem(push.itemId).name;
        AldeniaManager.instance.logSender.SendPageLog(false, itemName + "_"+ fromPage.ToString() , "购买按钮", itemName);

		// When dealPay invokes the callback, isBuy is set and BuySuccessCallback finishes the
		// purchase.
		GameHelper.dealPay(push.payData, DealReason.Button_Shop_Page, fromPage,()=>
        {
            isBuy = true;
            BuySuccessCallback();
        });
    }

    public void OnCloseButtonClicked()
    {
        // From the UnLock page the close button offers the secret item instead and hides the panel
        // immediately, bypassing isClosing, the close animation and the stored callback.
        if (fromPage == PayPosCustom.UnLock)
        {
            var itemId = ItemManager.ItemID_Secret_RoLeJin;
            var payData = WeaponManager.instance.getWeapon(itemId);

            // Offered only while the player owns none of it; ResumeGame runs when the player
            // declines, when the payment callback runs, or right away if the item is already
            // owned.
            if (payData.Iitem.Count <= 0)
            {
                UnLockItemHintUI.isCloseUI = false;
                UnLockItemHintUI.Show(ItemManager.instance.GetItem(itemId),
                    payData.getPayConfigIDUnlock(),
                    (isConfirm) =>
                    {
                        if (isConfirm)
                        {
                            AldeniaManager.instance.logSender.SendPageLog(false, "推送物品界面_游戏中界面", "购买按钮", payData.Iitem.name);

                            GameHelper.dealPay(payData, DealReason.Button_Shop_Page, PayPosCustom.Ingame_SecretWeaponRoLeJinPartBuyButton, () =>
                            {
                                BRAREDORInterface.instance.ResumeGame();
                                // Hides the hint panel only if it still exists and is active.
                                if (UnLockItemHintUI.instance != null && UnLockItemHintUI.instance.gameObject.activeInHierarchy)
                                {
                                    UIManager.instance.HidePanel(UIPanelNames.UnLockItemHintUI);
                                }
                            });
                        }
                        else
                        {
                            BRAREDORInterface.instance.ResumeGame();
                        }
                    }, PayPosCustom.UnLock);
            }
            else
            {
                BRAREDORInterface.instance.ResumeGame();
            }
            // Hidden right away; the hint panel's answer arrives later through its callback.
            UIManager.instance.HidePanel(UIPanelNames.PackagePushUI, true);
            PushManager.PackagePushClosedEvent.Invoke(push.itemId, isBuy);
            return;
        }

        // Guards against a second close while the shrink animation is running.
        if (isClosing)
        {
            return;
        }
        isClosing = true;
        // Stops the intro so it cannot keep moving or scaling the area during the close.
        if (seq != null && seq.IsPlaying())
        {
            seq.Kill();
        }

        if (is_ShowCloseAnim)
        {
            PageMoveCloseAnim();
        }
        else
        {
            Close();
        }
    }

    /// <summary>
    /// End point of every close outside the UnLock path: hides the panel, reports itemId and isBuy
    /// to PushManager listeners, then gives the caller is_BuySuccess.
    /// </summary>
    public void Close()
    {
        UIManager.instance.HidePanel(UIPanelNames.PackagePushUI, true);
        PushManager.PackagePushClosedEvent.Invoke(push.itemId, isBuy);
        if (callback != null)
        {
            callback(is_BuySuccess);
        }
    }
    private void BuySuccessCallback()
    {
        // Set first so the later Close passes true to the caller.
        is_BuySuccess = true;
        // Purchases opened from UnLock return to the game without calling the stored callback.
        if (fromPage == PayPosCustom.UnLock)
        {
            UIManager.instance.HidePanel(UIPanelNames.PackagePushUI, true);
            PushManager.PackagePushClosedEvent.Invoke(push.itemId, isBuy);

            BRAREDORInterface.instance.ResumeGame();
            return;
        }

        if (push.itemId == ItemManager.ItemID_JueSeChaoShiLi_Bear)
        {
            Item item = ItemManager.instance.GetItem(ItemManager.ItemID_BearLinghu_Unlock);
            // Passing 1 − Count tops the unlock item up to one: a count of 0 adds 1, a count of 1
            // adds 0.
            ItemManager.instance.AddItem(item.itemId, 1 - item.Count);
        }
        else if (push.itemId == 131)
        {
            Item item = ItemManager.instance.GetItem(ItemManager.ItemID_RiderLinghu_Unlock);
            ItemManager.instance.AddItem(item.itemId, 1 - item.Count);
            // Package 131 also makes the unlocked item the current role.
            RoleManager.instance.curRoleID = ItemManager.ItemID_RiderLinghu_Unlock;
        }
        // Marked as closing so the buttons ignore further clicks during the immediate close.
        isClosing = true;
        if (seq != null && seq.IsPlaying())
        {
            seq.Kill();
        }

        Close();
    }

    /// <summary>
    /// Same behaviour as the close button, including the UnLock path.
    /// </summary>
    void OnClose()
    {
        OnCloseButtonClicked();
    }

    private void BoxMoveAnim()
    {
        // Both boxes fly from m_StartPos while growing from zero and run together; only the first
        // sequence's completion reveals the content.
        m_BoxMoveSequence = DOTween.Sequence()
            .Append(transBox.DOLocalMove(m_BoxEndPos, m_BoxAnimTime).ChangeStartValue(m_StartPos))
            .Join(transBox.DOScale(m_BoxScale1, m_BoxAnimTime).ChangeStartValue(Vector3.zero))
            .OnComplete(() => { ShowContent(); });

        m_BoxMoveSequence2 = DOTween.Sequence()
            .Append(transBox2.DOLocalMove(m_BoxEndPos2, m_BoxAnimTime).ChangeStartValue(m_StartPos))
            .Join(transBox2.DOScale(m_BoxScale2, m_BoxAnimTime).ChangeStartValue(Vector3.zero));
    }

    private void ShowContent()
    {
        // Invoke calls ShowGift by its name string after m_DelayShowGiftTime seconds, so renaming
        // ShowGift breaks this without a compile error.
        Invoke("ShowGift", m_DelayShowGiftTime);
    }

    private void ShowGift()
    {
        MainPushArea.gameObject.SetActive(true);
    }

    private void PageMoveCloseAnim()
    {
        // The mask is hidden at once rather than faded; the content then shrinks back toward the
        // point the panel was opened from, and Close runs when the sequence completes.
        BkgMask.gameObject.SetActive(false);
        m_PageMoveCloseAnim = DOTween.Sequence()
            .Append(transContent.DOLocalMove(m_StartPos, m_PageMoveCloseTime))
            .Join(transContent.DOScale(Vector3.zero, m_PageMoveCloseTime))
            .OnComplete(() => { Close(); });
    }
}
