using UnityEngine;
using UnityEngine.UI;
using ValbeVo;

/// <summary>
/// Balloon package offer: the ZXJ gift package of CallsManager, bought at the balloon screen's pay
/// position. Balloon progress 0 records that the offer has been shown once, progress 1 that it
/// has been shown today (its key holds the date), so callers offer it at most once a day.
/// </summary>
public class BallonPackageUI : MonoBehaviour
{
    private const string c_name = "BallonPackageUI";
    private static BallonPackageUI s_instance;
    private CallBack_Void_B m_callback;

    public Text m_labelName;
    public Text m_labelContent;

    private GiftPackageConfig m_packageConfig { get { return PackageManager.instance.getPackageConfig(CallsManager.instance.getZXJPackage()); } }

    public void Awake()
    {
        s_instance = this;
    }

    public static void Show()
    {
        Show(null);
    }

    /// <summary>
    /// The callback gets true when the package was bought, false when the offer was closed.
    /// </summary>
    public static void Show(CallBack_Void_B callback)
    {
        int zOrder = UIManager.instance.GetTopPanelZ();
        UIManager.instance.ShowPanel(c_name, zOrder + 1);
        CallsManager.instance.setBollonProgress(0, true);
        CallsManager.instance.setBollonProgress(1, true);
        s_instance.init(callback);
    }

    private void init(CallBack_Void_B callback)
    {
        m_callback = callback;
        GiftPackageConfig config = m_packageConfig;
        m_labelName.text = config.Iitem.name;
        m_labelContent.text = config.GiftContent;
    }

    public void OnClickBuy()
    {
        GameHelper.dealPay(m_packageConfig, DealReason.Unlock, PayPosCustom.热气球界面, delegate ()
        {
            Close(true);
        });
    }

    public void OnClose()
    {
        Close(false);
    }

    /// <summary>
    /// The callback is cleared before it runs, so it is answered once.
    /// </summary>
    private void Close(bool bought)
    {
        UIManager.instance.HidePanel(c_name);
        CallBack_Void_B callback = m_callback;
        m_callback = null;
        if (callback != null)
        {
            callback(bought);
        }
    }
}
