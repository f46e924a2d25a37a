/*
 * Shows one reward as an icon and a formatted count, built either from an item or from an item id
 * and count cloned into an item.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItemUI : MonoBehaviour {
    public Text m_labNum;

    public Image m_icon;

    public GameObject m_other;

    public void init(Item item, string stf, bool isShowOther = false)
    {
        if (m_icon != null)
            GameHelper.SetSpriteCustom(m_icon, item.spriteName);
        if (m_labNum != null)
            m_labNum.text = string.Format(stf, item.Count);
        if (m_other != null)
        {
            m_other.SetActive(false);
        }
    }

    public void init(int itemID, int count, string stf, bool isShowOther = false)
    {
        init(ItemManager.instance.CloneItem(itemID, count), stf, isShowOther);
    }
}
