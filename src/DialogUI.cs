/*
 * DialogUI queues confirm/cancel prompts in a static list and shows them one at a time. ShowDialog
 * appends a request, and calls showNext only when no dialog instance is enabled. showNext copies
 * the head request into static fields and asks UIManager to show the panel. The panel's Awake and
 * OnEnable read those statics to set the text, the button label and the platform-specific buttons.
 * A click invokes the stored callback with true or false, then CloseDialog hides the panel and
 * shows the next waiting request. PushConfirmUI is a separate handler that grants 10 diamonds on
 * OK and then destroys its own object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PushConfirmUI : MonoBehaviour
{
    /// <summary>
    /// The amount 10 appears in both the tip text and the AddItem call, so change them together.
    /// </summary>
    public void OnClickOK() {

        UIManager.instance.showAlertTip("恭喜获得" + 10 + "钻石");

        ItemManager.instance.AddItem(ItemID.Diamond, 10);

        DestroyImmediate(gameObject);
    }

    

}

/// <summary>
/// 带回掉得对话框
/// </summary>
public class DialogUI : IptvPanel
{
    /// <summary>
    /// Button-label mode read by Awake: -1 gives a fixed label, -2 uses mBtnStr, and any other
    /// value is looked up in PayConfigManager. It is not part of DialogAttr, so the latest
    /// ShowDialog call sets it for whichever dialog Awake builds next.
    /// </summary>
    public static int mPayId = -1;

    public static string mBtnStr = "";

    public Text DialogText;

    public Button ButtonCancel;

    public Button ButtonConfirm;
    public Button buttonConfirm2;

    public Sprite[] ConfirmSprites;

    /// <summary>
    /// Copied from the head of msgList by showNext; Awake and the click handlers read them as the
    /// data of the dialog on screen.
    /// </summary>
    public static string showText;
    public static CallBack_Void_B callback;

    /// <summary>
    /// Set in OnEnable and cleared in OnDisable. While it is non-null, ShowDialog only queues the
    /// request.
    /// </summary>
    public static DialogUI instance;

    /// <summary>
    /// One queued request; the pay id, button string and buy item id are kept in separate static
    /// fields.
    /// </summary>
    public struct DialogAttr
    {
        public DialogAttr(string showText, CallBack_Void_B callback, bool isPay)
        {
            msg = showText;
            this.callback = callback;
            this.isPay = isPay;
        }

        public string msg;
        public CallBack_Void_B callback;
        public bool isPay;
    }

    /// <summary>
    /// First-in, first-out queue: ShowDialog appends and showNext takes index 0.
    /// </summary>
    private static List<DialogAttr> msgList = new List<DialogAttr>();
    public static bool _isPay;
    public Text btnText;
    private static int m_BuyItemId = -1;
    public GameObject objVideoBtn;
    public GameObject objTopRightCloseBtn;
    public GameObject objUUVideoBtn;
    //ios神马卡片位置
    public Vector3 m_IosConfirmPos = new Vector3(-134, -151);
    //其他平台确认按钮位置
    public Vector3 m_AdrConfirmPos = new Vector3(154, -151);

    /// <summary>
    /// payID and btnStr shape the button label in Awake, and _buyItem picks the video-button layout
    /// in CheckIsShowIosVideoBtn.
    /// </summary>
    public static void ShowDialog(string showText, CallBack_Void_B callback, bool isPay = false, int payID = -1,
        string btnStr ="",int _buyItem=-1)
    {
        mPayId = payID;
        mBtnStr = btnStr;
        m_BuyItemId = _buyItem;

        
       msgList.Add(new DialogAttr(showText, callback, isPay));

        if (instance != null)
        {
            return;
        }
        showNext();
    }

    static void showNext()
    {
        if (msgList.Count > 0)
        {
            showText = msgList[0].msg;
            callback = msgList[0].callback;
            _isPay = msgList[0].isPay;
            // The head is removed before the panel is shown, so CloseDialog's count check sees
            // only requests that are still waiting.
            msgList.Remove(msgList[0]);
            UIManager.instance.ShowPanel(GameHelperManager.instance.bearUIInf.DialogUIName(), 2500);
        }
    }

    /// <summary>
    /// Label rule: the first non-zero price among coin, diamond and money wins. For example,
    /// priceInCoin 0 and priceInDiamond 30 gives "30钻石购买". If all three prices are zero, btnText
    /// keeps whatever text it already had.
    /// </summary>
    public void Awake()
    {
        DialogText.text = showText;
        if (mPayId != -1)
        {
            if (mPayId == -2)
            {
                btnText.text = mBtnStr;
            }
            else
            {
                PayConfigItem _item = PayConfigManager.getPayConfig(mPayId);

                if (_item.priceInCoin != 0)
                {
                    btnText.text = _item.priceInCoin + "金币购买";
                }
                else if (_item.priceInDiamond != 0)
                {
                    btnText.text = _item.priceInDiamond + "钻石购买";
                }
                else if (_item.priceInMoney != 0f)
                {
                    btnText.text = _item.priceInMoney + "元购买";
                }
            }
            
        }
        else
        {
            btnText.text = "购买";
        }
    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable, so showing and hiding the same panel
    /// repeatedly does not stack handlers. Only buttonConfirm2 is wired, not ButtonConfirm.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        instance = this;
        ButtonCancel.onClick.AddListener(OnButtonCancelClicked);
        buttonConfirm2.onClick.AddListener(OnButtonConfirmClicked);

        CheckIsShowIosVideoBtn();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        instance = null;
        ButtonCancel.onClick.RemoveListener(OnButtonCancelClicked);
        buttonConfirm2.onClick.RemoveListener(OnButtonConfirmClicked);
    }

    /// <summary>
    /// The callback runs before the panel is hidden, so a ShowDialog call made inside it finds
    /// instance still set and only queues. CloseDialog then shows that new request.
    /// </summary>
    void OnButtonConfirmClicked()
    {
        callback(true);
        CloseDialog();
    }

    static void CloseDialog()
    {
        UIManager.instance.HidePanel(GameHelperManager.instance.bearUIInf.DialogUIName(), true);

        if (msgList.Count > 0)
        {
            showNext();
        }
    }


    void OnButtonCancelClicked()
    {
        callback(false);
        CloseDialog();
    }

    /// <summary>
    /// OnClose and OnClickCloseBtn both act as a cancel and pass false to the callback.
    /// </summary>
    public void OnClose()
    {
        OnButtonCancelClicked();
    }

    private void OnButtonUUCancelClicked(bool _result)
    {
        if (_result)
        {
            callback(false);
            CloseDialog();
        }
    }

    /// <summary>
    /// On iOS or UU, when the buy item is Diamond, the cancel button is hidden, the top-right close
    /// and that platform's video button are shown, and confirm moves to m_IosConfirmPos. Otherwise
    /// only confirm and cancel show, with confirm at m_AdrConfirmPos.
    /// </summary>
    private void CheckIsShowIosVideoBtn()
    {
        if (GameHelperManager.instance.bearUIInf.IsIOS() && m_BuyItemId == (int)ItemID.Diamond)
        {
            objVideoBtn.SetActive(true);
            objTopRightCloseBtn.SetActive(true);
            objUUVideoBtn.SetActive(false);

            ButtonCancel.gameObject.SetActive(false);
            buttonConfirm2.transform.localPosition = m_IosConfirmPos;
        }else if (GameHelperManager.instance.bearUIInf.IsUU() && m_BuyItemId == (int)ItemID.Diamond)
        {
            objUUVideoBtn.SetActive(true);
            objVideoBtn.SetActive(false);
            objTopRightCloseBtn.SetActive(true);

            ButtonCancel.gameObject.SetActive(false);
            buttonConfirm2.transform.localPosition = m_IosConfirmPos;
        }
        else
        {
            objVideoBtn.SetActive(false);
            objTopRightCloseBtn.SetActive(false);
            objUUVideoBtn.SetActive(false);

            ButtonCancel.gameObject.SetActive(true);
            buttonConfirm2.transform.localPosition = m_AdrConfirmPos;
        }
        
    }

    public void OnClickCloseBtn()
    {
        OnButtonCancelClicked();
    }

    public void OnClickPlayVideoBtn()
    {
        if (GameHelperManager.instance.bearUIInf.IsIOS())
        {
            // The cancel handler is passed as PlayVideo's callback, so the dialog closes as a
            // cancel through that call.
            GameHelperManager.instance.bearUIInf.PlayVideo(OnButtonCancelClicked);
        }
    }

    /// <summary>
    /// Only a true result grants 10 diamonds and closes the dialog as a cancel; a false result
    /// leaves the dialog open.
    /// </summary>
    public void OnClickPlayUUVideoBtn()
    {
        if (GameHelperManager.instance.bearUIInf.IsUU())
        {
            GameHelperManager.instance.bearUIInf.PlayFreeDiamondVideo((bool _result) =>
            {
                if (_result)
                {
                    UIManager.instance.showAlertTip("恭喜获得十钻石");

                    ItemManager.instance.AddItem(ItemID.Diamond, 10);
                    OnButtonCancelClicked();
                }
            });
        }
    }
}
