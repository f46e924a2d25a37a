/*
 * One item slot in a bottom bar. init looks up the item by ID and refreshes its off overlay,
 * equipped mark, chosen background, icon and name image. Each click handler opens the panel for
 * its category at the item's config index, or at index 0 for items tagged ballonpackage.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBottomButton : MonoBehaviour
{
    public Button m_button;

    public Image m_spriteItem;

    public Image m_labelItem;

    public GameObject m_objectOff;

    public GameObject m_objectEquiped;

    private Item m_item;

    private bool m_isChoose;

    public string m_backgroundChoose = "item_bg2";

    public string m_backgroundChooseNot = "item_bg1";

    /// <summary>
    /// Must run before any click, since every refresh and handler reads m_item; calling it again
    /// replaces the item and choice and redraws.
    /// </summary>
    public void init(int itemID, bool isChoose)
    {
        m_item = ItemManager.instance.GetItem(itemID);
        m_isChoose = isChoose;

        Refresh();
    }

    private void Refresh()
    {
        RefreshOff();
        RefreshEquiped();
        RefreshChoose();
        RefreshInfo();
    }

    private void RefreshInfo()
    {
        ImageUtil.SetSprite(m_spriteItem, m_item.spriteName);
        // The name image takes the item's name as its sprite name.
        ImageUtil.SetSprite(m_labelItem, m_item.name);
    }

    private void RefreshChoose()
    {
        // With the default field values, a chosen slot gets item_bg2 and others item_bg1.
        GameHelper.SetSpriteCustom(m_button, m_isChoose ? m_backgroundChoose : m_backgroundChooseNot);
    }

    private void RefreshEquiped()
    {
        // Equipment, hat and pet items show the mark when they are the current one; every other
        // tag, backpack included, hides it.
        switch (m_item.tag)
        {
            case "equipment":
                m_objectEquiped.SetActive(EquipmentManage.instance.getCurEquipmentItemID() == m_item.itemId);
                return;
            
            case "hat":
                m_objectEquiped.SetActive(HatManager.instance.getCurHatItemID() == m_item.itemId);
                return;

            case "pet":
                m_objectEquiped.SetActive(PetManager.instance.getCurPetItemID() == m_item.itemId);
                return;

        }
        m_objectEquiped.SetActive(false);
    }

    private void RefreshOff()
    {
        // The off flag comes from the category's config; tags outside these four show the overlay.
        switch (m_item.tag)
        {
            case "equipment":
                EquipmentConfig ec = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId);
                m_objectOff.SetActive(ec.off);
                return;

            case "hat":
                HatConfig hc = HatManager.instance.getHatConfigByItemID(m_item.itemId);
                m_objectOff.SetActive(hc.off);
                return;

            case "backpack":
                BackpackConfig bc = BackpackManager.instance.getBackpackConfigByItemID(m_item.itemId);
                m_objectOff.SetActive(bc.off);
                return;

            case "pet":
                PetConfig pc = PetManager.instance.getPetConfigByItemID(m_item.itemId);
                m_objectOff.SetActive(pc.off);
                return;
        }
        m_objectOff.SetActive(true);
    }

    public void OnClickEquipment()
    {
        // Every tag other than ballonpackage is looked up as equipment.
        switch (m_item.tag)
        {
            case "ballonpackage":
                EquipmentUI.Show(0);
                return;

            default:
                EquipmentConfig ec = EquipmentManage.instance.getEquipmentByItemID(m_item.itemId);

                EquipmentUI.Show(ec.index);

                return;
        }
    }

    public void OnClickHat()
    {
        switch (m_item.tag)
        {
            case "ballonpackage":
                UIHat.Show(0);
                return;

            default:
                HatConfig hc = HatManager.instance.getHatConfigByItemID(m_item.itemId);

                UIHat.Show(hc.index);

                return;
        }
    }

    public void OnClickBackpack()
    {
        // Backpack items take their index from BackpackManager's config; ballonpackage opens at 0.
        switch (m_item.tag)
        {
            case "ballonpackage":
                UIBackpack.Show(0);
                return;

            default:
                BackpackConfig bc = BackpackManager.instance.getBackpackConfigByItemID(m_item.itemId);

                UIBackpack.Show(bc.index);
                return;
        }
    }

    public void OnClickPet()
    {
        switch (m_item.tag)
        {
            case "ballonpackage":
                UIPet.Show(0);
                return;

            default:
                // Pets take the index from the attribute's m_Config rather than from a config
                // lookup.
                PetAttribute pa = PetManager.instance.getPetAttributeByItemID(m_item.itemId);

                UIPet.Show(pa.m_Config.index);

                return;
        }
    }
}
