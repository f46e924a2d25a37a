/*
 * Presents a gift pack and runs its purchase. Show opens the panel and passes the gift type, an
 * optional callback and a finger-hint flag to ShowPage, which stores them and sets the image and
 * button text. OnBuy starts payment by a tag matching the type. On success OnBuyResult grants or
 * reports the contents, calls the callback with true and hides the panel, while OnClose calls it
 * with false. For ZJGift the item counts are recorded before paying so that OnBuyResult can list
 * only what the purchase added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


using Object = UnityEngine.Object;

public class GiftUI : MonoBehaviour
{
    const string Name = "GiftUI";
    private static GiftUI instance;
    GiftType mType;
    public Image texture;

    /// <summary>
    /// Called with true after a successful purchase and with false on close; may be null.
    /// </summary>
    CallBack_Void_B callback;

    public GameObject rlClose;
    public GameObject rlFinger;

    public Text labBtn;

    public static void Show(GiftType giftType, CallBack_Void_B callback = null , bool finger = false)
    {
        UIManager.instance.ShowPanel(Name);
        instance.ShowPage(giftType, callback, finger);
    }
    void ShowCloseBtn()
    {
        rlClose.SetActive(true);
    }
    void Awake()
    {
        instance = this;
    }

    void ShowPage(GiftType type, CallBack_Void_B callback,bool finger)
    {
        mType = type;
        this.callback = callback;
        // The finger hint shows whenever DataController asks for it, otherwise only when the
        // caller passed true.
        rlFinger.SetActive(DataController.instance.GetShowFingerInButton(false) ? true : finger);
        labBtn.text = UIUtil.getPushBuyBtnText();
        RefreshPage();
    }

    void RefreshPage()
    {
        switch (mType)
        {
            case GiftType.Pet:
                FillTexture("petgift");
                break;
            case GiftType.Prop:
                FillTexture("propgift");
                break;
            case GiftType.Rider:
                FillTexture("ridergift");
                break;
            case GiftType.Role:
                FillTexture("rolegift");
                break;
            case GiftType.ZJGift:
                FillTexture("riderGift");
                // An already owned ZJ package relabels the button, and OnBuy then closes the panel
                // instead of paying.
                labBtn.text = CallsManager.instance.isZXJPackage() ? "已领取": "立即拆开";
                break;

        }
    }

    void FillTexture(string textureName)
    {

        FileUtil.getImg(textureName, new FileUtil.OnLoadResResult<Texture>(OnLoadResResult));
    }

    public void OnLoadResResult(Texture ret, bool isNewVerResDirty = false)
    {
        if (gameObject.activeSelf && ret != null)
        {
        }
    }

    public void OnBuy()
    {
        LogSender.SaveIntentPayInfo(PayReason.NORMAL_FREE, -1, -1,-1,PayPos.GiftUI_BuyNow, "");
        switch (mType)
        {
            case GiftType.Pet:
                PaymentManager.instance.StartPayByTag(-1, "petgift", 1, OnBuyResult);
                break;
            case GiftType.Prop:
                PaymentManager.instance.StartPayByTag(-1, "propgift", 1, OnBuyResult);
                break;
            case GiftType.Rider:

                PaymentManager.instance.StartPayByTag(-1, "ridergift", 1, OnBuyResult);

                break;
            case GiftType.Role:
                PaymentManager.instance.StartPayByTag(-1, "rolegift", 1, OnBuyResult);

                break;
            case GiftType.ZJGift:
                if (CallsManager.instance.isZXJPackage()){
                    OnClose();
                    return;
                }
                // Records each content item's current count before paying; cleared first so an
                // earlier attempt's counts are not reused.
                m_coutZJ.Clear();
                ChargeItem item = PaymentManager.instance.FindChargeItemByTag("ZJGift");
                foreach (var i in item.content){
                    var _i = ItemManager.instance.GetItem(i.itemId);
                    m_coutZJ.Add(i.itemId, _i.Count);
                }
                PaymentManager.instance.StartPayByTag(-1, "ZJGift", 1, OnBuyResult);
                break;
        }

    }

    /// <summary>
    /// 购买结果，成功购买之后的处理操作
    /// </summary>
    /// <param name="result"></param>
    public void OnBuyResult(bool result, int param1, int param2)
    {

        // A failed purchase does nothing here, leaving the panel open and the callback uncalled.
        if (result)
        {

            //完成购买
            switch (mType)
            {
                case GiftType.Pet:
                    // Every pet id from ItemID.Pet up to the pet count gets one item if not owned
                    // and is raised to its configured initial level if below it; the rider and
                    // role cases below follow the same pattern using minLevel.
                    var count = PetManager.SharedPetManager().PetCount;
                    for (int i = 0; i < count; i++)
                    {

                        Item item = ItemManager.instance.GetItem((int)ItemID.Pet + i);
                        PetAttribute pet = PetManager.SharedPetManager().GetPetAttribute(item.itemId);

                        if (item.Count <= 0)
                        {
                            //未开启
                            ItemManager.instance.AddItem(item.itemId, 1);
                        }

                        if (item.Level < pet.m_Config.m_InitLevel)
                        {
                            ItemManager.instance.UpgradeItemTo(item.itemId, pet.m_Config.m_InitLevel);
                        }

                    }
                    break;
                case GiftType.Prop:
                    // Prop purchases need no extra handling here.
                    break;
                case GiftType.Rider:
                    var count1 = RiderManager.instance.RiderCount;
                    for (int i = 0; i < count1; i++)
                    {

                        Item item = ItemManager.instance.GetItem((int)ItemID.Rider + i);
                        Rider rider = RiderManager.instance.getRider(item.itemId);

                        if (item.Count <= 0)
                        {
                            //未开启
                            ItemManager.instance.AddItem(item.itemId, 1);
                        }

                        if (item.Level < rider.minLevel)
                        {
                            ItemManager.instance.UpgradeItemTo(item.itemId, rider.minLevel);
                        }

                    }
                    break;
                case GiftType.Role:
                    var count2 = RoleManager.instance.getRoleCount();
                    for (int i = 0; i < count2; i++)
                    {

                        Item item = ItemManager.instance.GetItem((int)ItemID.Role + i);
                        RoleAttr role = RoleManager.instance.getRoleAttr(item.itemId);

                        if (item.Count <= 0)
                        {
                            //未开启
                            ItemManager.instance.AddItem(item.itemId, 1);
                        }

                        if (item.Level < role.minLevel)
                        {
                            ItemManager.instance.UpgradeItemTo(item.itemId, role.minLevel);
                        }

                    }
                    break;
                case GiftType.ZJGift:
                    string str = "恭喜你";
                    ChargeItem itemm = PaymentManager.instance.FindChargeItemByTag("ZJGift");
                    foreach (var i in itemm.content)
                    {
						var ii = ItemManager.instance.GetItem(i.itemId);
                        // Only items whose count rose since the count recorded in OnBuy are
                        // listed, with role-tagged items worded as unlocked and others as
                        // obtained.
                        if (ii.Count > m_coutZJ[i.itemId])
                        {
                            if (ii.tag == "role")
                            {
                                str += "解锁" + ii.name + "\n";
                            }
                            else {
                                str += "获得" + ii.name + "\n";
                            }
                        }

                    }
                    UIManager.instance.showAlertTip(str);
                    break;
            }
            if (callback != null)
            {
                callback(true);
            }
            UIManager.instance.HidePanel(Name);

        }

    }


    public void OnClose()
    {
        // Cancels any pending Invoke of ShowCloseBtn so the close button is not shown after the
        // panel is hidden.
        CancelInvoke("ShowCloseBtn");
        if (callback != null)
        {
            callback(false);
        }
        UIManager.instance.HidePanel(Name);
    }


    /// <summary>
    /// Item id to count before a ZJGift purchase, filled by OnBuy and read by OnBuyResult.
    /// </summary>
    Dictionary<int, int> m_coutZJ = new Dictionary<int, int>();
}
