/*
 * Draws one main-menu bottom button from a UIMainBottomButtonData snapshot. init runs the supplied
 * callback once, stores the result, and redraws the sprite, the upgrade marker and the item icon
 * from it. setFlags, called after init, shows or hides a flag object and its animator. Because
 * init turns the flag off again, flags must be set again after every init.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainBottomButton : MonoBehaviour
{
    public Image m_spriteItem;
    public Sprite m_spriteNameUnequiped;
    public Sprite m_spriteNameEquiped;
    public Button m_button;
    UIMainBottomButtonData m_data;
    public GameObject m_objectNormalUpgrade;
    public Animator m_animator;

    public GameObject m_objectFlag;
    
    public void init(Callback_UIMainBottomButtonDta_V callback)
    {
        // The callback runs once per init, so later state changes show only after another init.
        m_data = callback();
        m_objectFlag.SetActive(false);
        Refresh();
    }

    public void setFlags(TypeUIMainBottonFlag type)
    {
        // The flag is switched on first and only Hide switches it off again; Upgrade and Unlock
        // both activate the animator and replay it.
        m_objectFlag.SetActive(true);
        switch (type)
        {
            case TypeUIMainBottonFlag.Upgrade:
                m_animator.gameObject.SetActive(true);
                m_animator.Play(0);
                break;
            case TypeUIMainBottonFlag.Unlock:
                m_animator.gameObject.SetActive(true);
                m_animator.Play(0);
                break;
            case TypeUIMainBottonFlag.Hide:
                m_objectFlag.SetActive(false);
                m_animator.gameObject.SetActive(false);
                break;
            // Any other type shows the flag object with its animator turned off.
            default:
                m_animator.gameObject.SetActive(false);
                break;
        }
    }
    public UIMainBottomButtonData getData()
    {
        return m_data;
    }
    
    void Refresh()
    {
        // Only Equiped uses the equipped sprite, and only Upgrade shows the upgrade marker; every
        // type turns the animator off.
        switch (m_data.type)
        {
            case UIMainBottomButtonType.Equiped:
                GameHelper.SetSpriteCustom(m_button, m_spriteNameEquiped);
                m_objectNormalUpgrade.SetActive(false);
                m_animator.gameObject.SetActive(false);
                break;
            case UIMainBottomButtonType.Unequiped:
                GameHelper.SetSpriteCustom(m_button, m_spriteNameUnequiped);
                m_animator.gameObject.SetActive(false);
                m_objectNormalUpgrade.SetActive(false);
                break;
            case UIMainBottomButtonType.Upgrade:
                GameHelper.SetSpriteCustom(m_button, m_spriteNameUnequiped);
                m_animator.gameObject.SetActive(false);
                m_objectNormalUpgrade.SetActive(true);
                break;
            // Normal (usable, not upgradable) and any other type hide the upgrade marker.
            default:
                GameHelper.SetSpriteCustom(m_button, m_spriteNameUnequiped);
                m_objectNormalUpgrade.SetActive(false);
                m_animator.gameObject.SetActive(false);
                break;
        }
        RefreshInfo();
    }

    void RefreshInfo()
    {
        // A null item, as set when nothing is current, hides the icon.
        if (m_data.item == null)
        {
            m_spriteItem.gameObject.SetActive(false);
        }
        else
        {
            m_spriteItem.gameObject.SetActive(true);
            ImageUtil.SetSprite(m_spriteItem, m_data.item.spriteName);
        }
    }
}
