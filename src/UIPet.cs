using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Legacy pet screen. Pages are pet indexes 1..PetCount; page 0 is the balloon package, shown
/// from a bottom button. The model sits in UIModelShow. An unowned pet shows its unlock button, an
/// owned one the upgrade and follow buttons.
/// </summary>
public class UIPet : MonoBehaviour
{
    private const string c_name = "UIPet";
    private static UIPet s_instance;
    private int m_index;

    public Text m_labelName;
    public Text m_labelLevel;
    public Image m_spriteGrade;
    public GameObject m_objectUnlock;
    public GameObject m_objectUpgrade;
    public GameObject m_objectFollow;
    public GameObject m_objectFollowing;

    /// <summary>
    /// Looked up on every access so it follows m_index; it must not be read on page 0.
    /// </summary>
    private PetConfig m_petConfig { get { return PetManager.instance.getPetAttributeByIndex(m_index).m_Config; } }

    public void Awake()
    {
        s_instance = this;
        GameHelper.addTouchListener(this, OnClickPreviousPet, OnClickNextPet);
    }

    /// <summary>
    /// Opens on the following pet, or on the first one when none follows.
    /// </summary>
    public static void Show()
    {
        UIManager.instance.ShowPanel(c_name);
        PetAttribute cur = PetManager.instance.getPetAttributeByItemID(PetManager.instance.curPetId);
        s_instance.init(cur != null ? cur.m_Config.index : 1);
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
            m_objectFollow.SetActive(false);
            m_objectFollowing.SetActive(false);
            return;
        }
        PetConfig hc = m_petConfig;
        bool isGet = hc.isGet();
        bool isFollowing = PetManager.instance.curPetId == hc.Iitem.itemId;
        UIModelShow.instance.init(hc.Iitem);
        m_labelName.text = hc.Iitem.name;
        m_labelLevel.text = isGet ? "Lv." + hc.Iitem.Level : "";
        ImageUtil.SetSprite(m_spriteGrade, hc.gradeSpriteName);
        m_objectUnlock.SetActive(!isGet);
        m_objectUpgrade.SetActive(isGet && hc.Iitem.Level < hc.getMaxLevel());
        m_objectFollow.SetActive(isGet && !isFollowing);
        m_objectFollowing.SetActive(isGet && isFollowing);
    }

    /// <summary>
    /// Paging wraps around; page 0 is reached only through Show(0).
    /// </summary>
    public void OnClickPreviousPet()
    {
        m_index = m_index <= 1 ? PetManager.instance.PetCount : m_index - 1;
        Refresh();
    }

    public void OnClickNextPet()
    {
        m_index = m_index >= PetManager.instance.PetCount ? 1 : m_index + 1;
        Refresh();
    }

    public void OnClickUnlockPet()
    {
        GameHelper.dealPay(m_petConfig, DealReason.UnLock, PayPosCustom.宠物界面);
    }

    public void OnClickUpgradePet()
    {
        PetConfig hc = m_petConfig;
        GameHelper.dealPay(hc.upgradePayId, hc, hc.Iitem.Level + 1, DealReason.LevelUp, PayPosCustom.宠物界面);
    }

    public void OnClickFollowPet()
    {
        PetManager.instance.curPetId = m_petConfig.Iitem.itemId;
        Refresh();
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel(c_name);
        UIMain.Show();
    }
}
