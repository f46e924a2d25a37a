/*
 * Lays out count indicator dots centred on the parent, m_nodeInterval apart, giving the dot at
 * index the fill sprite and all others the empty one. Extra dots are cloned from the first node
 * and surplus ones are hidden; with an empty list nothing happens.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 该脚本是处理一些类似售卖大厅中的位置指示.
/// </summary>
public class UIPositionPoint : MonoBehaviour
{
    public List<Image> m_listNode;
    public float m_nodeInterval;
    public Sprite m_spriteNodesEmpty;
    public Sprite m_spriteNodesFill;

    public void init(int index, int count)
    {
        if (m_listNode.Count > 0)
        {
            // Total span of the row; with count 3 and interval 30 it is 60, so the dots sit at
            // -30, 0 and 30. An index outside 0 to count-1 leaves every dot empty.
            float all = (count - 1) * m_nodeInterval;
            for (int i = 0; i < count; i++)
            {
                if (i >= m_listNode.Count)
                {
                    Image temp = Instantiate<Image>(m_listNode[0]);
                    m_listNode.Add(temp);
                    temp.transform.parent = m_listNode[0].transform.parent;
                    temp.transform.localScale = m_listNode[0].transform.localScale;
                }

                m_listNode[i].gameObject.SetActive(true);
                m_listNode[i].transform.localPosition = new Vector3(i * m_nodeInterval - all / 2, 0);

                GameHelper.SetSpriteCustom(m_listNode[i], i == index ? m_spriteNodesFill : m_spriteNodesEmpty);
                if (i == index)
                {
                    Debug.Log("fill");
                }
                else
                {
                    Debug.Log("empty");
                }
            }

            for (int i = count; i < m_listNode.Count; i++)
            {
                m_listNode[i].gameObject.SetActive(false);
            }
        }
    }

}
