/*
 * Shows a count as a row of images: the first N get the filled sprite and the rest the empty
 * sprite, with N clamped to the number of images.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UILevelStar : MonoBehaviour
{
    public List<Image> m_listBlood;
    public Sprite m_stringBlood;
    public Sprite m_stringEmpty;
    private int m_bloodNumber;
    public void init(int var)
    {
        // With 5 images, init(7) stores 5 and init(-1) stores 0.
        m_bloodNumber = Mathf.Clamp(var, 0, m_listBlood.Count);

        for (int i = 0; i < m_listBlood.Count; i++)
        {
            m_listBlood[i].sprite = i < m_bloodNumber ? m_stringBlood : m_stringEmpty;
            // An image is disabled when the sprite it would get is null, instead of drawing it
            // without a sprite.
            m_listBlood[i].enabled = i < m_bloodNumber ? m_stringBlood != null : m_stringEmpty != null;
        }
    }

    public int GetBloodNumber()
    {
        return m_bloodNumber;
    }

    public int GetBloodCount()
    {
        return m_listBlood.Count;
    }

}
