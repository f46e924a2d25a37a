/*
 * Asks the player to confirm spending the item's price before a purchase goes ahead, but only when
 * IsExaminationDate reports true; otherwise the callback gets true at once without showing
 * anything. ShowDialog opens the panel through UIManager and fills it through the static instance
 * recorded in Awake. Confirm closes the panel and passes true; cancel clears GameHelper.isInPay
 * and closes without calling the callback.
 */
using UnityEngine;
using UnityEngine.UI;


public class PayBtnExaminationUI : MonoBehaviour {

    public static PayBtnExaminationUI instance;

    public Button confirmBtn;
    public Button cancleBtn;
    public Text showText;

    private CallBack_Void_B mCallback;
    private PayConfigItem mPayItem;
    private IPayData mPaydata;

    public void Awake()
    {
        instance = this;
    }

    public static void ShowDialog(PayConfigItem payItem, IPayData paydata, CallBack_Void_B callback)
    {
        if (!GameHelperManager.instance.bearUIInf.IsExaminationDate())
        {
            callback(true);
            return;
        }

        UIManager.instance.ShowPanel("currentUI/ExaminationUI", 0);
        instance.Refresh(payItem, paydata, callback);
    }

    private void Refresh(PayConfigItem payItem, IPayData paydata, CallBack_Void_B callback)
    {
        mPayItem = payItem;
        mPaydata = paydata;
        mCallback = callback;

        showText.text = "是否花费 "+mPayItem.priceInMoney +" 元, 购买" + payItem.desc ;
    }

    /// Use this for initialization
    private void Start()
    {

    }

    /// <summary>
    /// Listeners are added on enable and removed on disable, so showing the panel again does not
    /// stack duplicate handlers.
    /// </summary>
    public void OnEnable()
    {
        cancleBtn.onClick.AddListener(OnCancleBtnClick);
        confirmBtn.onClick.AddListener(OnConfirmBtnClick);
    }

    public void OnDisable()
    {
        cancleBtn.onClick.RemoveListener(OnCancleBtnClick);
        confirmBtn.onClick.RemoveListener(OnConfirmBtnClick);

    }

	private void Update ()
    {

    }

    public void OnConfirmBtnClick()
    {
        // The panel is hidden first, then the stored callback receives true.
        OnClose();
        mCallback(true);
    }

    public void OnCancleBtnClick()
    {
        GameHelper.isInPay = false;
        OnClose();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("currentUI/ExaminationUI", true);
    }
}
