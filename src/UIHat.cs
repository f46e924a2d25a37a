using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Legacy hat screen. Pages are hat indexes 1..getHatCount(); page 0 is the balloon package, shown
/// from a bottom button. The model sits in UIModelShow. An unowned hat shows its unlock button, an
/// owned one the upgrade and wear buttons.
/// </summary>
public class UIHat : MonoBehaviour
{
    private const string c_name = "UIHat";
    private static UIHat s_instance;
    private int m_index;

    public Text m_labelName;
    public Text m_labelLevel;
    public Image m_spriteGrade;
    public GameObject m_objectUnlock;
    public GameObject m_objectUpgrade;
    public GameObject m_objectWear;
    public GameObject m_objectWorn;

    /// <summary>
    /// Looked up on every access so it follows m_index; it must not be read on page 0.
    /// </summary>
    private HatConfig m_hatConfig { get { return HatManager.instance.getHatConfigByIndex(m_index); } }

    public void Awake()
    {
        s_instance = this;
        GameHelper.addTouchListener(this, OnClickPreviousHat, OnClickNextHat);
    }

    /// <summary>
    /// Opens on the worn hat, or on the first one when none is worn.
    /// </summary>
    public static void Show()
    {
        UIManager.instance.ShowPanel(c_name);
        HatConfig worn = HatManager.instance.getHatConfigByItemID(HatManager.instance.getCurHatItemID());
        s_instance.init(worn != null ? worn.index : 1);
    }

    /// <summary>
    /// Does not call ShowPanel; it only turns the open panel to the given page.
    /// </summary>
    public static void Show(int index)
    {
        s_instance.init(index);
    }

    private void init(int index)
    {
        m_index = index;
        Refresh();
    }

    public void OnEnable()
    {
        GameEventDispatcher.addListener("ItemUpgradeEvent", onItemEvent);
        GameEventDispatcher.addListener("ItemCountChangeEvent", onItemEvent);
    }

    public void OnDisable()
    {
        GameEventDispatcher.removeListener("ItemUpgradeEvent", onItemEvent);
        GameEventDispatcher.removeListener("ItemCountChangeEvent", onItemEvent);
    }

    private void onItemEvent(object sender, GameEvent evt)
    {
        Refresh();
    }

    private void Refresh()
    {
        if (m_index == 0)
        {
            Item package = ItemManager.instance.GetItem(CallsManager.instance.getZXJPackage());
            UIModelShow.instance.init(package);
            m_labelName.text = package.name;
            m_labelLevel.text = "";
            m_objectUnlock.SetActive(false);
            m_objectUpgrade.SetActive(false);
            m_objectWear.SetActive(false);
            m_objectWorn.SetActive(false);
            return;
        }
        HatConfig hc = m_hatConfig;
        bool isGet = hc.isGet();
        bool isWorn = HatManager.instance.getCurHatItemID() == hc.itemID;
        UIModelShow.instance.init(hc.Iitem);
        m_labelName.text = hc.Iitem.name;
        m_labelLevel.text = isGet ? "Lv." + hc.Iitem.Level : "";
        ImageUtil.SetSprite(m_spriteGrade, hc.gradeSprite);
        m_objectUnlock.SetActive(!isGet);
        m_objectUpgrade.SetActive(isGet && hc.Iitem.Level < hc.getMaxLevel());
        m_objectWear.SetActive(isGet && !isWorn);
        m_objectWorn.SetActive(isGet && isWorn);
    }

    /// <summary>
    /// Paging wraps around; page 0 is reached only through Show(0).
    /// </summary>
    public void OnClickPreviousHat()
    {
        m_index = m_index <= 1 ? HatManager.instance.getHatCount() : m_index - 1;
        Refresh();
    }

    public void OnClickNextHat()
    {
        m_index = m_index >= HatManager.instance.getHatCount() ? 1 : m_index + 1;
        Refresh();
    }

    public void OnClickUnlockHat()
    {
        GameHelper.dealPay(m_hatConfig, DealReason.DealReason_UnLock, PayPosCustom.帽子界面);
    }

    public void OnClickUpgradeHat()
    {
        HatConfig hc = m_hatConfig;
        GameHelper.dealPay(hc.getPayConfigIDUpgradeByLevel(hc.Iitem.Level - 1), hc, hc.Iitem.Level + 1, DealReason.DealReason_Upgrade, PayPosCustom.帽子界面);
    }

    public void OnClickWearHat()
    {
        HatManager.instance.setCurHatItemID(m_hatConfig.itemID);
        Refresh();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(c_name);
        UIMain.Show();
    }
}
