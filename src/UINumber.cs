/*
 * Renders a string as a row of sprite images, one per character, loading each sprite by formatting
 * m_stringName with that character. The image pool grows by cloning the first image, and surplus
 * images are hidden. The row is then laid out left to right and shifted by m_anchor as a fraction
 * of the total width and tallest height.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 图集数字.
/// </summary>
public class UINumber : MonoBehaviour
{
    public List<Image> m_listSprite;
    public Vector2 m_anchor;
    public string m_stringName;

    private void initAnichor()
    {
        float x = Mathf.Clamp01(m_anchor.x);
        float y = Mathf.Clamp01(m_anchor.y);
        m_anchor.Set(x, y);
    }

    public void init(string number)
    {
        initAnichor();

        float sumW = 0;
        float maxH = 0;
        for (int i = 0; i < number.Length; i++)
        {
            if (i >= m_listSprite.Count)
            {
                // The first image is the template, so the list must contain at least one image
                // before a longer string is shown.
                Image one = GameObject.Instantiate(m_listSprite[0]);
                one.transform.parent = m_listSprite[0].transform.parent;
                one.transform.localScale = Vector3.one;
                m_listSprite.Add(one);
            }

            m_listSprite[i].gameObject.SetActive(true);
            ImageUtil.SetSprite(m_listSprite[i], string.Format(m_stringName, number[i]));
            m_listSprite[i].SetNativeSize();
            sumW += m_listSprite[i].preferredWidth;
            maxH = Mathf.Max(m_listSprite[i].preferredHeight, maxH);
        }

        for (int i = number.Length; i < m_listSprite.Count; i++)
        {
            m_listSprite[i].gameObject.SetActive(false);
        }

        // With anchor (0.5,0.5), widths 20 and 30 and max height 40, the row starts at x -25, the
        // centres land at -15 and 10, and y is 20 - 20 = 0; anchor (0,0) puts the left edge at 0
        // and y at 20.
        float temp = -sumW * m_anchor.x;
        float tempY = maxH / 2f - maxH * m_anchor.y;

        for (int i = 0; i < number.Length; i++)
        {
            m_listSprite[i].transform.localPosition = new Vector3(temp + m_listSprite[i].preferredWidth / 2, tempY);
            temp = m_listSprite[i].transform.localPosition.x + m_listSprite[i].preferredWidth / 2;
        }
    }
}
